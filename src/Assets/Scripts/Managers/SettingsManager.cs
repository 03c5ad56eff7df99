/*
 * Drives a settings panel: volume and sensitivity sliders, reset-data and replay-tutorial buttons
 * sharing one yes/no confirmation prompt, a Google Play Games button, a rate button and a credits
 * view. Init must run first because it caches every child element the other methods use. Show and
 * Hide slide the panel in and out and pop its icons with DOTween scale tweens. Nearly every tween
 * is tagged "tweenIconSettings", so each button handler first kills that group before starting its
 * own animations. The confirmation prompt records which reset is pending in currentReset, and
 * ResetDataYes reads it to choose the reset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;


public class SettingsManager : MonoBehaviour {

	Image background;
	Image reset;
	Image tuto;
	Image credits;
	Image gamecenter;
	Image rate;
	Image resetYes;
	Image resetNo;
	Text textConfirmReset;
	/// <summary>
	/// Set to "data" by ButtonResetData and "tuto" by ButtonResetTuto. ResetDataYes treats any
	/// other value, including null before either button was pressed, as a tutorial reset.
	/// </summary>
	string currentReset;
	Slider sliderVolume;
	Slider sliderSensitivity;

	Transform pol;
	Transform gib;
	Transform pat;
	Transform david;
	Transform skeletonbiz;
	Transform zalmevel;
	Transform special;
	Transform thanks;

	/// <summary>
	/// Copy of R.get.okGameCenter taken in Show. Hide and ResetDataYes compare it with the live
	/// Play Games sign-in state to spot a sign-out that happened while the panel was open.
	/// </summary>
	bool socialOkAtLaunch;

	/// <summary>
	/// Assigned in the Inspector; Init puts it on the social button's image.
	/// </summary>
	public Sprite spriteGooglePlay;

	/// <summary>
	/// Looks up each child by its path under this transform, so a renamed or moved child makes Find
	/// return null and the GetComponent call after it throws. Every other method reads these
	/// fields, so it must run before Show or any button handler.
	/// </summary>
	public void Init () 
	{
		background = transform.GetComponent<Image>();
		reset = transform.Find("SpriteReset").GetComponent<Image>();
		tuto = transform.Find("SpriteTuto").GetComponent<Image>();
		credits = transform.Find("SpriteCredits").GetComponent<Image>();
		gamecenter = transform.Find("SpriteGameCenter").GetComponent<Image>();
		rate = transform.Find("SpriteRate").GetComponent<Image>();
		resetYes = transform.Find("ResetCont/SpriteResetYes").GetComponent<Image>();
		resetNo = transform.Find("ResetCont/SpriteResetNo").GetComponent<Image>();
		textConfirmReset = transform.Find("ResetCont/TextReset").GetComponent<Text>();
		sliderVolume = transform.Find("SliderSound").GetComponent<Slider>();
		sliderSensitivity = transform.Find("SliderSensitivity").GetComponent<Slider>();
		// Only the sensitivity slider is set from the stored value; the volume slider keeps
		// whatever value it already has.
		sliderSensitivity.value = R.get.objHolder.sensitivity;

		pol = transform.Find("CreditsCont/Remy");
		gib = transform.Find("CreditsCont/Tomas");
		pat = transform.Find("CreditsCont/Lucas");
		david = transform.Find("CreditsCont/Hugo");
		skeletonbiz = transform.Find("CreditsCont/Skeleton");
		zalmevel = transform.Find("CreditsCont/Zalmevel");
		special = transform.Find("CreditsCont/ThanksCont/Special");
		thanks = transform.Find("CreditsCont/ThanksCont/Name");

		// Credit and thanks entries start at zero scale, which hides them until ButtonCredits or
		// ShowThanks scales them up.
		pol.localScale = Vector3.zero;
		gib.localScale = Vector3.zero;
		pat.localScale = Vector3.zero;
		david.localScale = Vector3.zero;
		skeletonbiz.localScale = Vector3.zero;
		zalmevel.localScale = Vector3.zero;
		special.localScale = Vector3.zero;
		thanks.localScale = Vector3.zero;

		// The confirmation prompt and its yes/no buttons start hidden; the reset buttons scale
		// them in later.
		resetYes.transform.localScale = Vector3.zero;
		resetNo.transform.localScale = Vector3.zero;
		textConfirmReset.transform.localScale = Vector3.zero;

		gamecenter.sprite = spriteGooglePlay;
	}

	/// <summary>
	/// Meant as a slider callback. The value goes straight into the global AudioListener volume,
	/// which Unity clamps to 0–1.
	/// </summary>
	public void ChangeVolumeSlider(Slider slider)
	{
		AudioListener.volume = slider.value;
	}

	/// <summary>
	/// Writes the slider value into the shared sensitivity setting that Init also reads the
	/// slider's starting value from.
	/// </summary>
	public void ChangeSensitivitySlider(Slider slider)
	{
		R.get.objHolder.sensitivity = slider.value;
	}
	
	/// <summary>
	/// Opening sequence: finish any running icon tweens, zero every element through ResetTotal,
	/// then pop the icons back in with random delays so they appear staggered.
	/// </summary>
	public void Show()
	{
		// Passing true completes the tweens instead of stopping them midway, so elements reach
		// their end scales before ResetTotal zeros them.
		DOTween.Kill("tweenIconSettings", true);

		background.color = R.get.paletteManager.backgroundColor;
		// The background snaps to the palette colour, then fades to the fixed hex colour over 0.17
		// s after a 0.15 s delay. Neither this tween nor the move below has an id, so no Kill call
		// in this class can cancel them.
		background.DOColor(U.HexToColor("001224"), 0.17f).SetDelay(0.15f);
		// A 0.01 s move after a 0.1 s delay acts as a near-instant snap of the panel to y = 0.
		transform.DOLocalMoveY(0, 0.01f).SetDelay(0.1f);

		// Also clears the tutorial and reset icons that ResetReset scaled up when the previous
		// Hide ended, so every icon starts this sequence at zero.
		ResetTotal();

		// Each icon's delay is 0.4 plus a random 0–0.2, giving start times between 0.4 and 0.6 s.
		// The sliders below use 0.05–0.15, so they start between 0.45 and 0.55 s.
		gamecenter.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.4f + UnityEngine.Random.Range(0f, 0.2f)).SetId("tweenIconSettings");
		rate.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.4f + UnityEngine.Random.Range(0f, 0.2f)).SetId("tweenIconSettings");
		credits.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.4f + UnityEngine.Random.Range(0f, 0.2f)).SetId("tweenIconSettings");
		tuto.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.4f + UnityEngine.Random.Range(0f, 0.2f)).SetId("tweenIconSettings");
		reset.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.4f + UnityEngine.Random.Range(0f, 0.2f)).SetId("tweenIconSettings");
		sliderSensitivity.transform.DOScale(1f, 0.17f).SetEase(Ease.OutCubic).SetDelay(0.4f + UnityEngine.Random.Range(0.05f, 0.15f)).SetId("tweenIconSettings");
		sliderVolume.transform.DOScale(1f, 0.17f).SetEase(Ease.OutCubic).SetDelay(0.4f + UnityEngine.Random.Range(0.05f, 0.15f)).SetId("tweenIconSettings");

		// Snapshot taken at open time, after the sign-in attempts that happen before this panel is
		// shown.
		socialOkAtLaunch = R.get.okGameCenter;
	}

	/// <summary>
	/// Reverses Show: the icons shrink within about 0.2 s, the background fades back by 0.55 s, and
	/// then the panel snaps to y = -1800.
	/// </summary>
	public void Hide()
	{
		DOTween.Kill("tweenIconSettings", true);

		// Unlike in Show, these two tweens carry the group id, so a later Kill of the group, such
		// as the one at the start of Show, also stops them.
		background.DOColor(R.get.paletteManager.backgroundColor, 0.25f).SetDelay(0.3f).SetId("tweenIconSettings");
		// ResetReset runs when this off-screen move finishes and returns the confirmation area to
		// its default layout for the next opening.
		transform.DOLocalMoveY(-1800f, 0.01f).SetDelay(0.55f).OnComplete(ResetReset).SetId("tweenIconSettings");

		// Delays are random in 0–0.1 s and each tween lasts 0.1 s, so all elements are gone within
		// 0.2 s.
		gamecenter.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		rate.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		credits.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		tuto.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		reset.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		sliderSensitivity.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		sliderVolume.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		textConfirmReset.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		resetYes.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		resetNo.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");

		// Play Games was signed in when the panel opened but is not now, so the sign-out is
		// recorded: the flag is cleared and hasQuitSocial = 1 is saved.
		if(!PlayGamesPlatform.Instance.IsAuthenticated() && socialOkAtLaunch)
		{
			R.get.okGameCenter = false;
			R.get.saveManager.hasQuitSocial = 1;
			R.get.saveManager.Save();
		}
	}

	/// <summary>
	/// Hides the tutorial and reset icons and shows the confirmation prompt with a
	/// language-specific question. currentReset tells ResetDataYes which reset to perform.
	/// </summary>
	public void ButtonResetData()
	{
		DOTween.Kill("tweenIconSettings", true);
		R.get.sound.tapButton.Play();

		tuto.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetId("tweenIconSettings");
		reset.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetId("tweenIconSettings");

		// Picks the prompt text from the device language; languages not listed here get the
		// English text through default.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Chinese:
				textConfirmReset.text = "想要重置\n存档吗？";
				break;
			case SystemLanguage.Dutch:
				textConfirmReset.text = "Opgeslagen data resetten?";
				break;
			case SystemLanguage.English:
				textConfirmReset.text = "Reset saved data?";
				break;
			case SystemLanguage.French:
				textConfirmReset.text = "Réinitialiser la sauvegarde ?";
				break;
			case SystemLanguage.German:
				textConfirmReset.text = "Gespeicherte Daten zurücksetzen?";
				break;
			case SystemLanguage.Italian:
				textConfirmReset.text = "Cancellare i dati salvati?";
				break;
			case SystemLanguage.Portuguese:
				textConfirmReset.text = "Resetar dados salvos?";
				break;
			case SystemLanguage.Spanish:
				textConfirmReset.text = "Borrar los datos guardados?";
				break;
			case SystemLanguage.Swedish:
				textConfirmReset.text = "Återställ sparad data";
				break;
			case SystemLanguage.ChineseSimplified:
				textConfirmReset.text = " 想要重置\n存档吗？";
				break;
			case SystemLanguage.ChineseTraditional:
				textConfirmReset.text = "想要重置\n存檔嗎？";
				break;
			default:
				textConfirmReset.text = "Reset saved data?";
				break;
		}

		// The prompt and its yes/no buttons start between 0.15 and 0.30 s, after the 0.1 s shrink
		// of the two icons above, so the two sets do not overlap visually.
		textConfirmReset.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		resetYes.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		resetNo.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		currentReset = "data";
	}

	/// <summary>
	/// Same flow as ButtonResetData with tutorial wording; only the prompt text and the
	/// currentReset value differ.
	/// </summary>
	public void ButtonResetTuto()
	{
		DOTween.Kill("tweenIconSettings", true);
		R.get.sound.tapButton.Play();

		tuto.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetId("tweenIconSettings");
		reset.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetId("tweenIconSettings");

		switch (Application.systemLanguage)
		{
			case SystemLanguage.Chinese:
				textConfirmReset.text = "想要重玩教程吗？";
				break;
			case SystemLanguage.Dutch:
				textConfirmReset.text = "Tutorial opnieuw spelen?";
				break;
			case SystemLanguage.English:
				textConfirmReset.text = "Replay tutorial?";
				break;
			case SystemLanguage.French:
				textConfirmReset.text = "Rejouer au tutorial ?";
				break;
			case SystemLanguage.German:
				textConfirmReset.text = "Tutorial wiederholen?";
				break;
			case SystemLanguage.Italian:
				textConfirmReset.text = "Giocare di nuovo il tutorial?";
				break;
			case SystemLanguage.Portuguese:
				textConfirmReset.text = "Jogar o tutorial de novo?";
				break;
			case SystemLanguage.Spanish:
				textConfirmReset.text = "Volver a jugar el tutorial?";
				break;
			case SystemLanguage.Swedish:
				textConfirmReset.text = "Spela om";
				break;
			case SystemLanguage.ChineseSimplified:
				textConfirmReset.text = "想要重玩教程吗？";
				break;
			case SystemLanguage.ChineseTraditional:
				textConfirmReset.text = "想要重玩教程嗎？";
				break;
			default:
				textConfirmReset.text = "Replay tutorial?";
				break;
		}

		textConfirmReset.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		resetYes.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		resetNo.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");

		currentReset = "tuto";
	}

	/// <summary>
	/// Brings the confirmation area back to its default state: the prompt and yes/no buttons
	/// shrink, and the tutorial and reset icons pop back in after 0.1–0.25 s. Called after a yes/no
	/// answer, after the social and rate buttons, and at the end of Hide.
	/// </summary>
	void ResetReset()
	{
		textConfirmReset.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetId("tweenIconSettings");
		resetYes.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetId("tweenIconSettings");
		resetNo.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetId("tweenIconSettings");

		tuto.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.1f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		reset.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.1f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
	}

	/// <summary>
	/// Hard reset of the layout: every tagged tween is stopped and every element, credit and thanks
	/// entries included, is set straight to zero scale without animation.
	/// </summary>
	public void ResetTotal()
	{
		// false stops the tweens where they are without jumping to their end values, so nothing
		// can overwrite the zero scales set below.
		DOTween.Kill("tweenIconSettings", false);

		reset.transform.localScale = Vector3.zero;
		tuto.transform.localScale = Vector3.zero;
		gamecenter.transform.localScale = Vector3.zero;
		rate.transform.localScale = Vector3.zero;
		credits.transform.localScale = Vector3.zero;
		sliderSensitivity.transform.localScale = Vector3.zero;
		sliderVolume.transform.localScale = Vector3.zero;
		textConfirmReset.transform.localScale = Vector3.zero;
		resetYes.transform.localScale = Vector3.zero;
		resetNo.transform.localScale = Vector3.zero;

		pol.localScale = Vector3.zero;
		gib.localScale = Vector3.zero;
		pat.localScale = Vector3.zero;
		david.localScale = Vector3.zero;
		skeletonbiz.localScale = Vector3.zero;
		zalmevel.localScale = Vector3.zero;
		special.localScale = Vector3.zero;
		thanks.localScale = Vector3.zero;
	}

	/// <summary>
	/// Confirmation "yes": runs the same sign-out check as Hide, then performs the pending reset
	/// and restores the default layout.
	/// </summary>
	public void ResetDataYes()
	{
		if(!PlayGamesPlatform.Instance.IsAuthenticated() && socialOkAtLaunch)
		{
			R.get.okGameCenter = false;
			R.get.saveManager.hasQuitSocial = 1;
			R.get.saveManager.Save();
		}

		R.get.sound.tapButton.Play();
		// Exact string match; only "data" triggers the full save reset together with
		// R.get.sound.LeaveMap, and everything else triggers the tutorial reset.
		if(currentReset == "data"){
			R.get.sound.LeaveMap();
			R.get.saveManager.ResetSavedData();
		}else{
			R.get.saveManager.ResetTuto();
		}
		DOTween.Kill("tweenIconSettings", true);
		ResetReset();
	}

	/// <summary>
	/// Confirmation "no": nothing is reset; the prompt closes and the two icons return.
	/// </summary>
	public void ResetDataNo()
	{
		R.get.sound.tapButton.Play();
		DOTween.Kill("tweenIconSettings", true);
		ResetReset();
	}

	/// <summary>
	/// The sign-in result arrives later through the callback, while the tween kill, sound and
	/// ResetReset below run right away without waiting for it.
	/// </summary>
	public void ButtonGameCenter()
	{
		Social.localUser.Authenticate((bool success) => {
			if (success) 
			{
				// On success the achievements screen opens, and the signed-in state is stored with
				// hasQuitSocial set back to 0 and saved.
				Debug.Log("LOGTEST OK, SHOWING ACHIEVEMENT");
				((PlayGamesPlatform) Social.Active).ShowAchievementsUI();
				R.get.okGameCenter = true;
				R.get.saveManager.hasQuitSocial = 0;
				R.get.saveManager.Save();
			} 
			else 
			{
				// On failure only the in-memory flag is cleared; nothing is saved here.
				Debug.Log("LOGTEST NOT CONNECTED CAN'T SHOW ACHIEVEMENT");
				R.get.okGameCenter = false;
			}
		});

		DOTween.Kill("tweenIconSettings", true);
		R.get.sound.tapButton.Play();
		ResetReset();
	}

	/// <summary>
	/// Calls R.get.Rate, then restores the default layout like the other action buttons.
	/// </summary>
	public void ButtonRate()
	{
		R.get.Rate();
		DOTween.Kill("tweenIconSettings", true);
		R.get.sound.tapButton.Play();
		ResetReset();
	}

	/// <summary>
	/// Asks uiManager to hide the settings menu and show the credits menu 0.15 s later, while
	/// shrinking the settings elements and popping the credit entries in.
	/// </summary>
	public void ButtonCredits()
	{
		DOTween.Kill("tweenIconSettings", true);
		R.get.sound.tapButton.Play();
		R.get.uiManager.HideSettingsMenu();

		// This delayed call has the id "rotationCross", so the "tweenIconSettings" kills in this
		// class do not cancel it.
		DOVirtual.DelayedCall(0.15f, R.get.uiManager.ShowCreditsMenu).SetId("rotationCross");

		gamecenter.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		rate.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		credits.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		tuto.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		reset.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		sliderSensitivity.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		sliderVolume.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		textConfirmReset.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		resetYes.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		resetNo.transform.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");

		// Only these six credit entries appear here; the thanks heading and name stay hidden until
		// ShowThanks.
		pol.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		gib.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		pat.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		david.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		skeletonbiz.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		zalmevel.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
	}

	/// <summary>
	/// Swaps the credit entries for the thanks view: sets the localized heading, shrinks the credit
	/// entries and pops in the heading and name.
	/// </summary>
	public void ShowThanks()
	{
		DOTween.Kill("tweenIconSettings", true);

		// The heading text is looked up on the special entry each call rather than cached in Init.
		Text textSpecial = special.GetComponent<Text>();
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Chinese:
				textSpecial.text = "特别鸣谢";
				break;
			case SystemLanguage.Dutch:
				textSpecial.text = "Met speciale dank aan";
				break;
			case SystemLanguage.English:
				textSpecial.text = "Special Thanks to";
				break;
			case SystemLanguage.French:
				textSpecial.text = "Remerciements";
				break;
			case SystemLanguage.German:
				textSpecial.text = "Besonderer Dank an";
				break;
			case SystemLanguage.Italian:
				textSpecial.text = "Un grazie speciale a";
				break;
			case SystemLanguage.Portuguese:
				textSpecial.text = "Agradecimentos especiais para";
				break;
			case SystemLanguage.Spanish:
				textSpecial.text = "Un agradecimiento especial a";
				break;
			case SystemLanguage.Swedish:
				textSpecial.text = "Särskilt tack till";
				break;
			case SystemLanguage.ChineseSimplified:
				textSpecial.text = "特别鸣谢";
				break;
			case SystemLanguage.ChineseTraditional:
				textSpecial.text = "特別鳴謝";
				break;
			default:
				textSpecial.text = "Special Thanks to";
				break;
		}

		// These shrink within 0.2 s, while the thanks entries below start at 0.15–0.30 s, so the
		// views briefly overlap.
		pol.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		gib.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		pat.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		david.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		skeletonbiz.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		zalmevel.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");

		thanks.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		special.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
	}

	/// <summary>
	/// Shrinks the thanks entries and pops the main settings icons and sliders back in; the credit
	/// entries are not shown again here.
	/// </summary>
	public void HideThanks()
	{
		DOTween.Kill("tweenIconSettings", true);

		thanks.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");
		special.DOScale(0f, 0.1f).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(0f, 0.1f)).SetId("tweenIconSettings");

		gamecenter.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		rate.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		credits.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		tuto.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		reset.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.15f + UnityEngine.Random.Range(0f, 0.15f)).SetId("tweenIconSettings");
		// Slider delays are 0.15 plus 0.05–0.1 s, a narrower random range than the 0.05–0.15 that
		// Show uses.
		sliderSensitivity.transform.DOScale(1f, 0.17f).SetEase(Ease.OutCubic).SetDelay(0.15f + UnityEngine.Random.Range(0.05f, 0.1f)).SetId("tweenIconSettings");
		sliderVolume.transform.DOScale(1f, 0.17f).SetEase(Ease.OutCubic).SetDelay(0.15f + UnityEngine.Random.Range(0.05f, 0.1f)).SetId("tweenIconSettings");
	}
}
