/*
 * Makes the rose's petals fly off as the object is turned. Each frame the object's rotation change
 * is amplified and accumulated, and every 1060 degrees of amplified turning detaches the next of
 * six petals. A detached petal is pulled over 16 s from its rest spot toward a point on one of
 * three spinners, which spin with a smoothed, amplified copy of the object's motion. Rest poses
 * and petal-to-target pairs are captured in Init and read on every Update.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/** CLASS Roseruin **/
public class Roseruin : ObjectBase {

	private AudioSource interactionClip;
	private int current;
	private List<Transform> spinners = new List<Transform>();
	private Transform[] actualPetals;
	private Transform[] thPetals;
	private Quaternion additionalRotation = Quaternion.identity;
	private Quaternion rotationLastFrame = Quaternion.identity;
	private float reactivity = 0.5f;
	private float multiplier = 5f;
	private float floatingValue = 0;

	private Vector3[] basePos;
	private Quaternion[] baseRot;
	private float[] detachLerp;
	private int nbPetalsDetached = 0;
	private float angleBtwnDetaches = 1060f;
	private float detachTimer = 0;
	
	public Roseruin(){}

	public override void Init(ObjectData _objectData) {
		base.Init(_objectData);
		interactionClip = R.get.sound.Get(name, 3);
		current = 0;
		for(int i = 0; i < 3; i++)
			spinners.Add(transform.Find("centerFlyingPetals").GetChild(i));
		actualPetals = new Transform[]{transform.Find("petals_visu/1"),
										transform.Find("petals_visu/2"),
										transform.Find("petals_visu/3"),
										transform.Find("petals_visu/4"),
										transform.Find("petals_visu/5"),
										transform.Find("petals_visu/6")};

		// Pairs visual petal i with a spinner child: petals 0–1 go to spinner 1, petals 2–3 to
		// spinner 2, and petals 4–5 to spinner 0.
		thPetals = new Transform[]	  {spinners[1].GetChild(0),
										spinners[1].GetChild(1),
										spinners[2].GetChild(0), 
										spinners[2].GetChild(1), 
										spinners[0].GetChild(0),
										spinners[0].GetChild(1)};
		basePos = new Vector3[]{transform.InverseTransformPoint(actualPetals[0].position),
								transform.InverseTransformPoint(actualPetals[1].position),
								transform.InverseTransformPoint(actualPetals[2].position),
								transform.InverseTransformPoint(actualPetals[3].position),
								transform.InverseTransformPoint(actualPetals[4].position),
								transform.InverseTransformPoint(actualPetals[5].position)};

		baseRot = new Quaternion[]{actualPetals[0].localRotation,
								actualPetals[1].localRotation,
								actualPetals[2].localRotation,
								actualPetals[3].localRotation,
								actualPetals[4].localRotation,
								actualPetals[5].localRotation};
		detachLerp = new float[6];
	}

	protected override void Update() {
		base.Update();
		// The change since last frame, with its Euler angles scaled by multiplier (5);
		// additionalRotation eases toward it at reactivity*deltaTime.
		Quaternion deltaRotation = Quaternion.Inverse(rotationLastFrame) * transform.rotation;
		deltaRotation = Quaternion.Euler(deltaRotation.eulerAngles*multiplier);
		additionalRotation = Quaternion.Lerp(additionalRotation, deltaRotation, Time.deltaTime*reactivity);
		rotationLastFrame = transform.rotation;

		if(nbPetalsDetached < thPetals.Length) {
			detachTimer += Quaternion.Angle(Quaternion.identity, deltaRotation);
			if(detachTimer > angleBtwnDetaches) {
				int petal = nbPetalsDetached;
				// The index is copied before the increment so the tween's closure writes this
				// petal's slot, not the next one.
				DOTween.To(()=> detachLerp[petal] , x=> detachLerp[petal] = x, 1, 16);
				nbPetalsDetached ++;
				detachTimer = 0;
			}
		}

		if(nbPetalsDetached > 0) {

			// spinners rotation
			for(int i = 0; i < spinners.Count; i++) {
				// Spinner i turns by 1, 1.17 and 1.33 times additionalRotation, so the three rings
				// drift apart.
				spinners[i].localRotation = spinners[i].localRotation * Quaternion.SlerpUnclamped(Quaternion.identity, additionalRotation, 1+(i/3f)*0.5f);
			}

			// rotation speed
			float valCap = Mathf.Clamp01((Mathf.Abs(Quaternion.Angle(Quaternion.identity, deltaRotation)/multiplier/Time.deltaTime/360f)));
			floatingValue = Mathf.Lerp(floatingValue, valCap, Time.deltaTime*4);
			
			// petals position and rotation
			for(int i = 0; i < Mathf.Min(thPetals.Length, nbPetalsDetached); i++) {
				// basePos is kept in object space and transformed back every frame, so at
				// detachLerp 0 a petal stays on the rose however the rose moves, and at 1 it sits
				// on its spinner point.
				actualPetals[i].position = Vector3.Lerp(transform.TransformPoint(basePos[i]), thPetals[i].position, detachLerp[i]);
				actualPetals[i].localRotation = Quaternion.Lerp(actualPetals[i].localRotation, 
																												Quaternion.Inverse(thPetals[i].parent.localRotation),
																												Time.deltaTime*3);
			}
		}
	}
}
