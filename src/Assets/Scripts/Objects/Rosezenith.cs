/*
 * Makes the rose stem lag behind the object's motion by bending it against each frame's rotation,
 * amplified by two, smoothed, and applied relative to the stem's parent.
 */
using UnityEngine;
using DG.Tweening;

/** CLASS Rosezenith **/
public class Rosezenith : ObjectBase {

	private Transform stem;
	private Quaternion additionalRotation = Quaternion.identity;
	private Quaternion rotationLastFrame = Quaternion.identity;
	private float reactivity = 5f;
	private float multiplier = 2f;
	
	public Rosezenith() {}

	public override void Init(ObjectData _objectData) {
		base.Init(_objectData);
		stem = transform.Find("rose/roseBaseBone");
	}

	protected override void Update() {
		base.Update();
		Quaternion deltaRotation = Quaternion.Inverse(rotationLastFrame) * transform.rotation;
		additionalRotation = Quaternion.Lerp(additionalRotation,
											Quaternion.Euler(Quaternion.Inverse(deltaRotation).eulerAngles*multiplier),
											reactivity*Time.deltaTime);
		rotationLastFrame = transform.rotation;
		// When the object stops turning, the target becomes identity, so the stem eases back to
		// straight.
		stem.rotation = stem.parent.rotation * additionalRotation;
	}
}
