/*
 * Turns the object into a fold-out map: a click focuses the camera and moves a cursor one cell
 * across a 4×4 grid in the direction of the event manager's compass, then unfolds the map with
 * scale and blendshape tweens. OnClick calls Move and starts OpenMapAnim, and QuitFocus starts
 * CloseMapAnim. Each one stops the other's coroutine, and both read the shared
 * currentBlendshapeWeight, so an interrupted fold picks up from where the other stopped.
 * OpenMapAnim borrows a render texture fed by a dedicated camera, and CloseMapAnim hands it back.
 * Move keeps focus frozen until the cursor reappears, switches adventure zone when the new cell
 * belongs to a different one, and refreshes which links are active.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Plugins.Options;

/** CLASS Roadmap **/
public class Roadmap : ObjectBase {
	

	/// <summary>
	/// The main mesh and the textured overlay share blendshape 0, where weight 100 is folded and 0
	/// is unfolded; mapCenter shows while folded and shrinks away while open.
	/// </summary>
	private SkinnedMeshRenderer mapMain;
	private SkinnedMeshRenderer mapTexture;
	private Transform mapCenter;
	
	/// <summary>
	/// Fold progress in 0..1, multiplied by 100 when applied; it is a field so open and close can
	/// continue from each other's partial value.
	/// </summary>
	private float currentBlendshapeWeight;
	private bool mapOpen;

	/// <summary>
	/// Size of one grid cell in the cursor's local units.
	/// </summary>
	private float pasX;
	private float pasY;
	private float timeMove;
	/// <summary>
	/// Cursor cell on the 0..3 grid, stored as floats and always read through RoundToInt.
	/// </summary>
	private Vector2 currentPosition;
	private Transform mapCursor;
	private Vector3 previousRotation;
	private SpriteRenderer mapCursorInside1;
	private SpriteRenderer mapCursorInside2;
	private Camera cameraRoadmap;
	private SpriteRenderer witchHouse;

	private AudioSource interactionClip1; 
	private AudioSource interactionClip2;
	private AudioSource interactionClip3;

	/// <summary>
	/// Local scale captured at Init and restored on close and on removal.
	/// </summary>
	private Vector3 stretchedScale;

	public Roadmap(){}

	public override void Init(ObjectData _objectData) {
		base.Init(_objectData);

		// CREATE MAIN VARIABLES AND COMPONENTS
		pasX = 5f;
		pasY = 5f;
		this.mapCenter = this.transform.Find("roadMapCenter");
		this.mapMain = this.transform.GetComponent<SkinnedMeshRenderer>();
		this.mapTexture = this.transform.Find("roadMapTexture").GetComponent<SkinnedMeshRenderer>();
		this.mapCursor = GameObject.Find("ContentRoadmap/CursorPosition").transform;
		this.mapCursorInside1 = this.mapCursor.Find("SpriteCursor1").GetComponent<SpriteRenderer>();
		this.mapCursorInside2 = this.mapCursor.Find("SpriteCursor2").GetComponent<SpriteRenderer>();
		this.witchHouse = GameObject.Find("ContentRoadmap/WitchHouse").transform.GetComponent<SpriteRenderer>();
				
		// Puts the cursor on cell (1,1): -1.5*5 + 1*5 = -2.5 on both axes, the same formula Move
		// uses, matching currentPosition below.
		this.mapCursor.localPosition = new Vector3(-pasX/2, -pasY/2, -0.1f);
		this.mapOpen = false;
		this.listFocusAngles = new List<Vector3>();
		this.listFocusAngles.Add(new Vector3(-71.8f, -25.6f, -82.3f));
		this.currentPosition = new Vector2(1, 1);
		this.stretchedScale = this.transform.localScale;
		
		// Starts fully folded, with the overlay scaled to zero so only the folded mesh shows.
		this.currentBlendshapeWeight = 1;
		this.mapMain.SetBlendShapeWeight(0, this.currentBlendshapeWeight*100);
		this.mapTexture.SetBlendShapeWeight(0, this.currentBlendshapeWeight*100);
		this.mapTexture.transform.localScale = Vector3.zero;

		this.cameraRoadmap = GameObject.Find("ContentRoadmap/Camera").transform.GetComponent<Camera>();
		// The camera renders only while the map is open, into the texture that OpenMapAnim
		// supplies.
		this.cameraRoadmap.enabled = false;

		this.timeMove = 1.5f;
		interactionClip1 = R.get.sound.Get(name, 3);
		interactionClip2 = R.get.sound.Get(name, 4);
		interactionClip3 = R.get.sound.Get(name, 5);
	}

