/*
 * Animates one map entry in and out. Init records the authored scale and collapses it to zero.
 * Show grows it back with its "Object" mesh visible, Lock grows it with the "Mark" mesh shown
 * instead of the object, and Hide shrinks it away.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class ObjectMap : MonoBehaviour {
	[HideInInspector]
	public int id;
	[HideInInspector]
	public int level;
	[HideInInspector]
	public Vector3 initScale;
	[HideInInspector]
	public Vector3 objScale;
	[HideInInspector]
	public Vector3 initLocalPos;
	private MeshRenderer objMesh;
	[HideInInspector]
	public Transform obj;
	private MeshRenderer mark;

	public void Init(int _id) {
		id = _id;
		initScale = transform.localScale;
		transform.localScale = Vector3.zero;
		initLocalPos = transform.localPosition;
		obj = transform.Find("Object");
		objMesh = obj.GetComponent<MeshRenderer>();
		objScale = obj.localScale;
		mark = transform.Find ("Mark").GetComponent<MeshRenderer>();
		mark.material.color = R.get.paletteManager.mainColor;
	}

	public void Show() {
		int lvl = level;
		// Level 0 is treated as level 1, so both wait 0.2 + 0.15 = 0.35 s; level 3 waits 0.2 +
		// 3×0.15 = 0.65 s, which staggers the reveals by level.
		if (lvl == 0) {
			lvl++;
		}
		transform.DOScale(initScale, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f+lvl*0.15f).SetId("ShowMap");
		objMesh.enabled = true;
		mark.enabled = false;
	}

	public void Hide() {
		transform.DOScale(0, 0.1f).SetEase(Ease.InSine).SetId("HideMap");
	}

	public void Lock() {
		int lvl = level;
		if (lvl == 0) {
			lvl++;
		}
		// Recolours the mark on every lock so it follows the current palette's main colour, not
		// the one read in Init.
		mark.material.color = R.get.paletteManager.mainColor;
		transform.DOScale(initScale, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f+lvl*0.15f).SetId("ShowMap");
		objMesh.enabled = false;
		mark.enabled = true;
	}
}
