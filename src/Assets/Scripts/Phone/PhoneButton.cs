/*
 * Turns a click on a phone key into input for its Phone: ID 99 validates, any other ID is sent as
 * a digit, and the key dips in and springs back.
 */
using UnityEngine;
using DG.Tweening;

public class PhoneButton : MonoBehaviour
{
	public int buttonID;
	private Phone phone;

	public void Init(Phone _phone) {
		phone = _phone;
	}

	void OnMouseDown() {
		// Presses made during a phone animation are dropped entirely, with no motion and no sound.
		if (phone.playingAnim) {
			return;
		}
		if (buttonID != 99) {
			phone.AddNumber(buttonID);
		}
		else {
			phone.Validation();
		}
		transform.DOLocalMoveZ(-0.05f,0.15f).SetEase(Ease.OutCubic);
		// The return move waits 0.15 s, the length of the press move, so the two tweens on Z do
		// not overlap.
		transform.DOLocalMoveZ(0f,0.1f).SetEase(Ease.InQuad).SetDelay(0.15f);
		phone.PlayKeySound();
	}
}