	protected override void OnClick() {
		base.OnClick();
		
		// Only a closed map reacts; further clicks do nothing until QuitFocus clears mapOpen.
		if(mapOpen == false) {

			// CAMERA IS FOCUSED ON THIS OBJECT
			R.get.objHolder.FreezeFocus();
			// Focus stays frozen until Move releases it, either at once when no step is taken or
			// from ShowCursor after the cursor animation.
			this.SetFocus(1.9f);

			// MAKE THE MAP SCROLL
			Move();

			interactionClip1.Play();

			mapOpen = true;

			// OPEN ANIM
			StopCoroutine("CloseMapAnim");
			// Both coroutines are started and stopped by name, so a close in progress is halted
			// and the open continues from its current blendshape weight.
			StartCoroutine("OpenMapAnim");
		}
	}

	public override void QuitFocus() {
		// reset angle before focus
		this.saveAngleBeforeFocus = new Vector3(312f, 120f, 191f);
		// call base
		base.QuitFocus();

		// Cleared so that the next click opens the map and steps the cursor again.
		mapOpen = false;
		// Start Map Clam Anim
		StopCoroutine("OpenMapAnim");
		StartCoroutine("CloseMapAnim");

		interactionClip3.Play();
	}

	public override void OnStart() {
		base.OnStart();
		UpdateLinkSpook();
	}
	/// <summary>
	/// Update spook links
	/// </summary>
	private void UpdateLinkSpook() {
		// Cell (2,3) is the "spooky" cell in GetZoneFromMap. There, links 3 and 4 are enabled and
		// 1 and 2 disabled; every other cell gets the reverse. listLinks needs at least five
		// entries, and entry 0 is never touched.
		if(Mathf.RoundToInt(currentPosition.x) == 2 && Mathf.RoundToInt(currentPosition.y) == 3 ) {
			this.listLinks[1].Deactivate();
			this.listLinks[2].Deactivate();
			this.listLinks[3].Activate();
			this.listLinks[4].Activate();
		} else {
			this.listLinks[1].Activate();
			this.listLinks[2].Activate();
			this.listLinks[3].Deactivate();
			this.listLinks[4].Deactivate();
		}
	}

	public override void OnRemove() {
		base.OnRemove();
		mapOpen = false;
		// Snaps straight back to the folded scale without running CloseMapAnim.
		transform.localScale = stretchedScale;
	}

