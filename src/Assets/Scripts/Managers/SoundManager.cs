/*
 * Holds the scene's UI sound sources and loads each object's sound bank on first use from a child
 * named after the object, caching it by name. Loop fades are DOTween tweens whose id is built from
 * the source's name, so each new fade first kills the fade still running on that source. GoMap and
 * LeaveMap lower the current object's loop to 30% of its volume and back, keeping the source and
 * its volume between the two calls.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SoundManager : MonoBehaviour {

	public AudioSource flipFrame, getKeyFrame, unlockFrame, tapButton, openMap, closeMap, closeAnyMenu, openAnyMenu;
	public AudioSource openLocket, closeLocket, zoomLocket, quitZoomLocket, swipeFrame, unlockNewSecret, focusObject;
	public AudioSource loopFrameMenu, loopSecretMenu;

	private Dictionary<string, ObjectSound> listObjectSounds;
	private AudioSource loopOnMap;
	private float volumeLoopOnMap;

	public void Init() {
		listObjectSounds = new Dictionary<string, ObjectSound>();
		loopFrameMenu.loop = true;
		loopSecretMenu.loop = true;
		loopFrameMenu.volume = 0f;
		loopSecretMenu.volume = 0f;
	}

	//clip n of the object's sounds (child "objectName"); clip 1 is its loop
	public AudioSource Get(string objectName, int n) {
		if (!listObjectSounds.ContainsKey(objectName)) {
			// Throws if there is no child with this name or it has no ObjectSound.
			ObjectSound objectSound = transform.Find(objectName).GetComponent<ObjectSound>();
			objectSound.Init();
			objectSound.clip1.loop = true;
			listObjectSounds[objectName] = objectSound;
		}
		// n counts from one: Get(name, 1) reads listAudio[0].
		return listObjectSounds[objectName].listAudio[n - 1];
	}

	public void FadeLoopIn(AudioSource loop) {
		DOTween.Kill("fadeLoop" + loop.name);
		R.get.uiManager.SetLoopSound(loop, 1f);
	}

	public void FadeLoopOut(AudioSource loop) {
		DOTween.Kill("fadeLoop" + loop.name);
		// Stop runs only when the fade completes; a kill by a later fade skips it, so the loop
		// keeps playing.
		loop.DOFade(0f, 1.2f).SetEase(Ease.OutSine).SetId("fadeLoop" + loop.name).OnComplete(loop.Stop);
	}

	//the object's loop lower while the map is open
	public void GoMap() {
		// A second GoMap before LeaveMap is ignored, so the saved volume stays the one from before
		// lowering.
		if (loopOnMap != null) {
			return;
		}
		loopOnMap = R.get.objHolder.currentObject.currentLoop;
		volumeLoopOnMap = loopOnMap.volume;
		DOTween.Kill("fadeLoop" + loopOnMap.name);
		loopOnMap.DOFade(volumeLoopOnMap * 0.3f, 0.5f).SetEase(Ease.OutSine).SetId("fadeLoop" + loopOnMap.name);
	}

	public void LeaveMap() {
		if (loopOnMap == null) {
			return;
		}
		DOTween.Kill("fadeLoop" + loopOnMap.name);
		loopOnMap.DOFade(volumeLoopOnMap, 0.5f).SetEase(Ease.InSine).SetId("fadeLoop" + loopOnMap.name);
		// Clearing the source re-arms GoMap for the next time the map opens.
		loopOnMap = null;
	}
}
