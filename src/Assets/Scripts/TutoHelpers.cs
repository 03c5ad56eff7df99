using UnityEngine;
using DG.Tweening;

//the tutorial's tap hint: a hand that rises, taps and goes
public class TutoHelpers : MonoBehaviour {

	private Transform hand;

	public void Init() {
		hand = transform.Find("Hand");
		reset();
	}

	//tap to start, low on the screen
	public void tapAnimUpBig() {
		TapAnim(-5f, 1.4f);
	}

	//tap on the frame, mid screen
	public void tapAnimUpMidBig() {
		TapAnim(-1.5f, 1.2f);
	}

	/// <summary>
	/// The hand rises 1 unit in 0.35 s, presses to 80% at 0.6 s, is released by 0.84 s and vanishes
	/// by 1.8 s.
	/// </summary>
	void TapAnim(float y, float scale) {
		reset();
		hand.localPosition = new Vector3(0f, y - 1f, 0f);
		hand.DOLocalMoveY(y, 0.35f).SetEase(Ease.OutCubic).SetId("TutoTap");
		hand.DOScale(scale, 0.35f).SetEase(Ease.OutBack).SetId("TutoTap");
		hand.DOScale(scale * 0.8f, 0.12f).SetEase(Ease.InSine).SetDelay(0.6f).SetId("TutoTap");
		hand.DOScale(scale, 0.12f).SetEase(Ease.OutSine).SetDelay(0.72f).SetId("TutoTap");
		hand.DOScale(0f, 0.2f).SetEase(Ease.InQuad).SetDelay(1.6f).SetId("TutoTap");
	}

	public void reset() {
		// The id is shared, so this also stops other instances' taps.
		DOTween.Kill("TutoTap");
		hand.localScale = Vector3.zero;
	}
}