	/// <summary>
	/// Update map position
	/// </summary>
	private void Move(){
		
		// The compass offset is one cell step. For example, from (1,1) with compass (1,0) the
		// cursor goes to (2,1), whose local x is -7.5 + 2*5 = 2.5.
		Vector2 posCompass = R.get.eventManager.GetCompassPosition();

		// test if move needed
		float newPosX = currentPosition.x + posCompass.x;
		float newPosY = currentPosition.y + posCompass.y;

		// A step that would leave the 0..3 grid, such as (3,1)+(1,0) giving x=4, changes nothing,
		// and neither does a zero step; focus is released here because ShowCursor will not run.
		if(newPosX > 3 || newPosX < 0 || newPosY > 3 || newPosY < 0){
			R.get.objHolder.AllowFocus();
			return;
		}
		if(posCompass.x == 0f && posCompass.y == 0f){
			R.get.objHolder.AllowFocus();
			return;
		}

		// update current Position
		currentPosition.x += posCompass.x;
		currentPosition.y += posCompass.y;

		Vector3 localPosCursor = new Vector3( -1.5f*pasX + currentPosition.x*pasX
										   ,  -1.5f*pasY + currentPosition.y*pasY
										   ,  mapCursor.localPosition.z);

		// Timeline: the cursor fades out at 0.75 s, travels from 1.25 s to 2.75 s, and reappears
		// at 2.95 s (1.45 + 1.5).
		DOVirtual.DelayedCall(0.75f, HideCursor);
		DOVirtual.DelayedCall(1.45f+this.timeMove, ShowCursor);
		float delayedMove = 1.25f;
		
		// Diagonal steps use different easings per axis so the path curves. Horizontal steps add a
		// yoyo offset of pasY/3.5 (about 1.43) on y, upward when moving right and downward when
		// moving left, and vertical steps bow sideways on x in the same way. Each path therefore
		// arcs rather than running straight.
		if(posCompass.x == 1){
			if(posCompass.y == 1) {
				mapCursor.DOLocalMoveX(localPosCursor.x, timeMove).SetEase(Ease.InOutSine).SetDelay(delayedMove);
				mapCursor.DOLocalMoveY(localPosCursor.y, timeMove).SetEase(Ease.OutQuad).SetDelay(delayedMove);
			} else if(posCompass.y == -1) {
				mapCursor.DOLocalMoveX(localPosCursor.x, timeMove).SetEase(Ease.OutCubic).SetDelay(delayedMove);
				mapCursor.DOLocalMoveY(localPosCursor.y, timeMove).SetEase(Ease.InOutSine).SetDelay(delayedMove);
			} else if(posCompass.y == 0) {
				mapCursor.DOLocalMoveX(localPosCursor.x, timeMove).SetEase(Ease.InOutSine).SetDelay(delayedMove); 
				mapCursor.DOLocalMoveY(localPosCursor.y+pasY/3.5f, timeMove/2f).SetEase(Ease.InOutSine).SetLoops(2, LoopType.Yoyo).SetDelay(delayedMove);
 			}
		} else if(posCompass.x == 0) {
   			if(posCompass.y == 1) {
				mapCursor.DOLocalMoveX(localPosCursor.x-pasX/3.5f, timeMove/2f).SetEase(Ease.InOutSine).SetLoops(2, LoopType.Yoyo).SetDelay(delayedMove);
				mapCursor.DOLocalMoveY(localPosCursor.y, timeMove).SetEase(Ease.InOutSine).SetDelay(delayedMove); 
			} else if(posCompass.y == -1) {
				mapCursor.DOLocalMoveX(localPosCursor.x+pasX/3.5f, timeMove/2f).SetEase(Ease.InOutSine).SetLoops(2, LoopType.Yoyo).SetDelay(delayedMove); 
				mapCursor.DOLocalMoveY(localPosCursor.y, timeMove).SetEase(Ease.InOutSine).SetDelay(delayedMove);
			}
		} else if(posCompass.x == -1) {
			if(posCompass.y == 1) {
				mapCursor.DOLocalMoveX(localPosCursor.x, timeMove).SetEase(Ease.InOutSine).SetDelay(delayedMove);
				mapCursor.DOLocalMoveY(localPosCursor.y, timeMove).SetEase(Ease.OutQuad).SetDelay(delayedMove);	   
			} else if(posCompass.y == -1) {
				mapCursor.DOLocalMoveX(localPosCursor.x, timeMove).SetEase(Ease.OutCubic).SetDelay(delayedMove);
				mapCursor.DOLocalMoveY(localPosCursor.y, timeMove).SetEase(Ease.InOutSine).SetDelay(delayedMove);
			} else if(posCompass.y == 0) {
				mapCursor.DOLocalMoveX(localPosCursor.x, timeMove).SetEase(Ease.InOutSine).SetDelay(delayedMove);
				mapCursor.DOLocalMoveY(localPosCursor.y-pasY/3.5f, timeMove/2f).SetEase(Ease.InOutSine).SetLoops(2, LoopType.Yoyo).SetDelay(delayedMove);
			}
		}

		// check for map change
		string zoneName = GetZoneFromMap();
		// The zone comes from the already-updated cell. For example, going from (2,2) to (2,3)
		// changes "meadow" to "spooky" and starts the transition coroutine on this object.
		if( zoneName != R.get.eventManager.currentAventureName ) {
			StartCoroutine(R.get.eventManager.AventureTransitionMap(zoneName));
		}

		// update possible link
		UpdateLinkSpook();
	}

