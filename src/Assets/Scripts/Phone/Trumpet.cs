/*
 * Caches the trumpet's child Animator and numbers its child pistons 1, 2, 3…; PlayPiston(id) plays
 * the sound fetched by the object's name and id + 2.
 */
using UnityEngine;

public class Trumpet : ObjectBase
{
	[HideInInspector] public Animator anim;

	public override void Init(ObjectData _objectData) {
		base.Init(_objectData);
		anim = GetComponentInChildren<Animator>();
		PistonTrumpet[] pistons = GetComponentsInChildren<PistonTrumpet>();
		for (int i = 0; i < pistons.Length; i++) {
			pistons[i].Init(i + 1);
		}
	}

	public void PlayPiston(int id) {
		R.get.sound.Get(name, 2 + id).Play();
	}
}
