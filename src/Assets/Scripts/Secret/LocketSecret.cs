/*
 * Drives a locket built on DisplaySecret. A left click on a discovered locket zooms it into a view
 * rendered to R.get.renderTex. On an undiscovered locket, a click opens the lid, and it closes
 * with a shake after 2.6s or on the next click. Lid opening adds rotation, and Close returns to
 * the lid rotation stored in Init. Click-driven tweens share the id "locketTween" plus the name,
 * so each click cancels any pending close or shake before starting its own.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class LocketSecret : DisplaySecret
{
	Transform back;
	Transform front;

	Vector3 baseFrontRot;

	[HideInInspector]
	public bool isOpen;

	public void Init()
	{
		base.Init();
		back = transform.Find("BackLocket");
		front = transform.Find("FrontLocket");
		// Stored before any lid tween runs, so Close always returns to this starting pose.
		baseFrontRot = front.localEulerAngles;
		iconPuzzle = front.GetChild(0).GetComponent<MeshRenderer>();
		iconPuzzle.enabled = false;
	}

	public void OpenIfDiscovered()
	{
		if (discovered)
		{
			// Opens the lid by a random 85 to 95 degrees over 0.45 to 0.55s after a random delay
			// of up to 0.15s. This tween has no id, so the click handler's kill does not stop it.
			front.DOLocalRotate(new Vector3(0, 85 + Random.Range(0f, 10f), 0), 0.45f + Random.Range(0f, 0.1f), RotateMode.LocalAxisAdd).SetEase(Ease.OutQuart).SetDelay(Random.Range(0f, 0.15f));
			isOpen = true;
			R.get.sound.openLocket.Play();
		}
	}

	public void Close()
	{
		R.get.sound.closeLocket.Play();
		front.DOLocalRotate(baseFrontRot, 0.4f).SetEase(Ease.OutQuart).SetId("locketTween" + name);
		isOpen = false;
	}

	void OnMouseOver()
	{
		// okClick is cleared by Zoom, which blocks further clicks while zoomed.
		if (Input.GetMouseButtonDown(0) && okClick)
		{
			if (discovered)
			{
				// Every other locket in the list is un-zoomed before this one takes the zoom.
				foreach (KeyValuePair<string, LocketSecret> v in R.get.uiManager.secretManager.listLockets)
				{
					if (v.Value != this)
					{
						v.Value.HideZoom();
					}
				}
				R.get.sound.zoomLocket.Play();
				R.get.uiManager.secretManager.secretZoom = this;
				R.get.uiManager.OnZoomSecret();

				scene.StartScene();
				sceneCamera.enabled = true;
				Zoom();
				spriteFrame.enabled = false;
				sceneCamera.targetTexture = R.get.renderTex;
				renderFrame.material.mainTexture = R.get.renderTex;
				renderFrame.enabled = true;
			}
			else if (!isOpen)
			{
				// Cancels any pending CloseAndShake from an earlier click before reopening.
				DOTween.Kill("locketTween" + name);
				R.get.sound.openLocket.Play();
				front.DOLocalRotate(new Vector3(0, 85 + Random.Range(0f, 10f), 0), 0.45f + Random.Range(0f, 0.1f), RotateMode.LocalAxisAdd).SetEase(Ease.OutQuart).SetDelay(Random.Range(0f, 0.15f)).SetId("locketTween" + name);
				isOpen = true;
				DOVirtual.DelayedCall(2.6f, CloseAndShake, true).SetId("locketTween" + name);
			}
			else if (isOpen)
			{
				DOTween.Kill("locketTween" + name);
				Close();
				// The shake starts 0.13s into the 0.4s close.
				DOVirtual.DelayedCall(0.13f, Shake2, true).SetId("locketTween" + name);
			}
		}
	}

	void CloseAndShake()
	{
		Close();
		DOVirtual.DelayedCall(0.13f, Shake2, true).SetId("locketTween" + name);
	}

	void Shake()
	{
		// Delays of 0, 0.12, 0.32 and 0.57 equal the sums of the earlier durations, so each swing
		// starts as the previous one ends, ending at startRot after 0.75s.
		transform.DOLocalRotate(new Vector3(startRot.x + 8, startRot.y + 20, startRot.z), 0.12f).SetEase(Ease.InOutSine);
		transform.DOLocalRotate(new Vector3(startRot.x - 8, startRot.y - 20, startRot.z), 0.2f).SetEase(Ease.InOutSine).SetDelay(0.12f);
		transform.DOLocalRotate(new Vector3(startRot.x + 4, startRot.y + 10, startRot.z), 0.25f).SetEase(Ease.InOutSine).SetDelay(0.32f);
		transform.DOLocalRotate(startRot, 0.18f).SetEase(Ease.InOutSine).SetDelay(0.57f);
	}

	void Shake2()
	{
		// Same timing as Shake, with a smaller x tilt and the y direction reversed.
		transform.DOLocalRotate(new Vector3(startRot.x + 2, startRot.y - 18, startRot.z), 0.12f).SetEase(Ease.InOutSine);
		transform.DOLocalRotate(new Vector3(startRot.x - 2, startRot.y + 18, startRot.z), 0.2f).SetEase(Ease.InOutSine).SetDelay(0.12f);
		transform.DOLocalRotate(new Vector3(startRot.x + 1, startRot.y - 8, startRot.z), 0.25f).SetEase(Ease.InOutSine).SetDelay(0.32f);
		transform.DOLocalRotate(startRot, 0.18f).SetEase(Ease.InOutSine).SetDelay(0.57f);
	}


	#region Zoom
	void Zoom()
	{
		okClick = false;
		// Move, turn, scale up, and swing the lid 32 degrees further open for the zoomed view.
		transform.DOLocalMove(new Vector3(95, 30, -192), 0.35f).SetEase(Ease.OutSine);
		transform.DOLocalRotate(new Vector3(9.9f, 11.7f, 6.7f), 0.45f).SetEase(Ease.OutQuart);
		transform.DOScale(2.25f, 0.4f).SetEase(Ease.OutQuart);
		front.DOLocalRotate(new Vector3(0, 32, 0), 0.3f, RotateMode.LocalAxisAdd).SetEase(Ease.OutSine);
	}

	public void QuitZoom()
	{
		// Undoes the 32-degree lid swing added by Zoom before the base class handles the rest.
		front.DOLocalRotate(new Vector3(0, -32, 0), 0.24f, RotateMode.LocalAxisAdd).SetEase(Ease.OutSine);
		base.QuitZoom();
	}
	#endregion
}
