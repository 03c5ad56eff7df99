/*
 * Drives the game's canvas UI. Init finds every panel and button by hierarchy path, and the button
 * callbacks then slide them on and off screen with DOTween local-position tweens. Opening a
 * sub-menu (frames, secrets or settings) hides the map's button row and schedules the sub-menu to
 * appear; the frames and normal secrets paths, and settings, also move the map with GoCadre, while
 * quitting reverses this with staggered delayed calls. Many tweens and delayed calls share the id
 * "rotationCross", so killing that id with completion jumps every pending transition to its end.
 * Tutorial progress in the save manager gates several buttons, and this class also handles
 * notification dots, the unlock-icon strip, a spinning secret-unlock reveal and the ingredient
 * row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{

    public GameObject debugButton;

    //menus
    RectTransform crossButton;

    public GameObject unlockIcon;
    /// <summary>
    /// ButtonUI wrappers for the map-row buttons; their coll colliders are switched together by
    /// ActivateMenu and DeactivateMenu, and cadreMesh and secretsMesh rest at scale 0.4 between
    /// pulses.
    /// </summary>
    ButtonUI buttonMapMesh, buttonSpookyMesh, homeMesh, cadreMesh, settingsMesh, secretsMesh;
    Image circleImage;
    ButtonUI closeMapMesh, backCadreMesh;


    Transform menuCont, menuCadre, buttonMap, buttonSpooky;
    RectTransform menu, menuUpdate, menuUnlock;
    Transform menuSecret, menuSettings, menuCredits, menuThanks, menuFocus, menuLocket;
    Transform menuIng, panelUnlockLocket;
    Transform backSecret, goCards, goLockets;


    /// <summary>
    /// Spinning icon inside panelUnlockLocket. Its child 0 carries the generic face renderer, and
    /// that child's own children are named after secrets, each with the renderer shown on the other
    /// face.
    /// </summary>
    Transform unlockFeedbackIcon;
    ParticleSystem unlockSparkles;

    /// <summary>
    /// Each pair is set together on open. The first flag clears the moment quitting starts; the
    /// second clears only when the delayed close sequence finishes, so it stays true during the
    /// transition.
    /// </summary>
    [HideInInspector]
    public bool cadreOpen, cadreOpen2, secretOpen, secretOpen2, settingsOpen, settingsOpen2;
    /// <summary>
    /// okSecretMenu is armed by a first debug tap and cleared 0.6 s later. menuOpen is never
    /// assigned in this class.
    /// </summary>
    bool okSecretMenu, menuOpen;

    Text loadingText;
    GameObject panelLoading;

    //debugMenu   
    Image backgroundDebugMenu;
    RectTransform gridDebugMenu, scrollViewDebug, gridUnlockIcon;

    /// <summary>
    /// Unlock icons in child order of gridUnlockIcon; the list index is the slot index compared
    /// against the zone counts.
    /// </summary>
    List<IconUnlock> listIconUnlock;

    int settingTempLock;

    /// <summary>
    /// Recorded in Init before the menu is deactivated; this class only writes them.
    /// </summary>
    Vector3 menuContStartPos, menuStartPos;

    [HideInInspector]
    public CadreManager cadreManager;
    [HideInInspector]
    public SecretManager secretManager;
    [HideInInspector]
    public SettingsManager settingsManager;

    public AudioClip loopFramesClip;
    public AudioClip loopLocketsClip;
    public AudioSource loopFrames, loopLockets;
    /// <summary>
    /// Ends up holding the volume of the last AudioSource visited in Init, read before that source
    /// is muted.
    /// </summary>
    float baseVolumeLoops;

    [HideInInspector]
    public Image loadingPoint1;
    [HideInInspector]
    public Image loadingPoint2;
    [HideInInspector]
    public Image loadingPoint3;
    [HideInInspector]
    public Image logoZalmevel;
    [HideInInspector]
    public MeshRenderer dotMap, dotCadre, dotSecret, dotHome;

    /// <summary>
    /// Home-button notification flag; together with cadreManager.hasDot and secretManager.hasDot it
    /// decides whether the map dot may turn off.
    /// </summary>
    [HideInInspector]
    public bool chestHasDot;

    /// <summary>
    /// Horizontal distance between the first two children of menuIng in their scene layout; used as
    /// the slot width of the ingredient row.
    /// </summary>
    float spanMenuIng;

    /// <summary>
    /// Handle of the running SpinSecretIcon, kept so ClickSecretFromFeedback can stop the reveal
    /// before its own hide steps run.
    /// </summary>
    Coroutine spinSecretCoroutine;

    /// <summary>
    /// Must run before any other method here, because every cached reference is filled in below. It
    /// expects the full child hierarchy to exist with these exact names, since each Find result is
    /// used without a check.
    /// </summary>
    public void Init()
    {
        // Tablets get a fixed portrait reference of 691.2 by 921.6. Other mobiles swap the
        // inspector's width and height and scale both by 0.75, so a reference of 1280 by 720
        // becomes 540 by 960.
        if (R.get.mobile)
        {
            if (R.get.tablet)
            {
                GetComponent<CanvasScaler>().referenceResolution = new Vector2(921.6f * 0.75f, 1228.8f * 0.75f);
            }
            else if (R.get.iphoneX)
            {
                GetComponent<CanvasScaler>().referenceResolution = new Vector2(GetComponent<CanvasScaler>().referenceResolution.y * 0.75f, GetComponent<CanvasScaler>().referenceResolution.x * 0.75f);
            }
            else
            {
                GetComponent<CanvasScaler>().referenceResolution = new Vector2(GetComponent<CanvasScaler>().referenceResolution.y * 0.75f, GetComponent<CanvasScaler>().referenceResolution.x * 0.75f);
            }

        }

        // The first AudioSource on this object becomes loopFrames and the second becomes
        // loopLockets. Each one loops and starts silent, ready to be faded in later with
        // SetLoopSound.
        int i = 0;
        foreach (AudioSource source in transform.GetComponents<AudioSource>())
        {
            source.loop = true;
            baseVolumeLoops = source.volume;
            source.volume = 0;
            if (i == 0) loopFrames = source;
            else if (i == 1) loopLockets = source;
            i++;
        }
        loopFrames.clip = loopFramesClip;
        loopLockets.clip = loopLocketsClip;

        // buttonMap and buttonSpooky are the parents that slide. The *Mesh children looked up next
        // are the tappable ButtonUI objects.
        buttonMap = transform.Find("PanelMenu/ButtonMap");
        buttonSpooky = transform.Find("PanelUpdate/ButtonSpooky");

        buttonMapMesh = transform.Find("PanelMenu/ButtonMap/ButtonMapMesh").GetComponent<ButtonUI>();
        buttonSpookyMesh = transform.Find("PanelUpdate/ButtonSpooky/ButtonSpookyMesh").GetComponent<ButtonUI>();
        homeMesh = transform.Find("PanelMenu/MenuCont/HomeMesh").GetComponent<ButtonUI>();
        cadreMesh = transform.Find("PanelMenu/MenuCont/CadreMesh").GetComponent<ButtonUI>();
        settingsMesh = transform.Find("PanelMenu/MenuCont/SettingsMesh").GetComponent<ButtonUI>();
        secretsMesh = transform.Find("PanelMenu/MenuCont/SecretsMesh").GetComponent<ButtonUI>();

        // Each Dot is a child renderer of its button. All four start disabled a few lines below
        // and are switched only by the Set/Hide dot methods.
        dotMap = buttonMapMesh.transform.Find("Dot").GetComponent<MeshRenderer>();
        dotHome = homeMesh.transform.Find("Dot").GetComponent<MeshRenderer>();
        dotCadre = cadreMesh.transform.Find("Dot").GetComponent<MeshRenderer>();
        dotSecret = secretsMesh.transform.Find("Dot").GetComponent<MeshRenderer>();

        closeMapMesh = transform.Find("PanelMenu/MenuCont/CloseMapMesh").GetComponent<ButtonUI>();
        backCadreMesh = transform.Find("PanelMenu/MenuCadre/BackCadre").GetComponent<ButtonUI>();

        menuCont = transform.Find("PanelMenu/MenuCont");
        menuCadre = transform.Find("PanelMenu/MenuCadre");
        menu = transform.Find("PanelMenu").GetComponent<RectTransform>();
        menuUpdate = transform.Find("PanelUpdate").GetComponent<RectTransform>();
        menuUnlock = transform.Find("PanelUnlock").GetComponent<RectTransform>();
        menuSecret = transform.Find("PanelMenu/MenuSecret");
        menuSettings = transform.Find("PanelMenu/MenuSettings");
        menuCredits = transform.Find("PanelMenu/MenuCredits");
        menuThanks = transform.Find("PanelMenu/MenuThanks");
        menuFocus = transform.Find("PanelMenu/MenuFocus");
        menuLocket = transform.Find("PanelMenu/MenuLocket");
        menuIng = transform.Find("PanelMenu/MenuIng");


        gridUnlockIcon = transform.Find("PanelUnlock/Grid").GetComponent<RectTransform>();


        cadreManager = transform.Find("PanelTestCadre/CadreCont").GetComponent<CadreManager>();
        secretManager = transform.Find("PanelSecret/LocketCont").GetComponent<SecretManager>();
        settingsManager = transform.Find("PanelSettings/SettingsCont").GetComponent<SettingsManager>();
        panelLoading = transform.Find("PanelLoading").gameObject;
        panelUnlockLocket = transform.Find("PanelUnlockLocket");
        unlockFeedbackIcon = panelUnlockLocket.Find("SpinnyIcon");
        unlockSparkles = panelUnlockLocket.Find("Sparkles").GetComponent<ParticleSystem>();

        backSecret = menuSecret.Find("BackSecret");
        goCards = menuSecret.Find("GoCards");
        goLockets = menuSecret.Find("GoLockets");

        backgroundDebugMenu = transform.Find("PanelDebugMenu/ScrollView/Content/Background").GetComponent<Image>();
        gridDebugMenu = transform.Find("PanelDebugMenu/ScrollView/Content/Grid").GetComponent<RectTransform>();
        scrollViewDebug = transform.Find("PanelDebugMenu/ScrollView").GetComponent<RectTransform>();

        // Start positions are captured while the menu is still active, then the whole menu panel
        // is hidden until ShowMenu or SetMenuActive.
        menuContStartPos = menuCont.position;
        menuStartPos = menu.localPosition;
        menu.gameObject.SetActive(false);

        listIconUnlock = new List<IconUnlock>();

        loadingPoint1 = transform.Find("PanelLoading/Point1").GetComponent<Image>();
        loadingPoint2 = transform.Find("PanelLoading/Point2").GetComponent<Image>();
        loadingPoint3 = transform.Find("PanelLoading/Point3").GetComponent<Image>();
        logoZalmevel = transform.Find("PanelLoading/LogoZalmevel").GetComponent<Image>();

        // Each ButtonUI is initialised before any tween or collider toggle touches it.
        homeMesh.Init();
        cadreMesh.Init();
        closeMapMesh.Init();
        settingsMesh.Init();
        secretsMesh.Init();
        backCadreMesh.Init();
        buttonMapMesh.Init();
        buttonSpookyMesh.Init();
		
        dotMap.enabled = false;
        dotHome.enabled = false;
        dotCadre.enabled = false;
        dotSecret.enabled = false;

        // Builds listIconUnlock from the grid, so it must run before ShowUnlockMenuCadre or
        // ShowUnlockMenu can be called.
        InitDebugMenu();
        InitUnlockMenu();

        cadreManager.Init();
        secretManager.Init();
        settingsManager.Init();

        // Parks the map and update buttons below their resting spots by the same distances
        // HideButtonMap and HideButtonUpdate use. The unlock-locket panel is parked at y -200, the
        // position HideUnlockLocket also uses.
        buttonMap.localPosition = new Vector3(buttonMap.localPosition.x, buttonMap.localPosition.y - 200, buttonMap.localPosition.z);
        buttonSpooky.localPosition = new Vector3(buttonSpooky.localPosition.x, buttonSpooky.localPosition.y - 300, buttonSpooky.localPosition.z);
        panelUnlockLocket.localPosition = new Vector3(0, -200, 0);

        // Restores the frames notification at startup when the save already holds an available
        // key.
        if (R.get.saveManager.CheckIfAnyKeyAvailable())
        {
            R.get.uiManager.SetDotCadre();
        }

        //init anim menu ing
        spanMenuIng = Mathf.Abs(menuIng.GetChild(1).localPosition.x - menuIng.GetChild(0).localPosition.x);


        //position menu for iPhone X
        if (R.get.iphoneX)
        {
            // On iPhone X the menu and update panels are anchored at fixed heights instead of
            // their scene values.
            menu.anchoredPosition = new Vector2(menu.anchoredPosition.x, 98);
            menuUpdate.anchoredPosition = new Vector2(menuUpdate.anchoredPosition.x, 175);


        }
    }

    public void HideMenu()
    {
        menu.gameObject.SetActive(false);
    }

    public void SetMenuActive()
    {
        menu.gameObject.SetActive(true);
    }

    /// <summary>
    /// ShowMenu differs from SetMenuActive only by also sliding the map button into view.
    /// </summary>
    public void ShowMenu()
    {
        menu.gameObject.SetActive(true);
        ShowButtonMap();
    }

    /// <summary>
    /// Tutorial entry point: besides showing the map button, it starts the infinite scale pulse on
    /// it. That pulse is stopped by ResetPulseMap when the map is opened.
    /// </summary>
    public void TutoShowMenu()
    {
        menu.gameObject.SetActive(true);
        ShowButtonMap();
        StartPulseMap();
    }

    /// <summary>
    /// Only valid while the current object is a Chest, because the cast result is used directly.
    /// Killing "rotationCross" with completion first makes every pending menu transition finish at
    /// once.
    /// </summary>
    public void ButtonGoUpdate()
    {
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();

        DOTween.Kill("rotationCross", true);
        (R.get.objHolder.currentObject as Chest).ShortcutUpdate();
        HideButtonUpdate();
    }

    /// <summary>
    /// Ignored while the object holder freezes menu access. Before tutorial stage 2 it pulses the
    /// frames button to point the player at it. Colliders are enabled before the row slides in, so
    /// the row is tappable during its entry tween.
    /// </summary>
    public void ButtonShowMap()
    {
        if (R.get.objHolder.freezeGoMenu)
        {
            return;
        }
        ResetPulseMap();

        if (R.get.saveManager.seenTuto < 2)
        {
            StartPulseCadre();
        }

        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);

        R.get.sound.tapButton.Play();
        R.get.sound.openMap.Play();

        DOTween.Kill("rotationCross", true);
        if (!R.get.map.isOn)
        {
            R.get.map.Show();
        }
        ActivateMenu();
        HideButtonMap();
        ShowContMenu();
        HideButtonMap();
        HideIngMenu();

        R.get.sound.GoMap();
    }

    /// <summary>
    /// Credits slide out and thanks slide in 0.15 s later. Because both the tween and the delayed
    /// call carry "rotationCross", a kill with completion ends the swap instantly.
    /// </summary>
    public void ButtonShowThanks()
    {
        R.get.sound.tapButton.Play();
        HideCreditsMenu();
        DOVirtual.DelayedCall(0.15f, ShowThanksMenu, true).SetId("rotationCross");
        settingsManager.ShowThanks();
    }

    public void ButtonQuitThanks()
    {
        R.get.sound.tapButton.Play();
        HideThanksMenu();
        DOVirtual.DelayedCall(0.15f, ShowSettingsMenu, true).SetId("rotationCross");
        settingsManager.HideThanks();
    }

    /// <summary>
    /// Swaps the secrets bar for the locket bar after 0.25 s. This delayed call has no id, so
    /// killing "rotationCross" does not affect it.
    /// </summary>
    public void OnZoomSecret()
    {
        HideSecretMenu();
        DOVirtual.DelayedCall(0.25f, ShowLocketMenu, true);
    }

    public void ButtonQuitLocket()
    {
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();

        secretManager.QuitZoom();
        HideLocketMenu();
        DOVirtual.DelayedCall(0.25f, ShowSecretMenu, true);
    }

    /// <summary>
    /// Blocked while focus is frozen. The map button only returns once the tutorial is past stage
    /// 1, so during the early tutorial the player stays in focus flow.
    /// </summary>
    public void ButtonQuitFocus()
    {
        if (R.get.objHolder.freezeFocus)
        {
            return;
        }
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();

        ResetPulseFocus();

        if (R.get.saveManager.seenTuto > 1)
        {
            ShowButtonMap();
        }
        R.get.objHolder.currentObject.QuitFocus();
        HideFocusMenu();
    }

    /// <summary>
    /// The map cannot be closed before tutorial stage 2. Colliders are disabled before the row
    /// slides away, so its buttons stop taking taps at once.
    /// </summary>
    public void ButtonQuitMap()
    {
        if (R.get.saveManager.seenTuto < 2)
        {
            return;
        }
        
        if (R.get.map.isOn)
        {
            R.get.map.Hide();
        }

        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);

        R.get.sound.tapButton.Play();
        R.get.sound.closeMap.Play();

        ResetPulseCadre();
        DeactivateMenu();
        HideContMenu();
        ShowButtonMap();

        R.get.sound.LeaveMap();
    }

    /// <summary>
    /// Blocked until tutorial stage 3. The map row comes back at 0.5 s and the map leaves the frame
    /// view at 0.6 s. cadreOpen2 clears at 0.9 s, after both have started.
    /// </summary>
    public void ButtonQuitCadre()
    {
        if (R.get.saveManager.seenTuto < 3)
        {
            return;
        }

        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.closeAnyMenu.Play();

        HideCadreMenu();
        cadreManager.HideMenuCadre();
        HideUnlockMenuCadre();
        DOVirtual.DelayedCall(0.6f, R.get.map.LeaveCadre, true).SetId("rotationCross");
        DOVirtual.DelayedCall(0.5f, ShowContMenu, true).SetId("rotationCross");
        DOVirtual.DelayedCall(0.9f, OkEndQuitCadre, true).SetId("rotationCross");
        cadreOpen = false;
    }

    void OkEndQuitCadre()
    {
        cadreOpen2 = false;
    }

    /// <summary>
    /// A secrets menu opened from the unlock reveal never moved the map, so quitting it only brings
    /// back the map button. Otherwise the map leaves the frame view and the button row returns, as
    /// for the other sub-menus.
    /// </summary>
    public void ButtonQuitSecret()
    {
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.closeAnyMenu.Play();

        HideSecretMenu();
        secretManager.Hide();

        if (secretManager.fromFeedback)
        {
            secretManager.fromFeedback = false;
            ResetPulseMap();
            DOVirtual.DelayedCall(0.85f, ShowButtonMap, true).SetId("rotationCross");
        }
        else
        {
            DOVirtual.DelayedCall(0.85f, R.get.map.LeaveCadre, true).SetId("rotationCross");
            DOVirtual.DelayedCall(0.75f, ShowContMenu, true).SetId("rotationCross");
        }

        DOVirtual.DelayedCall(0.9f, OkEndQuitSecret, true).SetId("rotationCross");
        secretOpen = false;
    }

    void OkEndQuitSecret()
    {
        secretOpen2 = false;
    }

    /// <summary>
    /// backSecret and goCards drop to y 0 (hidden) within about 0.24 s. goLockets then rises to 200
    /// from 0.35 s and backSecret returns from 0.42 s, so the bar swaps buttons while staying in
    /// place. backSecret's two tweens run one after the other because of their delays.
    /// </summary>
    public void ButtonGoCards()
    {
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.closeAnyMenu.Play();

        backSecret
            .DOLocalMoveY(0, 0.2f)
            .SetEase(Ease.OutSine)
            .SetDelay(0.04f);

        goCards.DOLocalMoveY(0, 0.2f).SetEase(Ease.OutSine);

        backSecret
        .DOLocalMoveY(200, 0.25f)
        .SetEase(Ease.OutSine)
        .SetDelay(0.42f);

        goLockets
             .DOLocalMoveY(200, 0.25f)
             .SetEase(Ease.OutSine)
             .SetDelay(0.35f);


        secretManager.GoCards();
    }

    /// <summary>
    /// Mirror of ButtonGoCards with goLockets and goCards swapped.
    /// </summary>
    public void ButtonGoLockets()
    {
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.closeAnyMenu.Play();

        backSecret
            .DOLocalMoveY(0, 0.2f)
            .SetEase(Ease.OutSine)
            .SetDelay(0.04f);

        goLockets.DOLocalMoveY(0, 0.2f).SetEase(Ease.OutSine);

        backSecret
        .DOLocalMoveY(200, 0.25f)
        .SetEase(Ease.OutSine)
        .SetDelay(0.42f);

        goCards
             .DOLocalMoveY(200, 0.25f)
             .SetEase(Ease.OutSine)
             .SetDelay(0.35f);


        secretManager.GoLockets();
    }

    /// <summary>
    /// Same close sequence as the frames menu, but the settings flag clears at 0.8 s instead of 0.9
    /// s.
    /// </summary>
    public void ButtonQuitSettings()
    {
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.closeAnyMenu.Play();

        HideSettingsMenu();
        settingsManager.Hide();
        DOVirtual.DelayedCall(0.6f, R.get.map.LeaveCadre, true).SetId("rotationCross");
        DOVirtual.DelayedCall(0.5f, ShowContMenu, true).SetId("rotationCross");
        DOVirtual.DelayedCall(0.8f, OkEndQuitSettings, true).SetId("rotationCross");
        settingsOpen = false;
    }

    void OkEndQuitSettings()
    {
        settingsOpen2 = false;
    }

    /// <summary>
    /// These button and panel slides animate to absolute local heights, so showing twice is
    /// harmless. Like most transitions here they carry "rotationCross" and jump to the end when
    /// that id is killed with completion.
    /// </summary>
    public void ShowButtonMap()
    {
        buttonMap.DOLocalMoveY(0, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void HideButtonMap()
    {
        buttonMap.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void ShowButtonUpdate()
    {
        buttonSpooky.DOLocalMoveY(0, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void HideButtonUpdate()
    {
        buttonSpooky.DOLocalMoveY(-300, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    /// <summary>
    /// Besides sliding the frames bar away, this undoes what ClickCadre did: the object's
    /// temporarily muted clip is restored and the frame-menu loop fades out.
    /// </summary>
    void HideCadreMenu()
    {
        menuCadre.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");

        R.get.objHolder.currentObject.UnmuteClipTemp();
        R.get.sound.FadeLoopOut(R.get.sound.loopFrameMenu);
    }

    /// <summary>
    /// The secrets bar uses y 0 as hidden and y 200 as shown, unlike the panels that use -200 and
    /// -3. None of these three tweens has an id.
    /// </summary>
    void HideSecretMenu()
    {
        backSecret
                   .DOLocalMoveY(0, 0.25f)
                   .SetEase(Ease.OutSine);

        goCards
                    .DOLocalMoveY(0, 0.25f)
                    .SetEase(Ease.OutSine)
                    .SetDelay(0.04f);
        ;

        goLockets
             .DOLocalMoveY(0, 0.25f)
             .SetEase(Ease.OutSine)
             .SetDelay(0.04f);

    }

    public void HideFocusMenu()
    {
        menuFocus.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    /// <summary>
    /// -3 is the shown height shared by the frames, settings, credits, thanks, focus and locket
    /// bars; -200 is their hidden height.
    /// </summary>
    public void ShowCadreMenu()
    {
        menuCadre.DOLocalMoveY(-3, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    /// <summary>
    /// Only the category button matching secretManager.currentCat rises: 0 raises goCards, 1 raises
    /// goLockets, and any other value shows just backSecret.
    /// </summary>
    void ShowSecretMenu()
    {
        backSecret
            .DOLocalMoveY(200, 0.25f)
            .SetEase(Ease.OutSine);

        switch (secretManager.currentCat)
        {
            case 0:

                goCards.DOLocalMoveY(200, 0.25f).SetEase(Ease.OutSine).SetDelay(0.05f);
                break;

            case 1:

                goLockets.DOLocalMoveY(200, 0.25f).SetEase(Ease.OutSine).SetDelay(0.05f);
                break;
        }
    }

    public void ShowSettingsMenu()
    {
        menuSettings.DOLocalMoveY(-3, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void HideSettingsMenu()
    {
        menuSettings.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void ShowCreditsMenu()
    {
        menuCredits.DOLocalMoveY(-3, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void HideCreditsMenu()
    {
        menuCredits.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void ShowThanksMenu()
    {
        menuThanks.DOLocalMoveY(-3, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void HideThanksMenu()
    {
        menuThanks.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void ShowFocusMenu()
    {
        menuFocus.DOLocalMoveY(-3, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    /// <summary>
    /// Tutorial variant of ShowFocusMenu that first makes sure the whole menu panel is active.
    /// </summary>
    public void TutoShowQuitFocus()
    {
        menu.gameObject.SetActive(true);
        menuFocus.DOLocalMoveY(-3, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    /// <summary>
    /// Button-row heights are the reverse of the bars: 0 hides and 200 shows. The small delays
    /// stagger the buttons, and these tweens have no id.
    /// </summary>
    void HideContMenu()
    {
        closeMapMesh.transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.OutSine);
        settingsMesh.transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.OutSine).SetDelay(0.08f);
        cadreMesh.transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.OutSine).SetDelay(0.08f);
        secretsMesh.transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.OutSine).SetDelay(0.04f);
        homeMesh.transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.OutSine).SetDelay(0.04f);
    }

    void ShowContMenu()
    {
        closeMapMesh.transform.DOLocalMoveY(200, 0.25f).SetEase(Ease.OutSine);
        settingsMesh.transform.DOLocalMoveY(200, 0.25f).SetEase(Ease.OutSine).SetDelay(0.1f);
        cadreMesh.transform.DOLocalMoveY(200, 0.25f).SetEase(Ease.OutSine).SetDelay(0.1f);
        secretsMesh.transform.DOLocalMoveY(200, 0.25f).SetEase(Ease.OutSine).SetDelay(0.05f);
        homeMesh.transform.DOLocalMoveY(200, 0.25f).SetEase(Ease.OutSine).SetDelay(0.05f);
    }

    void HideLocketMenu()
    {
        menuLocket.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    void ShowLocketMenu()
    {

        menuLocket.DOLocalMoveY(-3, 0.22f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    /// <summary>
    /// iPhone X uses its own hidden (-320) and shown (40) heights for the ingredient bar instead of
    /// -200 and 133.
    /// </summary>
    public void HideIngMenu()
    {
        if (R.get.iphoneX)
            menuIng.DOLocalMoveY(-320, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
        else
            menuIng.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).SetId("rotationCross");
    }

    public void ShowIngMenu()
    {
        if (R.get.iphoneX)
            menuIng.DOLocalMoveY(40, 0.22f).SetEase(Ease.OutSine).SetId("rotationCross");
        else
            menuIng.DOLocalMoveY(133, 0.22f).SetEase(Ease.OutSine).SetId("rotationCross");
    }


    public void ClickFullscreen()
    {
    }

    /// <summary>
    /// Disabled before tutorial stage 2. Clears the home dot and leaves the map audio before
    /// handing off to the global GoHome.
    /// </summary>
    public void ClickHome()
    {
        if(R.get.saveManager.seenTuto < 2)
        {
            return;
        }
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        HideDotHome();
        R.get.sound.LeaveMap();
        R.get.GoHome();
        HideContMenu();
    }

    public void ClickMute()
    {
        R.get.Mute();
    }

    /// <summary>
    /// Unlike the other sub-menus, this one opens during the tutorial too. Before stage 2 the
    /// frames bar stays hidden, but the unlock icons for the current object's tags still appear
    /// after 0.45 s. The mute and loop fade-in here are undone in HideCadreMenu.
    /// </summary>
    public void ClickCadre()
    {
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.openAnyMenu.Play();

        ResetPulseCadre();

        cadreOpen = true;
        cadreOpen2 = true;
        HideContMenu();
        R.get.map.GoCadre();
        if (R.get.saveManager.seenTuto >= 2)
        {
            DOVirtual.DelayedCall(0.45f, ShowCadreMenu, true);
        }
        DOVirtual.DelayedCall(0.45f, () => { ShowUnlockMenuCadre(R.get.objHolder.currentObject.tags); }, true);
        cadreManager.ShowMenuCadre();

        R.get.objHolder.currentObject.MuteClipTemp();
        R.get.sound.FadeLoopIn(R.get.sound.loopFrameMenu);
    }

    /// <summary>
    /// The category is chosen from the current object: tags "Spooky" selects 1 and anything else
    /// selects 0, which decides which button ShowSecretMenu raises.
    /// </summary>
    public void ClickSecret()
    {
        if(R.get.saveManager.seenTuto < 2)
        {
            return;
        }
        if (R.get.objHolder.currentObject.tags == "Spooky")
        {
            secretManager.SetCurrentCat(1);
        }
        else
        {
            secretManager.SetCurrentCat(0);
        }

        ResetPulseSecret();

        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.openAnyMenu.Play();

        secretOpen = true;
        secretOpen2 = true;
        HideContMenu();
        R.get.map.GoCadre();
        DOVirtual.DelayedCall(0.7f, ShowSecretMenu, true);
        secretManager.Show();

        R.get.objHolder.currentObject.MuteClipTemp();
        R.get.sound.FadeLoopIn(R.get.sound.loopSecretMenu);
    }

    /// <summary>
    /// Opened from the unlock reveal rather than the map, so the map is not moved and fromFeedback
    /// is set for ButtonQuitSecret. It needs ShowUnlockLocket to have started spinSecretCoroutine,
    /// which is stopped here so its own hide steps and map-button return do not run later. The
    /// reveal panel is then slid away and reset directly.
    /// </summary>
    public void ClickSecretFromFeedback()
    {
        if(R.get.saveManager.seenTuto < 2)
        {
            return;
        }
        if (R.get.objHolder.currentObject.tags == "Spooky")
        {
            secretManager.SetCurrentCat(1);
        }
        else
        {
            secretManager.SetCurrentCat(0);
        }

        ResetPulseSecret();

        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.openAnyMenu.Play();

        secretOpen = true;
        secretOpen2 = true;
        HideContMenu();
        StopCoroutine(spinSecretCoroutine);
        panelUnlockLocket.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).OnComplete(ResetUnlockLocket);
        DOVirtual.DelayedCall(0.5f, ShowSecretMenu, true);
        secretManager.fromFeedback = true;
        secretManager.Show();

        R.get.objHolder.currentObject.MuteClipTemp();
        R.get.sound.FadeLoopIn(R.get.sound.loopSecretMenu);
    }



    public void ClickSettings()
    {
        if(R.get.saveManager.seenTuto < 2)
        {
            return;
        }
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        R.get.sound.tapButton.Play();
        R.get.sound.openAnyMenu.Play();

        settingsOpen = true;
        settingsOpen2 = true;
        HideContMenu();
        R.get.map.GoCadre();
        DOVirtual.DelayedCall(0.45f, ShowSettingsMenu, true);
        settingsManager.Show();
    }

    void ResetSettingTempLock()
    {
        settingTempLock = 0;
    }

    /// <summary>
    /// ButtonUI taps depend on these colliders; they are enabled when the map row opens and
    /// disabled when it closes.
    /// </summary>
    public void ActivateMenu()
    {
        homeMesh.coll.enabled = true;
        cadreMesh.coll.enabled = true;
        closeMapMesh.coll.enabled = true;
        settingsMesh.coll.enabled = true;
        secretsMesh.coll.enabled = true;
    }

    public void DeactivateMenu()
    {
        homeMesh.coll.enabled = false;
        cadreMesh.coll.enabled = false;
        closeMapMesh.coll.enabled = false;
        settingsMesh.coll.enabled = false;
        secretsMesh.coll.enabled = false;
    }


    //----------------------- THEME------------------------ -------
    public void UpdateColorHud()
    {

    }
    //debug Menu------------------------------------------------------    
    void InitDebugMenu()
    {
    }

    public void ShowDebugMenu()
    {
        scrollViewDebug.gameObject.SetActive(true);
    }

    public void HideDebugMenu()
    {
        scrollViewDebug.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hidden debug access: a second call within 0.6 s of the first opens the debug scroll view. A
    /// single tap only arms okSecretMenu until ResetSecretTimer clears it.
    /// </summary>
    public void ClickSecretDebug()
    {
        if (okSecretMenu)
        {
            ShowDebugMenu();
        }
        else
        {
            okSecretMenu = true;
            DOVirtual.DelayedCall(0.6f, ResetSecretTimer, true);
        }
    }

    void ResetSecretTimer()
    {
        okSecretMenu = false;
    }

    //-----------------------unlock icon FONDS
    void InitUnlockMenu()
    {
        // Every child of the grid must carry an IconUnlock. Each one is initialised and hidden,
        // and the strip is parked at y 200, its off-screen height.
        listIconUnlock = new List<IconUnlock>();

        for (int i = 0; i < gridUnlockIcon.childCount; i++)
        {
            IconUnlock icon = gridUnlockIcon.GetChild(i).GetComponent<IconUnlock>();
            listIconUnlock.Add(icon);
            icon.Init();
            icon.Hide();
        }

        menuUnlock.localPosition = new Vector3(0, 200, 0);

    }

    /// <summary>
    /// listZones[zone] packs two counts: y is how many slots the zone has and x how many are
    /// filled. With x = 2 and y = 5, icons 0 and 1 show full, 2 to 4 show empty, and the rest are
    /// deactivated. The strip then drops from y 200 into view.
    /// </summary>
    public void ShowUnlockMenuCadre(string zone)
    {
        for (int i = 0; i < listIconUnlock.Count; i++)
        {
            if (i < R.get.saveManager.listZones[zone].y)
            {
                listIconUnlock[i].gameObject.SetActive(true);
                if (R.get.saveManager.listZones[zone].x > i)
                {
                    listIconUnlock[i].ShowFullZone(zone);
                }
                else
                {
                    listIconUnlock[i].ShowEmptyZone(zone);
                }
            }
            else
            {
                listIconUnlock[i].gameObject.SetActive(false);
            }
        }

        menuUnlock.localPosition = new Vector3(0, 200, 0);



        if (R.get.iphoneX)
            menuUnlock.DOLocalMove(new Vector3(0, -36, 0), 0.4f).SetEase(Ease.OutCubic).SetId("UnlockMenuCadre");
        else
            menuUnlock.DOLocalMove(Vector3.zero, 0.4f).SetEase(Ease.OutCubic).SetId("UnlockMenuCadre");
    }

    /// <summary>
    /// Same layout as ShowUnlockMenuCadre, but the newest filled slot is drawn empty (x &gt; i +
    /// 1). With x = 3, icons 0 and 1 are full and icon 2 is empty until AnimUnlockIcon pops it 0.7
    /// s later. The strip hides itself after 2 s, and all steps share the id "unlockmenu".
    /// </summary>
    public void ShowUnlockMenu()
    {
        string zone = R.get.objHolder.currentObject.tags;
        for (int i = 0; i < listIconUnlock.Count; i++)
        {
            if (i < R.get.saveManager.listZones[zone].y)
            {
                listIconUnlock[i].gameObject.SetActive(true);
                if (R.get.saveManager.listZones[zone].x > i + 1)
                {
                    listIconUnlock[i].ShowFull();
                }
                else
                {
                    listIconUnlock[i].ShowEmpty();
                }
            }
            else
            {
                listIconUnlock[i].gameObject.SetActive(false);
            }
        }

        DOVirtual.DelayedCall(0.7f, AnimUnlockIcon, true).SetId("unlockmenu");


        menuUnlock.localPosition = new Vector3(0, 200, 0);

        if (R.get.iphoneX)
            menuUnlock.DOLocalMove(new Vector3(0, -36, 0), 0.5f).SetEase(Ease.OutSine).SetId("unlockmenu");
        else
            menuUnlock.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.OutSine).SetId("unlockmenu");

        DOVirtual.DelayedCall(2f, HideUnlockMenu, true).SetId("unlockmenu");
    }

    /// <summary>
    /// Keyboard test hook for desktop and editor: Right Shift plays the reveal for the secret named
    /// "TV". This needs a child of that name under the spinning icon.
    /// </summary>
    void Update()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer && Input.GetKeyDown(KeyCode.RightShift))
        {
            ShowUnlockLocket("TV");
            
        }
    }

    /// <summary>
    /// Starts the reveal and keeps its handle so ClickSecretFromFeedback can stop it.
    /// </summary>
    public void ShowUnlockLocket(string secretName)
    {
        R.get.sound.unlockNewSecret.Play();
        
        spinSecretCoroutine = StartCoroutine(SpinSecretIcon(secretName));
    }

    void PlayUnlockSparkles()
    {
        unlockSparkles.Play();
    }

    /// <summary>
    /// Slides the reveal panel in, grows the icon from zero to its current scale and spins it about
    /// Y for 4 s. The loop polls each frame until the 4 s pass or the panel's x reaches 50. After a
    /// 1.9 s pause the panel slides out, and 0.22 s later the map button returns.
    /// </summary>
    IEnumerator SpinSecretIcon(string secretName)
    {
        HideButtonMap();

        if (R.get.iphoneX)
            panelUnlockLocket.DOLocalMove(new Vector3(0, 40, 0), 0.35f).SetEase(Ease.OutSine);
        else
            panelUnlockLocket.DOLocalMove(Vector3.zero, 0.35f).SetEase(Ease.OutSine);

        // mr is the generic face and mrS the face named after the secret. The look-up throws if no
        // child has that name.
        MeshRenderer mr = unlockFeedbackIcon.GetChild(0).GetComponent<MeshRenderer>();
        MeshRenderer mrS = unlockFeedbackIcon.GetChild(0).Find(secretName).GetComponent<MeshRenderer>();

        mr.enabled = true;
        mrS.enabled = false;

        // The resting scale is read before zeroing, so the icon is assumed to be at full size when
        // a reveal starts.
        float baseScale = unlockFeedbackIcon.localScale.x;
        unlockFeedbackIcon.localScale = Vector3.zero;
        unlockFeedbackIcon.DOScale(baseScale, 0.5f).SetEase(Ease.OutQuad);
        unlockFeedbackIcon.DOLocalRotate(new Vector3(0, -745, 0), 4, RotateMode.Fast).SetEase(Ease.InOutBack);

        bool hasPlayedParticles = false;

        // The sign of right.x flips each time the icon turns edge-on to the camera. That moment is
        // used to swap faces so the hidden one never shows through.
        float lastRight = Mathf.Sign(unlockFeedbackIcon.right.x);

        float startTime = Time.time;
        while (Time.time - startTime < 4 && panelUnlockLocket.localPosition.x < 50)
        {
            if (lastRight != Mathf.Sign(unlockFeedbackIcon.right.x))
            {
                // mrS always takes the opposite state of mr, so exactly one face is visible.
                // Sparkles fire only on the first flip.
                mr.enabled = !mr.enabled;
                mrS.enabled = !mr.enabled;

                if (!hasPlayedParticles)
                {
                    hasPlayedParticles = true;
                    PlayUnlockSparkles();
                }
            }
            lastRight = Mathf.Sign(unlockFeedbackIcon.right.x);
            yield return null;
        }


        yield return new WaitForSeconds(1.9f);
        HideUnlockLocket();

        yield return new WaitForSeconds(0.22f);
        ShowButtonMap();
    }

    void HideUnlockLocket()
    {
        // ResetUnlockLocket runs only after the slide completes, so the icon is not seen snapping
        // back.
        panelUnlockLocket.DOLocalMoveY(-200, 0.25f).SetEase(Ease.OutSine).OnComplete(ResetUnlockLocket);
    }

    /// <summary>
    /// Restores the resting state the next reveal expects: Y rotation -35, generic face on and
    /// every named face off. Every child of the face holder must have a MeshRenderer.
    /// </summary>
    void ResetUnlockLocket()
    {
        unlockFeedbackIcon.localEulerAngles = new Vector3(0, -35, 0);
        unlockFeedbackIcon.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        for (int i = 0; i < unlockFeedbackIcon.GetChild(0).childCount; i++)
        {
            unlockFeedbackIcon.GetChild(0).GetChild(i).GetComponent<MeshRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Animates the dot of slot x - 1, the newest filled slot. This relies on x being at least 1
    /// for the current object's zone. Three chained scale tweens run 0.1 to 1.9 by 0.3 s, down to
    /// 0.7 by 0.5 s and settle at 1 by 0.65 s, and the dot takes the palette's main colour.
    /// </summary>
    void AnimUnlockIcon()
    {
        Image icon = listIconUnlock[(int)R.get.saveManager.listZones[R.get.objHolder.currentObject.tags].x - 1].iconDot;

        icon.transform.localScale = Vector3.one * 0.1f;

        icon.transform.DOScale(Vector3.one * 1.9f, 0.3f)
            .SetEase(Ease.InQuart)
            .SetId("unlockmenu");

        icon.transform.DOScale(Vector3.one * 0.7f, 0.2f)
            .SetEase(Ease.OutQuad)
            .SetId("unlockmenu")
            .SetDelay(0.3f);

        icon.transform.DOScale(Vector3.one, 0.15f)
            .SetEase(Ease.OutSine)
            .SetId("unlockmenu")
            .SetDelay(0.5f);

        icon.color = R.get.paletteManager.mainColor.WithAlpha(1);
    }

    /// <summary>
    /// Frames-menu variant of the strip exit. It differs from HideUnlockMenu only in its OutSine
    /// ease and its tween id.
    /// </summary>
    public void HideUnlockMenuCadre()
    {
        menuUnlock.DOLocalMoveY(200, 0.3f)
            .SetEase(Ease.OutSine)
            .OnComplete(EmptyUnlockMenu)
            .SetId("UnlockMenuCadre");
    }

    public void HideUnlockMenu()
    {
        menuUnlock.DOLocalMoveY(200, 0.3f)
            .SetEase(Ease.InSine)
            .OnComplete(EmptyUnlockMenu)
            .SetId("unlockmenu");
    }

    void CleanUnlockMenu()
    {
        DOTween.Kill("unlockMenu");
    }

    /// <summary>
    /// Completion callback of both unlock-strip exits; its body is empty.
    /// </summary>
    void EmptyUnlockMenu()
    {
    }

    //-----------------------SECRET MENU

    void InitSecretMenu()
    {

    }

    /// <summary>
    /// Expects menuSecret's first child to contain an entry named nameSecret, whose child 0 is the
    /// icon image and child 1 a second image. Both scale to 0.9, swell to 1.3 from 0.15 s and
    /// settle at 1 by 0.7 s, while the icon fades in from transparent white.
    /// </summary>
    void AnimSecretIcon(string nameSecret)
    {
        Image img = menuSecret.GetChild(0).Find(nameSecret).GetChild(0).GetComponent<Image>();
        Image part = menuSecret.GetChild(0).Find(nameSecret).GetChild(1).GetComponent<Image>();

        img.color = Color.white.WithAlpha(0);
        img.DOFade(1, 0.2f).SetDelay(0.15f).SetEase(Ease.OutSine);

        img.transform.DOScale(0.9f, 0.15f).SetEase(Ease.OutQuart);

        img.transform.DOScale(1.3f, 0.2f).SetEase(Ease.InOutQuart).SetDelay(0.15f);
        img.transform.DOScale(1, 0.35f).SetEase(Ease.InOutQuart).SetDelay(0.35f);

        part.transform.DOScale(0.9f, 0.15f).SetEase(Ease.OutQuart);

        part.transform.DOScale(1.3f, 0.2f).SetEase(Ease.InOutQuart).SetDelay(0.15f);
        part.transform.DOScale(1, 0.35f).SetEase(Ease.InOutQuart).SetDelay(0.35f);
    }

    public void HideLoading()
    {
        panelLoading.SetActive(false);
    }

    //-------------------- TOOLS -------------------------
    public void SetLoopSound(AudioSource tsource, float tvolume)
    {
        // Starts the source if needed, then replaces any running fade on it. The old fade is
        // killed with completion, so it jumps to its end before the new 1.2 s fade begins. The id
        // comes from the source's name, so two sources with the same name would cancel each
        // other's fades.
        if (!tsource.isPlaying)
        {
            tsource.Play();
        }
        DOTween.Kill("fadeLoop" + tsource.name, true);
        tsource.DOFade(tvolume, 1.2f).SetEase(Ease.InSine).SetId("fadeLoop" + tsource.name);
    }

    public void StartPulseFocus()
    {
        // Infinite yoyo between the current scale and 1.35. ResetPulseFocus stops it and restores
        // scale 1.
        menuFocus.DOScale(1.35f, 0.34f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("PulseFocus");
    }

    public void ResetPulseFocus()
    {
        DOTween.Kill("PulseFocus");
        menuFocus.localScale = Vector3.one;
    }

    /// <summary>
    /// Each Start kills its own id first, so calling it twice does not stack pulses. Reset restores
    /// the resting scale: 1 for the map button and 0.4 for the frames and secrets meshes, which
    /// pulse up to 0.56.
    /// </summary>
    public void StartPulseMap()
    {
        DOTween.Kill("PulseMap");
        buttonMap.DOScale(1.35f, 0.34f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("PulseMap");
    }

    public void ResetPulseMap()
    {
        DOTween.Kill("PulseMap");
        buttonMap.localScale = Vector3.one;
    }

    public void StartPulseCadre()
    {
        DOTween.Kill("PulseCadre");
        cadreMesh.transform.DOScale(0.56f, 0.34f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("PulseCadre");
    }

    public void ResetPulseCadre()
    {
        DOTween.Kill("PulseCadre");
        cadreMesh.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    public void StartPulseSecret()
    {
        DOTween.Kill("PulseSecret");
        secretsMesh.transform.DOScale(0.56f, 0.34f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("PulseSecret");
    }

    public void ResetPulseSecret()
    {
        DOTween.Kill("PulseSecret");
        secretsMesh.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    //--------------------------- DOTS  -------------------------

    public void CheckDotMap()
    {
        // The map dot summarises the three sub-dots. Each Set method lights it, but it only goes
        // dark once the frames, chest and secret flags are all false.
        if (!cadreManager.hasDot && !chestHasDot && !secretManager.hasDot)
        {
            dotMap.enabled = false;
        }
    }

    public void SetDotSecret()
    {
        dotSecret.enabled = true;
        dotMap.enabled = true;
        secretManager.hasDot = true;
    }

    public void HideDotSecret()
    {
        secretManager.hasDot = false;
        dotSecret.enabled = false;
        CheckDotMap();
    }

    public void SetDotCadre()
    {
        dotCadre.enabled = true;
        dotMap.enabled = true;
        cadreManager.hasDot = true;
    }

    public void HideDotCadre()
    {
        cadreManager.hasDot = false;
        dotCadre.enabled = false;
        CheckDotMap();
    }

    public void SetDotHome()
    {
        dotHome.enabled = true;
        dotMap.enabled = true;
        chestHasDot = true;
    }

    public void HideDotHome()
    {
        chestHasDot = false;
        dotHome.enabled = false;
        CheckDotMap();
    }

    //--------------------------- NEW INGREDIENT  -------------------------

    public void NewIng(IngredientSpooky ing)
    {
        // Puts the ingredient under the bar so it moves with ShowIngMenu and HideIngMenu and is
        // laid out in the bar's local space.
        ing.transform.parent = menuIng;
    }

    /// <summary>
    /// Slots are centred on 0 with spacing spanMenuIng: for n items slot i sits at -(n - 1)·s/2 +
    /// i·s, so n = 3 and s = 100 gives -100, 0 and 100. The last list entry is skipped here because
    /// it is placed with GetPosNewIng, and each move starts 0.05 s after the previous one.
    /// </summary>
    public void MakeRoomForNewIng()
    {
        for (int i = 0; i < R.get.eventManager.listIng.Count - 1; i++)
        {
            float finalPos = (0 - (R.get.eventManager.listIng.Count - 1) * spanMenuIng) / 2 + i * spanMenuIng;
            R.get.eventManager.listIng[i].transform.DOLocalMoveX(finalPos, 0.4f)
                .SetEase(Ease.OutQuad)
            .SetDelay(i * 0.05f);
        }
    }

    public void RemoveLeftIng(IngredientSpooky ing)
    {
        // Flicks the ingredient up and left by a fraction of the slot width (s = 120 moves it 20
        // left and 24 up), shrinks it to nothing from 0.13 s and destroys it when the shrink
        // completes.
        Vector3 targetPos = new Vector3(ing.transform.localPosition.x - spanMenuIng / 6, ing.transform.localPosition.y + spanMenuIng / 5, ing.transform.localPosition.z);

        ing.transform.DOLocalMove(targetPos, 0.25f).SetEase(Ease.OutQuad);

        ing.transform.DOScale(0, 0.12f).SetEase(Ease.OutQuad).SetDelay(0.13f)
            .OnComplete(() => Destroy(ing.gameObject));
    }

    /// <summary>
    /// Uses the same centred formula over the whole list, but only moves entries still flagged
    /// onMenu. Slot indices come from list positions, so entries not on the menu still hold their
    /// slots.
    /// </summary>
    public void ReorderIng()
    {
        for (int i = 0; i < R.get.eventManager.listIng.Count; i++)
        {
            if (R.get.eventManager.listIng[i].onMenu)
            {
                float finalPos = (0 - (R.get.eventManager.listIng.Count - 1) * spanMenuIng) / 2 + i * spanMenuIng;
                R.get.eventManager.listIng[i].transform.DOLocalMoveX(finalPos, 0.29f)
                    .SetEase(Ease.OutQuad);
            }
        }
    }

    /// <summary>
    /// Returns the last slot of the centred row, (n - 1)·s/2. For n = 3 and s = 100 that is x =
    /// 100, matching where MakeRoomForNewIng leaves room.
    /// </summary>
    public Vector3 GetPosNewIng()
    {
        float finalPos = (0 - (R.get.eventManager.listIng.Count - 1) * spanMenuIng) / 2 + (R.get.eventManager.listIng.Count - 1) * spanMenuIng;
        return new Vector3(finalPos, 0, 0);
    }
}
