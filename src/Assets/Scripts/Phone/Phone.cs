/*
 * A phone whose buttons, each given this phone, append digits to a dialled string. The call key
 * starts a call only when something is dialled. The call plays clip 4, waits three seconds, plays
 * clip 5 and clears the number, with playingAnim set during the call.
 */
using UnityEngine;
using System.Collections;

public class Phone : ObjectBase
{
	[HideInInspector] public bool playingAnim;
	private string number;

	public override void Init(ObjectData _objectData) {
		base.Init(_objectData);
		foreach (PhoneButton button in GetComponentsInChildren<PhoneButton>()) {
			button.Init(this);
		}
		number = "";
	}

	public void AddNumber(int digit) {
		// Appending the int gives its decimal text, so dialling 4 then 2 makes "42".
		number += digit;
	}

	// the call key rings the dialled number, then hangs up and clears it
	public void Validation() {
		if (number != "") {
			// The string must match the coroutine method's name, Call.
			StartCoroutine("Call");
		}
	}

	public void PlayKeySound() {
		R.get.sound.Get(name, 3).Play();
	}

	IEnumerator Call() {
		playingAnim = true;
		R.get.sound.Get(name, 4).Play();
		yield return new WaitForSeconds(3f);
		R.get.sound.Get(name, 5).Play();
		number = "";
		playingAnim = false;
	}
}