	/// <summary>
	/// Hides the cursor and BEEP FFUUUUUU
	/// </summary>
	private void HideCursor() {
		// The fade takes 0.15 s, and the sound starts with it, half a second before the cursor
		// begins to travel.
		mapCursorInside1.DOFade(0, 0.15f).SetEase(Ease.InSine);
		mapCursorInside2.DOFade(0, 0.15f).SetEase(Ease.InSine);
		interactionClip2.Play();
	}

	/// <summary>
	/// Shows the cursor
	/// </summary>
	private void ShowCursor() {
		// Scale is zeroed first so the quick 0.05 s fade-in shows nothing until the staggered
		// scale tweens, starting at 0.1 s and 0.35 s, pop both sprites to 0.7.
		mapCursorInside1.transform.localScale = Vector3.zero;
		mapCursorInside2.transform.localScale = Vector3.zero;
		mapCursorInside1.DOFade(1, 0.05f);
		mapCursorInside2.DOFade(1, 0.05f);
		mapCursorInside1.transform.DOScale(0.7f, 0.2f).SetEase(Ease.OutSine).SetDelay(0.1f);
		mapCursorInside2.transform.DOScale(0.7f, 0.23f).SetEase(Ease.OutSine).SetDelay(0.35f);
		
		// Releases the focus frozen in OnClick; this is the end of a successful move.
		R.get.objHolder.AllowFocus();
	}


	private IEnumerator OpenMapAnim() {
		// A new render texture is bound to both the overlay material and the camera each time the
		// map opens; CloseMapAnim unbinds and releases it.
		R.get.CreateRenderTexture();
		this.mapTexture.material.mainTexture = R.get.renderTex;
		cameraRoadmap.targetTexture = R.get.renderTex;
		// REDRAW CAMERA RENDER
		cameraRoadmap.enabled = true;

		float duration = 0.4f;		
		// Unfolds over 0.4 s: the object grows to 1.9, the center piece vanishes in 0.16 s, and
		// the overlay appears in 0.12 s.
		this.transform.DOScale(Vector3.one*1.9f, duration).SetEase(Ease.InOutSine);
		this.mapCenter.DOScale(0, duration*0.4f);
		this.mapTexture.transform.DOScale(1, duration*0.3f);
		
		var startTime = Time.time; 
		// Lerps from the current weight rather than from 1, so an open that interrupts a
		// half-finished close carries on smoothly; starting at 0.5, the weight is 0.25 after 0.2
		// s.
		var prevBlendshapeWeight = currentBlendshapeWeight;
		while (Time.time-startTime < duration)
		{
			currentBlendshapeWeight = Mathf.Lerp(prevBlendshapeWeight, 0, (Time.time-startTime)/duration);
			mapMain.SetBlendShapeWeight(0, currentBlendshapeWeight*100);
			mapTexture.SetBlendShapeWeight(0, currentBlendshapeWeight*100);
			yield return null;
		}
		// The loop ends on elapsed time and can stop short of 0, so the final weight is set
		// explicitly.
		currentBlendshapeWeight = 0;
		mapMain.SetBlendShapeWeight(0, currentBlendshapeWeight*100);
		mapTexture.SetBlendShapeWeight(0, currentBlendshapeWeight*100);

		// FUSION DU LIEU ICITTE
		if(this.witchHouse.transform.localScale.x != 1) {
			this.witchHouse.transform.DOScale(1, 0.35f).SetEase(Ease.OutBack).SetDelay(0.2f);
		}
	}

