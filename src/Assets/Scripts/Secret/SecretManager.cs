/*
 * Runs the secrets menu, which has two panels: a locket panel (category 0) and a card panel (any
 * other category). Init collects the children of each container into dictionaries and initialises
 * them. Show slides the menu in, animates the current panel's items, and opens discovered ones
 * after a delay. GoCards and GoLockets swap panels. Hide reverses Show and schedules EndHide under
 * a tween id that Show cancels. QuitZoom restores the other items after a single item was zoomed.
 * The currentCat field decides which panel each of these methods acts on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class SecretManager : MonoBehaviour {

	/// <summary>
	/// Keyed by child GameObject name, so duplicate names among siblings make Init throw in
	/// Dictionary.Add.
	/// </summary>
	[HideInInspector] public Dictionary<string, LocketSecret> listLockets;
	[HideInInspector] public Dictionary<string, CardSecret> listCards;
	/// <summary>
	/// Set from outside to the zoomed item; QuitZoom compares it by reference and then clears it.
	/// </summary>
	[HideInInspector] public DisplaySecret secretZoom;

	private Image background;
	[HideInInspector] public bool hasDot;
	[HideInInspector] public bool fromFeedback;

	private RectTransform rectBackground;

	private Transform cont;
	private Transform cardCont;
	/// <summary>
	/// Zero means the locket panel; any other value means the card panel.
	/// </summary>
	[HideInInspector] public int currentCat;

	public void Init(){
		cont = transform.Find("Container");
		cardCont = transform.Find("ContainerCards");
		rectBackground = GetComponent<RectTransform>();
		if(R.get.iphoneX){
			rectBackground.sizeDelta = new Vector2(1166,1166);
		}
		background = transform.GetComponent<Image>();

		listLockets = new Dictionary<string, LocketSecret>();
		// Every child must carry a LocketSecret, because Init is called on it without a null
		// check.
		for(int i = 0; i < cont.GetChildCount(); i++){
			LocketSecret locket = cont.GetChild(i).GetComponent<LocketSecret>();
			listLockets.Add( cont.GetChild(i).name, locket );
			locket.Init();
		}

		listCards = new Dictionary<string, CardSecret>();
		for(int i = 0; i < cardCont.GetChildCount(); i++){
			CardSecret card = cardCont.GetChild(i).GetComponent<CardSecret>();
			listCards.Add( cardCont.GetChild(i).name, card );
			card.Init();
		}

		currentCat = 0;
	}

	public void SetCurrentCat(int cat){
		currentCat = cat;
	}

	public void Show(){
		StartCoroutine("_Show");
		// Kills a pending EndHide from an earlier Hide, which would otherwise park the menu
		// off-screen again after it has reopened.
		DOTween.Kill("HideSecretMenu", false);

		R.get.uiManager.HideDotSecret();
	}

	private IEnumerator _Show(){
		// The containers start 1800 units below, so the chosen one can slide up to y = 0.
		cont.localPosition = new Vector3(0,-1800,-30);
		cardCont.localPosition = new Vector3(0,-1800,-30);
		transform.localPosition = Vector3.zero;
		background.DOColor( Color.white, .25f).SetDelay(.15f);

		if(R.get.saveManager.CheckIfAnySecrets()){
			R.get.CreateRenderTexture();
		}

		// Item tweens begin 0.25 s after the start, and the panel slide starts at 0.35 s (0.25 s
		// wait plus 0.1 s delay).
		if(currentCat == 0){
			StartCoroutine("ShowLocketsWithDelay");
			yield return new WaitForSeconds(0.25f);
			cont.DOLocalMoveY(0, .45f).SetEase(Ease.OutCubic).SetDelay(0.1f);
		}
		else{
			StartCoroutine("ShowCardsWithDelay");
			yield return new WaitForSeconds(0.25f);
			cardCont.DOLocalMoveY(0, .45f).SetEase(Ease.OutCubic).SetDelay(0.1f);
		}

		// Runs 0.75 s after the yield, when the slide (0.1 s delay plus 0.45 s) has ended.
		DOVirtual.DelayedCall(.75f, OpenSecrets);
	}

	private void OpenSecrets(){
		if(currentCat == 0){
			foreach(KeyValuePair<string, LocketSecret> locket in listLockets){
				locket.Value.OpenIfDiscovered();
			}
		}
		else{
			foreach(KeyValuePair<string, CardSecret> card in listCards){
				card.Value.TurnIfDiscovered();
			}
		}
	}

	/// <summary>
	/// Slides the lockets out at 0.15 s and the cards in at 0.25 s. Discovered cards turn at 1 s,
	/// after their slide ends at 0.7 s.
	/// </summary>
	public void GoCards(){
		HideLockets();
		StartCoroutine("ShowCardsWithDelay");
		cont.DOLocalMoveY(-1800, .35f).SetEase(Ease.InQuart).SetDelay(.15f);
		cardCont.DOLocalMoveY(0, .45f).SetEase(Ease.OutCubic).SetDelay(.25f);
		DOVirtual.DelayedCall(1f, OpenSecrets);
		currentCat = 1;
	}

	public void GoLockets(){
		HideCards();
		StartCoroutine("ShowLocketsWithDelay");
		cardCont.DOLocalMoveY(-1800, .35f).SetEase(Ease.InQuart).SetDelay(.15f);
		cont.DOLocalMoveY(0, .45f).SetEase(Ease.OutCubic).SetDelay(.25f);
		DOVirtual.DelayedCall(1f, OpenSecrets);
		currentCat = 0;
	}

	IEnumerator ShowLocketsWithDelay(){
		yield return new WaitForSeconds(0.25f);
		ShowLockets();
	}

	IEnumerator ShowCardsWithDelay(){
		yield return new WaitForSeconds(0.25f);
		ShowCards();
	}

	public void ShowLockets(){
		foreach(KeyValuePair<string, LocketSecret> locket in listLockets){
			locket.Value.ShowTween();
		}
	}

	public void ShowCards(){
		foreach(KeyValuePair<string, CardSecret> card in listCards){
			card.Value.ShowTween();
		}
	}

	/// <summary>
	/// Closes any open locket before its hide tween and reports whether one was open.
	/// </summary>
	public bool HideLockets(){
		bool hadOpen = false;
		foreach(KeyValuePair<string, LocketSecret> locket in listLockets){
			if(locket.Value.isOpen){
				hadOpen = true;
				locket.Value.Close();
			}
			locket.Value.HideTween();
		}
		return hadOpen;
	}

	public bool HideCards(){
		bool hadOpen = false;
		foreach(KeyValuePair<string, CardSecret> card in listCards){
			if(card.Value.isTurned){
				hadOpen = true;
				card.Value.TurnBack();
			}
			card.Value.HideTween();
		}
		return hadOpen;
	}

	public bool Hide(){
		R.get.objHolder.currentObject.UnmuteClipTemp();
		R.get.sound.FadeLoopOut(R.get.sound.loopSecretMenu);
		bool hadOpen;
		// Only the current panel's items are closed, but both containers slide down.
		if(currentCat == 0){
			hadOpen = HideLockets();
		}
		else{
			hadOpen = HideCards();
		}
		background.DOColor(Color.clear, .2f).SetDelay(.5f);
		cont.DOLocalMoveY(-1800, .35f).SetEase(Ease.InQuart).SetDelay(.15f);
		cardCont.DOLocalMoveY(-1800, .35f).SetEase(Ease.InQuart).SetDelay(.15f);
		// The id lets Show kill this call if the menu reopens within 0.75 s.
		DOVirtual.DelayedCall(.75f, EndHide).SetId("HideSecretMenu");

		R.get.ReleaseRenderTexture();
		return hadOpen;
	}

	void EndHide(){
		// Moves the whole menu off-screen and recentres the containers inside it.
		transform.localPosition = new Vector3(0,-1800,0);
		cont.localPosition = new Vector3(0,0,-30);
		cardCont.localPosition = new Vector3(0,0,-30);
	}

	public void QuitZoom(){
		foreach(KeyValuePair<string, LocketSecret> locket in listLockets){
			// Every item except the zoomed one is shown again after 0.12 s.
			if( locket.Value != secretZoom){
				DOVirtual.DelayedCall(.12f, locket.Value.ShowZoom);
			}
		}
		foreach(KeyValuePair<string, CardSecret> card in listCards){
			if( card.Value != secretZoom){
				DOVirtual.DelayedCall(.12f, card.Value.ShowZoom);
			}
		}
		// The cast follows currentCat, so the zoomed item must belong to the current panel.
		if(currentCat == 0){
			(secretZoom as LocketSecret).QuitZoom();
		}
		else{
			(secretZoom as CardSecret).QuitZoom();
		}
		secretZoom = null;
	}

}
