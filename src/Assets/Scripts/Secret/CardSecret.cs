/*
 * A secret shown as a card whose back cover flips open once the secret is discovered.
 * TurnIfDiscovered opens it and TurnBack closes it. Clicking a discovered card while clicks are
 * allowed zooms it in: every other card in the secret manager's listCards shrinks away, this card
 * is stored as secretZoom, its scene starts, and that scene's camera is shown through the shared
 * render texture on the frame. DisplaySecret.QuitZoom undoes the zoom.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class CardSecret : DisplaySecret {

	[HideInInspector] public bool isTurned;

	private Transform cover;

	/// <summary>
	/// The new modifier hides DisplaySecret.Init, so the cover is only found when Init is called
	/// through a CardSecret reference.
	/// </summary>
	public new void Init(){
		base.Init();
		cover = transform.Find("BackCard");
	}

	public void TurnIfDiscovered(){
		if(discovered){
			cover.DOLocalRotate(new Vector3(0, 180, 0), .45f).SetEase(Ease.OutQuart).SetDelay(Random.Range(0f, .15f));
			isTurned = true;
			R.get.sound.openLocket.Play();
		}
	}

	public void TurnBack(){
		R.get.sound.closeLocket.Play();
		cover.DOLocalRotate(Vector3.zero, .4f).SetEase(Ease.OutQuart);
		isTurned = false;
	}

	void OnMouseDown(){
		if(!okClick || !discovered){
			return;
		}
		foreach(KeyValuePair<string, CardSecret> v in R.get.uiManager.secretManager.listCards){
			if(v.Value != this){
				v.Value.HideZoom();
			}
		}
		R.get.sound.zoomLocket.Play();
		R.get.uiManager.secretManager.secretZoom = this;
		R.get.uiManager.OnZoomSecret();

		scene.StartScene();
		sceneCamera.enabled = true;
		okClick = false;
		transform.DOLocalMove(new Vector3(0, 30, -192), .35f).SetEase(Ease.OutSine);
		transform.DOLocalRotate(Vector3.zero, .45f).SetEase(Ease.OutQuart);
		transform.DOScale(2.25f, .4f).SetEase(Ease.OutQuart);
		spriteFrame.enabled = false;
		sceneCamera.targetTexture = R.get.renderTex;
		renderFrame.material.mainTexture = R.get.renderTex;
		renderFrame.enabled = true;
	}
}