	private IEnumerator CloseMapAnim() {
		R.get.eventManager.onAventure = 2; // block input 
		float duration = 0.4f;
		// Mirrors the open: scale returns to the value captured at Init, while the center piece
		// and the overlay swap back after a 0.2 s delay.
		this.transform.DOScale(this.stretchedScale, duration).SetEase(Ease.InOutSine);
		this.mapCenter.DOScale(1, duration*0.4f).SetDelay(duration*0.5f);
		this.mapTexture.transform.DOScale(0, duration*0.4f).SetDelay(duration*0.5f);

		var startTime = Time.time; 
		// As in OpenMapAnim, the weight continues from wherever an interrupted open left it and is
		// set to exactly 1 after the loop.
		var prevBlendshapeWeight = currentBlendshapeWeight;
		while (Time.time-startTime < duration)
		{
			currentBlendshapeWeight = Mathf.Lerp(prevBlendshapeWeight, 1, (Time.time-startTime)/duration);
			mapMain.SetBlendShapeWeight(0, currentBlendshapeWeight*100);
			mapTexture.SetBlendShapeWeight(0, currentBlendshapeWeight*100);
			yield return null;
		}
		currentBlendshapeWeight = 1;
		mapMain.SetBlendShapeWeight(0, currentBlendshapeWeight*100);
		mapTexture.SetBlendShapeWeight(0, currentBlendshapeWeight*100);

		// Reached only when the close runs to completion; until then the texture and camera stay
		// bound.
		this.mapTexture.material.mainTexture = null;
		cameraRoadmap.targetTexture = null;
		cameraRoadmap.enabled = false;
		R.get.ReleaseRenderTexture();
	}

	private string GetZoneFromMap(){
		// Looks up the rounded cell, with rows by x. For x 0 and 1, y 0–1 is meadow and y 2–3 is
		// mountain; x 2 reads meadow, forest, meadow, spooky; x 3 reads meadow, forest, forest,
		// meadow. Any cell outside the grid falls through to "meadow".
		if( Mathf.RoundToInt(currentPosition.x) == 0 ) { switch( Mathf.RoundToInt(currentPosition.y) ) { 
			case 0: return "meadow"; 
			case 1: return "meadow"; 
			case 2: return "mountain"; 
			case 3: return "mountain"; }}
		else if( Mathf.RoundToInt(currentPosition.x) == 1 ) { switch( Mathf.RoundToInt(currentPosition.y) ) { 
			case 0: return "meadow"; 
			case 1: return "meadow"; 
			case 2: return "mountain"; 
			case 3: return "mountain"; }}
		else if( Mathf.RoundToInt(currentPosition.x) == 2 ) { switch( Mathf.RoundToInt(currentPosition.y) ) { 
			case 0: return "meadow"; 
			case 1: return "forest"; 
			case 2: return "meadow";
			case 3: return "spooky"; }}
		else if( Mathf.RoundToInt(currentPosition.x) == 3 ) { switch( Mathf.RoundToInt(currentPosition.y) ) { 
			case 0: return "meadow";
			case 1: return "forest";
			case 2: return "forest";
			case 3: return "meadow"; }}
		return "meadow";
	}

	public override void InitFromShortcut() {
		// Sets up the current adventure zone directly, without opening the map, and leaves
		// onAventure at 2, as CloseMapAnim does.
		R.get.eventManager.ActivateAventureZone(R.get.eventManager.currentAventureName);
		R.get.eventManager.ShowAventure();
		R.get.paletteManager.SetPalette(8);
		R.get.eventManager.onAventure = 2;
	}
}
