/*
 * Base behaviour for a secret frame. Init records the starting transform, finds the SpriteFrame
 * and RenderFrame children, and hides the scene found by this object's name under
 * R.get.contentLocket along with its camera. It also reads from the save whether the secret is
 * discovered, which is when the saved value equals 99. The show and hide tweens scale the frame in
 * and out and gate clicks through okClick. QuitZoom returns the frame to the recorded transform
 * and swaps the render frame back for the sprite frame.
 */
using UnityEngine;
using DG.Tweening;

public class DisplaySecret : MonoBehaviour {

	protected bool discovered;
	protected bool okClick;
	protected MeshRenderer iconPuzzle;
	protected SceneLocket scene;
	protected Camera sceneCamera;
	protected Renderer spriteFrame;
	protected MeshRenderer renderFrame;
	protected Vector3 startRot;

	private Vector3 startPos;
	private Vector3 startScale;

	/// <summary>
	/// Must run before the other methods, since they all use the references and start values stored
	/// here.
	/// </summary>
	public void Init(){
		startPos = transform.localPosition;
		startRot = transform.localEulerAngles;
		startScale = transform.localScale;
		spriteFrame = transform.Find("SpriteFrame").GetComponent<MeshRenderer>();
		renderFrame = transform.Find("RenderFrame").GetComponent<MeshRenderer>();
		renderFrame.enabled = false;

		scene = R.get.contentLocket.Find(name).GetComponent<SceneLocket>();
		sceneCamera = scene.GetComponentInChildren<Camera>();
		sceneCamera.enabled = false;
		scene.Init();
		discovered = R.get.saveManager.listSecrets[name] == 99;
	}

	public void ShowTween(){
		// Read again here, so a secret discovered after Init shows as discovered.
		discovered = R.get.saveManager.listSecrets[name] == 99;
		transform.localScale = Vector3.zero;
		transform.DOScale(startScale, .35f).SetEase(Ease.OutBack).SetDelay(Random.Range(0f, .15f));
		okClick = true;
	}

	public void HideTween(){
		okClick = false;
		transform.DOScale(0f, .25f).SetEase(Ease.InQuart).SetDelay(Random.Range(0f, .1f));
	}

	public void ShowZoom(){
		transform.DOScale(startScale, .25f).SetEase(Ease.OutBack);
		okClick = true;
	}

	public void HideZoom(){
		okClick = false;
		transform.DOScale(0f, .2f).SetEase(Ease.InQuart);
	}

	public void QuitZoom(){
		transform.DOLocalMove(startPos, .3f).SetEase(Ease.OutSine);
		transform.DOLocalRotate(startRot, .3f).SetEase(Ease.OutQuart);
		transform.DOScale(startScale, .3f).SetEase(Ease.OutQuart);
		scene.ResetScene();
		sceneCamera.enabled = false;
		renderFrame.enabled = false;
		spriteFrame.enabled = true;
		okClick = true;
	}
}
