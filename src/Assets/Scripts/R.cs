/*
 * Acts as the scene-wide hub that every other script reaches through the static R.get: Awake finds
 * the managers by object name or type, stores them in public fields, calls their Init methods in a
 * fixed order, sizes the camera and starts the Loading coroutine. Loading plays a logo fade and a
 * looping phone/TV tween chain while each pooled object is shown once through the object holder,
 * then lands on the Title object and sets okEndLoading so Update waits for the first tap. The
 * remaining public methods are button handlers (home, title after the ending, hardware back),
 * social login and achievement reporting, and paired create/release calls for three render
 * textures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;
using GooglePlayGames;

public class R : MonoBehaviour {
	/// <summary>
	/// Assigned only by the first Awake to run, so a later instance never replaces it; most methods
	/// here go through get rather than this.
	/// </summary>
	public static R get;
	
	[HideInInspector]
	public Main main;
	[HideInInspector]
	public Pool pool;
	[HideInInspector]
	public ObjectHolder objHolder;
	[HideInInspector]
	public Map map;
	

	[HideInInspector]
	public Dictionary<string, int> getID;
	[HideInInspector]
	public Dictionary<int, string> getName;

	[HideInInspector]
	public bool inViewer;
	[HideInInspector]
	public MenuManager menuViewer;

	[HideInInspector]
	public PaletteManager paletteManager;
	[HideInInspector]
	public EventManager eventManager;
	[HideInInspector]
	public UIManager uiManager;
	[HideInInspector]
	public SaveManager saveManager;
	[HideInInspector]
	public SoundManager sound;
	[HideInInspector]
	public Transform contentCadre;
	[HideInInspector]
	public Transform contentLocket;
	[HideInInspector]
	public bool mobile;
	[HideInInspector]
	public bool build;
	[HideInInspector]
	public bool tablet;
	[HideInInspector]
	public bool iphoneX;

	[HideInInspector]
	public CreditsSpiral creditsSpiral;
	[HideInInspector]
	public CreditsText creditsText;
	[HideInInspector]
	public TutoHelpers tutoHelpers;
	[HideInInspector]
	public KaleiShards kaleiShards;
	[HideInInspector]
	public FreeSnake freesnake;
	[HideInInspector]
	public DualTouchRotation dualTouchRot;

	public LinkSwitch prefabLinkSwitch;
	public Texture2D texCursor;
	public Texture2D texCursorEmpty;
	public GameObject meshCursorPrefab;
	
	public MeshRenderer overlayQuad;
	
	private Transform meshCursor;
	private bool cursor3D;
	[HideInInspector]
	public bool okEndLoading;
	
	private Transform phoneLoading;
	private Transform tvLoading;
	private MeshRenderer phoneLoadingMesh;
	private MeshRenderer tvLoadingMesh;
	private Vector3 anglePhoneLoading;
	private Vector3 angleTVLoading;
	/// <summary>
	/// Multiplies the loading rotation durations; with 0.6 a 1.4 s phone turn lasts 0.84 s.
	/// </summary>
	private float ratioSpeed;
	/// <summary>
	/// The TV model's starting x scale, captured in Awake and used as the full-size target for both
	/// loading models.
	/// </summary>
	private float scaleLoading;

	[HideInInspector]
	public bool okGameCenter;

	[HideInInspector]
	public RenderTexture renderTex;
	[HideInInspector]
	public RenderTexture renderTex2;
	[HideInInspector]
	public RenderTexture renderTex2048;
	
	[HideInInspector]
	public bool goHomePressed;

	void Awake () {
		if (get == null) {
			get = this;
		}

		//if we are in the viewer scene, activate the viewer
		if (Application.loadedLevelName == "Viewer") {
			// Runs before the lookups below so that inViewer is already set when the map and UI
			// branches are tested.
			InitViewer();
		}

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			mobile = true;		
		}
		
		else {
			mobile = false;		
		}

		//if screen aspect is close to square, it's a tablet
		if (Screen.width*1f/(Screen.height*1f) >= 0.7f) {
			tablet = true;
		}
		else {
			tablet = false;
		}
		
		// Very tall screens, e.g. 1125x2436 giving about 0.46, take the iphoneX camera size and
		// loading-model position.
		if (Screen.width*1f/(Screen.height*1f) <= 0.5f) {
			iphoneX = true;
		}
		else {
			iphoneX = false;
		}
		
		mobile = true;
		build = true;

		Debug.Log("LOGTEST ACTIVATE PLAY GAMES");

		PlayGamesPlatform.DebugLogEnabled = true;
		// Makes Play Games the Social platform, which LogGameCenter and UpdateAchievement later
		// use through Social.localUser.
		PlayGamesPlatform.Activate ();

		Application.targetFrameRate = 60;	

		//cursors
		Cursor.SetCursor(texCursor, Vector2.zero, CursorMode.Auto);
		
		
		//find every manager
		sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		// GameObject.Find matches active objects by exact name, so each of these must exist and be
		// active in the scene or the GetComponent call throws.
		main = GameObject.Find("Main").GetComponent<Main>();
		paletteManager = GameObject.Find("Main").GetComponent<PaletteManager>();
		eventManager = GameObject.Find("Main").GetComponent<EventManager>();
		saveManager = GameObject.Find("Main").GetComponent<SaveManager>();
		
		pool = GameObject.Find("Pool").GetComponent<Pool>();
		objHolder = GameObject.Find("ObjectHolder").GetComponent<ObjectHolder>();

		contentCadre = GameObject.Find ("ContentCadre").transform;
		contentLocket = GameObject.Find ("ContentLocket").transform;
		
		overlayQuad = GameObject.Find("OverlayQuad").GetComponent<MeshRenderer>();
		
		creditsSpiral = FindObjectOfType<CreditsSpiral>();
		creditsText = FindObjectOfType<CreditsText>();
		tutoHelpers = FindObjectOfType<TutoHelpers>();
		kaleiShards = FindObjectOfType<KaleiShards>();
		freesnake = FindObjectOfType<FreeSnake>();
		dualTouchRot = FindObjectOfType<DualTouchRotation>();
		
		if (!inViewer) {
			map = GameObject.Find("MapHolder").GetComponent<Map>();
			uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
		}
		
		//loading
		overlayQuad.enabled = true;
		okEndLoading = false;
		
		if (mobile) {
			// Only very tall screens raise the holder's sensitivity to 1.6; every other screen
			// keeps the holder's own value.
			if (Screen.height > 1800) {
				get.objHolder.sensitivity = 1.6f;
			}
		}

		// Both loading models must be direct children of this object; their starting rotations
		// become the angles the loop turns them back to.
		phoneLoading = transform.Find("PhoneLoading");
		tvLoading = transform.Find("TVLoading");
		anglePhoneLoading = phoneLoading.rotation.eulerAngles;
		angleTVLoading = tvLoading.rotation.eulerAngles;

		phoneLoadingMesh = phoneLoading.GetComponent<MeshRenderer>();
		tvLoadingMesh = tvLoading.GetComponent<MeshRenderer>();

		scaleLoading = tvLoading.localScale.x;
		
		

		// Order matters: pool.Init runs before saveManager.Init and pool.InitFromSave after it,
		// objHolder after the pool, and eventManager last, after map and UI.
		main.Init();
		sound.Init();
		paletteManager.Init();
		pool.Init();
		saveManager.Init();
		pool.InitFromSave();
		objHolder.Init();
		
		creditsSpiral.Init();
		creditsText.Init();
		tutoHelpers.Init();
		kaleiShards.Init();
		freesnake.Init();
		dualTouchRot.Init();
		
		if (!inViewer) {
			map.Init();
			uiManager.Init();
		}
		
		
		eventManager.Init();

		if (!mobile) {
			// Sizes are 4.7 off mobile, 7.95 for iphoneX and 6.75 for other mobile screens; mobile
			// also recentres the camera to y 0.
			Camera.main.orthographicSize = 4.7f;
		}
		else {
			if (iphoneX) {
				Camera.main.orthographicSize = 7.95f;
			}
			
			else {
				Camera.main.orthographicSize = 6.75f;
			}
			
			Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 0f, Camera.main.transform.position.z);
		}
		
		// Palette 1 is set here; GoHomeFromLoading later switches to palette 0 once loading
		// completes.
		paletteManager.SetPalette(1);

		get.objHolder.FreezeRotation();
		StartCoroutine(Loading());
	}
	
	/// <summary>
	/// Phone starts visible at scale 0, TV at full scale but hidden and turned to -180 on z, and
	/// the three dots at scale 0; it reads uiManager, which is only looked up outside the viewer.
	/// </summary>
	void InitLoading() {
		ratioSpeed = 0.6f;
		phoneLoading.localScale = new Vector3(0f, 0f, 0f);
		tvLoading.localScale = new Vector3(scaleLoading, scaleLoading, scaleLoading);
		tvLoading.rotation = Quaternion.Euler(new Vector3(0f, 0f, -180f));
		phoneLoadingMesh.enabled = true;
		tvLoadingMesh.enabled = false;
		
		if (get.iphoneX) {
			phoneLoading.localPosition = new Vector3(phoneLoading.localPosition.x, -5.1f, phoneLoading.localPosition.z);
			tvLoading.localPosition = new Vector3(tvLoading.localPosition.x, -5.1f, tvLoading.localPosition.z);
		}

		
		get.uiManager.loadingPoint1.transform.localScale = Vector3.zero;
		get.uiManager.loadingPoint2.transform.localScale = Vector3.zero;
		get.uiManager.loadingPoint3.transform.localScale = Vector3.zero;
	}
	
	IEnumerator StartAnimLoading() {
		// Combined with StartAnimLogo the dots first appear about 3.45 s after Loading starts
		// (0.35 + 2.5 + 0.6).
		yield return new WaitForSeconds(0.6f);

		// Every looping loading tween carries the id "LoadingAnim1" so ActivateEndLoading can stop
		// them all with one DOTween.Kill.
		get.uiManager.loadingPoint1.transform.DOScale(0.6f, 0.2f).SetEase(Ease.OutQuad).SetId("LoadingAnim1");
		get.uiManager.loadingPoint2.transform.DOScale(0.6f, 0.2f).SetEase(Ease.OutQuad).SetId("LoadingAnim1");
		get.uiManager.loadingPoint3.transform.DOScale(0.6f, 0.2f).SetEase(Ease.OutQuad).SetId("LoadingAnim1");

		yield return new WaitForSeconds(0.2f);

		phoneLoading.DOScale(scaleLoading, 0.3f).SetEase(Ease.OutQuad);
		phoneLoading.DORotate(new Vector3(0f, -90f, 180f), 1.4f*ratioSpeed, RotateMode.Fast).SetEase(Ease.InQuad).OnComplete(TVLoading1);
		// Each dot pulses between 0.6 and 0.3 forever; starting them 0.15 s apart makes the three
		// pulses run as a wave.
		get.uiManager.loadingPoint1.transform.DOScale(0.3f, 0.5f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("LoadingAnim1");

		yield return new WaitForSeconds(0.15f);

		get.uiManager.loadingPoint2.transform.DOScale(0.3f, 0.5f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("LoadingAnim1");

		yield return new WaitForSeconds(0.15f);

		get.uiManager.loadingPoint3.transform.DOScale(0.3f, 0.5f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetId("LoadingAnim1");
	}

	/// <summary>
	/// Fades the logo in over 0.9 s and out over 0.25 s after a 2 s delay, then 2.5 s later hands
	/// over to StartAnimLoading.
	/// </summary>
	IEnumerator StartAnimLogo() {
		yield return new WaitForSeconds(0.35f);
		
		get.uiManager.logoZalmevel.DOFade(1f, 0.9f).SetEase(Ease.OutSine);
		get.uiManager.logoZalmevel.DOFade(0f, 0.25f).SetEase(Ease.InSine).SetDelay(2f);

		yield return new WaitForSeconds(2.5f);
		StartCoroutine(StartAnimLoading());
	}
	
	//now we change all the configs for the loading
	void TVLoading1() {
		//if loading done, end
		if (okEndLoading) {
			// The four callbacks form a cycle phone to TV and back; each returns once okEndLoading
			// is true, so the chain ends at its next hand-off.
			return;
		}
		
		else {
			// Swapping which mesh is enabled makes the phone appear to turn into the TV at the
			// midpoint of the rotation.
			phoneLoadingMesh.enabled = false;
			tvLoadingMesh.enabled = true;
			tvLoading.DORotate(angleTVLoading, 2.1f*ratioSpeed, RotateMode.Fast).SetEase(Ease.OutQuad).OnComplete(TVLoading2).SetId("LoadingAnim1");
		}
	}

	void TVLoading2() {
		//if loading done, end
		if (okEndLoading) {
			return;
		}
		
		else {
			// Turns the TV back to -180 on z after a 0.15 s pause, then hands over to the phone.
			tvLoading.DORotate(new Vector3(0f, 0f, -180f), 1.7f*ratioSpeed, RotateMode.Fast).SetEase(Ease.InQuad).SetDelay(0.15f).OnComplete(PhoneLoading1).SetId("LoadingAnim1");
		}
	}

	void PhoneLoading1() {
		//if loading done, end
		if (okEndLoading) {
			return;
		}
		
		else {
			phoneLoadingMesh.enabled = true;
			tvLoadingMesh.enabled = false;
			// Returns the phone to the angle captured in Awake before PhoneLoading2 turns it away
			// again and restarts the cycle.
			phoneLoading.DORotate(anglePhoneLoading, 1.4f*ratioSpeed, RotateMode.Fast).SetEase(Ease.OutQuad).OnComplete(PhoneLoading2).SetId("LoadingAnim1");
		}
	}
	
	void PhoneLoading2() {
		//if loading done, end
		if (okEndLoading) {
			return;
		}
		
		else {
			phoneLoading.DORotate(new Vector3(0f, -90f, 180f), 1.4f*ratioSpeed, RotateMode.Fast).SetEase(Ease.InQuad).OnComplete(TVLoading1).SetDelay(0.15f).SetId("LoadingAnim1");
		}
	}

	IEnumerator Loading() {
		// Resets the loading models and dots before any tween touches them.
		InitLoading();

		// Started by name, which the string form of StartCoroutine requires for StopCoroutine with
		// a name to work.
		StartCoroutine("StartAnimLogo");
		yield return new WaitForSeconds(0.2f);

		// Runs after a short pause while the logo is already fading in; the login result arrives
		// later through a callback.
		LogGameCenter();
		
		//change all the objects and do the fader from loading
		foreach (KeyValuePair<int, ObjectBase> obj in get.pool.listObjects) {
			// Shows each pooled object in turn with a 90 degree z rotation; on mobile 40 objects
			// take 4.8 s at 0.12 s each, on desktop 2 s at 0.05 s.
			get.objHolder.ChangeObjectFromLoading(obj.Value.id, new Vector3(0f, 0f, 90f));
			
			if (get.mobile) {
				yield return new WaitForSeconds(0.12f);
			}
			else {
				yield return new WaitForSeconds(0.05f);
			}
			
		}
		
		//final change to Title
		GoHomeFromLoading();
		
		// Gives GoHomeFromLoading's 0.25 s holder rotation time to finish before the tap can be
		// accepted.
		yield return new WaitForSeconds(0.3f);
		
		//now tap to start
		okEndLoading = true;
		// Started by name so Update can stop it with StopCoroutine("ActivateEndLoading") on the
		// first tap.
		StartCoroutine("ActivateEndLoading");
		
		yield return null;
	}

	IEnumerator ActivateEndLoading() {
		//at the end, turn on the loop for the Title
		Title title = (Title)get.objHolder.currentObject;
		title.PlayLoop();
		sound.Get("Flatbottle", 1).Play();
		
		//and stop the loading anim
		DOTween.Kill("LoadingAnim1");
		phoneLoading.DOScale(0f, 0.25f).SetEase(Ease.InQuad).SetId("LoadingAnim2");
		tvLoading.DOScale(0f, 0.25f).SetEase(Ease.InQuad).SetId("LoadingAnim2");

		get.uiManager.loadingPoint1.transform.DOScale(0f, 0.25f).SetEase(Ease.InQuad).SetId("LoadingAnim2");
		get.uiManager.loadingPoint2.transform.DOScale(0f, 0.25f).SetEase(Ease.InQuad).SetId("LoadingAnim2");
		get.uiManager.loadingPoint3.transform.DOScale(0f, 0.25f).SetEase(Ease.InQuad).SetId("LoadingAnim2");

		yield return new WaitForSeconds(0.35f);

		// Repeats the tap hint every 2.75 s until Update clears okEndLoading or stops this
		// coroutine.
		while (okEndLoading) {
			//shmup tuto
			tutoHelpers.tapAnimUpBig();
			yield return new WaitForSeconds(2.75f);
		}

	}

	//if we are in the viewer, call this function to init
	void InitViewer() {
		// The viewer scene must contain an object named "UI Root" carrying a MenuManager.
		menuViewer = GameObject.Find("UI Root").GetComponent<MenuManager>();
		inViewer = true;
	}
	
	//MUTE
	public void Mute() {
		// Any nonzero volume goes to 0 and 0 goes back to 1, so a partial volume is not restored.
		if (AudioListener.volume != 0f){
			AudioListener.volume = 0f;
		}
		else{
			AudioListener.volume = 1f;
		}
	}
	
	
	//BUTTONS
	public void GoHome() {
		// Set true and cleared at the end of this synchronous body, so only code called from
		// inside GoHome sees it true.
		goHomePressed = true;

		// Switching stays frozen until the holder's 0.25 s rotation back to zero completes and its
		// OnComplete calls AllowSwitch.
		get.objHolder.FreezeSwitch();

		if (get.map.isOn) {
			get.map.HideInstant();
		}
		get.uiManager.HideIngMenu();

		get.objHolder.ChangeObject(get.getID["Chest"], new Vector3(0f, 0f, 0f));
		get.eventManager.ResetEvents();

		// The Chest appears at a fixed tilted angle and grows from 0 to full size while the holder
		// turns back to zero.
		get.objHolder.currentObject.transform.localRotation = Quaternion.Euler(new Vector3(-5f, 132.2f, 8.6f));
		get.objHolder.emptyTransform.DORotate(Vector3.zero, 0.25f, RotateMode.Fast).SetEase(Ease.OutCubic).OnComplete(get.objHolder.AllowSwitch);
		get.objHolder.currentObject.transform.localScale = Vector3.zero;
		get.objHolder.currentObject.transform.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);

		// Captures the background on screen, applies palette 1, then forces the old color back so
		// the fade starts from what was visible instead of jumping.
		Color currentColor = paletteManager.backgroundColor;
		paletteManager.SetPalette(1);
		paletteManager.ForceBackgroundColor(currentColor);
		paletteManager.FadeBackgroundTo(paletteManager.GetBackgroundColorFromPalette(1));
		
		get.objHolder.AllowFocus();
		get.objHolder.AllowGoMenu();

		get.uiManager.HideMenu();

		get.eventManager.ShowMainMenuBg();

		goHomePressed = false;
	}

	//BUTTONS
	public void GoTitleFromEnding() {

		// The Chest is taken straight from the pool by id, reactivated and reset before the view
		// switches to Title.
		Chest chest = (Chest)get.pool.listObjects[get.getID["Chest"]];
		chest.gameObject.SetActive(true);
		chest.Reset();

		get.objHolder.FreezeSwitch();

		get.objHolder.ChangeObject(get.getID["Title"], new Vector3(0f, 0f, 0f));
		get.objHolder.currentObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

		// All three rotations are zeroed at once rather than tweened, which is why AllowSwitch
		// below is called immediately.
		get.objHolder.emptyTransform.rotation = Quaternion.identity;
		get.objHolder.transform.rotation = Quaternion.identity;
		get.objHolder.currentObject.transform.rotation = Quaternion.identity;

		get.objHolder.currentObject.transform.localScale = Vector3.zero;
		get.objHolder.currentObject.transform.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);

		get.eventManager.ResetEvents();
		
		Color currentColor = paletteManager.backgroundColor;
		paletteManager.SetPalette(1);
		paletteManager.ForceBackgroundColor(currentColor);
		paletteManager.FadeBackgroundTo(paletteManager.GetBackgroundColorFromPalette(1));
		
		get.objHolder.AllowFocus();
		get.objHolder.AllowGoMenu();
		
		get.uiManager.HideMenu();

		Title toStart = (Title)get.objHolder.currentObject;
		toStart.StartAnim();
		toStart.PlayLoop();

		get.objHolder.AllowSwitch();

		get.eventManager.ShowMainMenuBg();
	}
	
	//GO HOME FROM LOADING
	public void GoHomeFromLoading() {
		get.objHolder.FreezeSwitch();
		
		// Uses the end-of-loading change for Title, sets palette 0 rather than the palette 1 used
		// by GoHome, and locks vertical rotation.
		get.objHolder.ChangeObjectEndLoading(get.getID["Title"], new Vector3(0f, 0f, 0f));
		get.objHolder.currentObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		get.objHolder.emptyTransform.DORotate(Vector3.zero, 0.25f, RotateMode.Fast).SetEase(Ease.OutQuart).OnComplete(get.objHolder.AllowSwitch);
		
		get.eventManager.ResetEvents();
		
		paletteManager.SetPalette(0);
		
		get.objHolder.verticalRotationLocked = true;

		get.uiManager.HideMenu();
	}
	
	
	//TAP TO START !
	private void Update() {
		// Clearing okEndLoading first makes this run once even though a held touch keeps
		// touchCount nonzero on later frames.
		if (okEndLoading) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				if (Input.touchCount != 0) {
					okEndLoading = false;
					get.uiManager.HideLoading();
					overlayQuad.enabled = false;
					// Disabling the overlay's collider as well as its renderer stops it catching
					// touches once the game starts.
					overlayQuad.transform.GetComponent<Collider>().enabled = false;
					//hide Tap to start
					tutoHelpers.reset();
					
					StopCoroutine("ActivateEndLoading");
					
					Title toStart = (Title)get.objHolder.currentObject;
					toStart.StartAnim();
				}
			}
			
			else {
				if (Input.GetMouseButtonDown(0)) {
					okEndLoading = false;
					get.uiManager.HideLoading();
					overlayQuad.enabled = false;
					overlayQuad.transform.GetComponent<Collider>().enabled = false;
					//hide Tap to start
					tutoHelpers.reset();

					StopCoroutine("ActivateEndLoading");
					
					Title toStart = (Title)get.objHolder.currentObject;
					toStart.StartAnim();
				}
			}
		}
	}
	
	//OPEN CUE MAP ON APP
	public void TryRate() {
		// Opens the store page only if the save shows no rating yet and the prompt has not already
		// been shown.
		if (get.saveManager.hasRated == 0 && !get.saveManager.hasShownRate) {
			Rate();
		}
	}
	
	public void Rate() {
		// Marked before opening the page so TryRate will not prompt again.
		get.saveManager.hasShownRate = true;
		Application.OpenURL("market://details?id=com.zalmevel.vignettes");
	}
	
	//SUCCESS OR NOT FOR GC
	public void LogGameCenter() {
		// Skipped when hasQuitSocial is 1; the callback runs asynchronously and sets okGameCenter,
		// and on success updates achievements from saved secrets.
		if (get.saveManager.hasQuitSocial != 1) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					okGameCenter = true;
					get.saveManager.BrowseSecretsUpdateAchievement();
					Debug.Log("LOGTEST OK LOG SOCIAL");
					Debug.Log ("LOGTEST Username: " + Social.localUser.userName);
				} else {
					Debug.Log("LOGTEST FAIL LOG SOCIAL");
					okGameCenter = false;
				}
			});
		}
	}

	//Add achievement
	public void UpdateAchievement(string nameAchievement) {
		// Maps the name to its platform ID first, needs an earlier successful login, and
		// re-authenticates before each report; a failed attempt clears okGameCenter so later calls
		// are skipped until LogGameCenter succeeds again.
		nameAchievement = GetAndroidAchievementID(nameAchievement);
		if (get.saveManager.hasQuitSocial != 1) {
			if (okGameCenter) {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
						ReportAchievement(nameAchievement);
					} else {
						okGameCenter = false;
					}
				});
			}
		}
	}

	/// <summary>
	/// Exact, case-sensitive match over 14 names; any other name returns "ERROR", which
	/// UpdateAchievement passes on unchanged as the ID.
	/// </summary>
	public string GetAndroidAchievementID(string nameAchievement) {
		//PLAY GAMES SERVICES
		if (nameAchievement == "SecretTV") {
			return "YOUR_ACHIEVEMENT_ID_SECRET_TV";
		}
		
		if (nameAchievement == "SecretMoths") {
			return "YOUR_ACHIEVEMENT_ID_SECRET_MOTHS";
		}
		
		if (nameAchievement == "SecretPetals") {
			return "YOUR_ACHIEVEMENT_ID_SECRET_PETALS";
		}

		if (nameAchievement == "SecretBox") {
			return "YOUR_ACHIEVEMENT_ID_SECRET_BOX";
		}
		
		if (nameAchievement == "SecretRocket") {
			return "YOUR_ACHIEVEMENT_ID_SECRET_ROCKET";
		}

		if (nameAchievement == "SecretSpider") {
			return "YOUR_ACHIEVEMENT_ID_SECRET_SPIDER";
		}
		
		if (nameAchievement == "SecretTrumpet") {
			return "YOUR_ACHIEVEMENT_ID_SECRET_TRUMPET";
		}
		
		if (nameAchievement == "SecretPhotoCamera") {
			return "YOUR_ACHIEVEMENT_ID_SECRET_PHOTO_CAMERA";
		}
		
		if (nameAchievement == "ZoneBase") {
			return "YOUR_ACHIEVEMENT_ID_ZONE_BASE";
		}
		
		if (nameAchievement == "ZoneChill") {
			return "YOUR_ACHIEVEMENT_ID_ZONE_CHILL";
		}
		
		if (nameAchievement == "ZoneKalei") {
			return "YOUR_ACHIEVEMENT_ID_ZONE_KALEI";
		}
		
		if (nameAchievement == "ZoneSecret") {
			return "YOUR_ACHIEVEMENT_ID_ZONE_SECRET";
		}
		
		if (nameAchievement == "ZoneAstrolabe") {
			return "YOUR_ACHIEVEMENT_ID_ZONE_ASTROLABE";
		}
		
		if (nameAchievement == "ZoneTravel") {
			return "YOUR_ACHIEVEMENT_ID_ZONE_TRAVEL";
		}
		
		return "ERROR";
	}


	//Reporting achievement
	public void ReportAchievement(string nameAchievement) {
		// Progress 100 marks the achievement complete; the result is only logged.
		Social.ReportProgress(nameAchievement, 100.0f, (bool result) => {
			Debug.Log(result ? "LOGTEST Reported achievement" : "LOGTEST Failed to report achievement");
		});
	}
	
	//Removing achievements (for tests)
	public void ResetAchievements() {
	}
	
	
	//CREATE RENDER TEXTURE : BEDROOM
	public void CreateRenderTexture() {
		// A 1024x1024 texture with a 24-bit depth buffer; Create allocates it on the GPU
		// immediately.
		renderTex = new RenderTexture(1024,1024,24,RenderTextureFormat.Default);
		renderTex.Create();
	}

	public void ReleaseRenderTexture() {
		// Release frees GPU memory and Destroy frees the object; setting the field to null makes a
		// second release call do nothing.
		if (renderTex != null) {
			renderTex.Release();
			Destroy(renderTex);
			renderTex = null;
			System.GC.Collect();
		}
	}
	
	//CREATE RENDER TEXTURE : Menu
	public void CreateRenderTexture2() {
		renderTex2 = new RenderTexture(1024,1024,24,RenderTextureFormat.Default);
		renderTex2.Create();
	}
	
	public void ReleaseRenderTexture2() {
		if (renderTex2 != null) {
			renderTex2.Release();
			Destroy(renderTex2);
			renderTex2 = null;
			System.GC.Collect();
		}
	}
	
	//CREATE RENDER TEXTURE : Cadre
	public void CreateRenderTexture2048() {
		if (get.mobile) {
			// Uses the longer screen side capped at 2048, so 1080x2340 gives 2048 and 720x1280
			// gives 1280; off mobile it is always 2048.
			int sizeScreen = Mathf.Max(Screen.width, Screen.height);
			sizeScreen = Mathf.Min(sizeScreen, 2048);
			
			renderTex2048 = new RenderTexture(sizeScreen,sizeScreen,24,RenderTextureFormat.Default);
			renderTex2048.Create();
		}
		else {
			renderTex2048 = new RenderTexture(2048,2048,24,RenderTextureFormat.Default);
			renderTex2048.Create();
		}
	}
	
	public void ReleaseRenderTexture2048() {
		if (renderTex2048 != null) {
			renderTex2048.Release();
			Destroy(renderTex2048);
			renderTex2048 = null;
			System.GC.Collect();
		}
	}
	
	//BUTTON BACK
	public void AndroidButtonBack() {
		// Panels are checked in priority order secret, cadre, settings, title, map, then object
		// view; each panel closes only if none of the other panels' "2" flags is set.
		if (get.uiManager.secretOpen) {
			if (!get.uiManager.cadreOpen2 && !get.uiManager.settingsOpen2) {
				get.uiManager.ButtonQuitSecret();
			}
		}
		
		else if (get.uiManager.cadreOpen) {
			if (!get.uiManager.secretOpen2 && !get.uiManager.settingsOpen2) {
				get.uiManager.ButtonQuitCadre();
			}
		}
		
		else if (get.uiManager.settingsOpen) {
			if (!get.uiManager.cadreOpen2 && !get.uiManager.secretOpen2) {
				get.uiManager.HideCreditsMenu();
			}
			
			// Unlike the credits, the thanks menu, settings reset and settings close run whenever
			// settings is open.
			get.uiManager.HideThanksMenu();
			get.uiManager.settingsManager.ResetTotal();
			get.uiManager.ButtonQuitSettings();
		}

		//Title screen
		else if (get.objHolder.currentObject.tags == "OSEF" || get.objHolder.currentObject.tags == "None") {
			if (!get.objHolder.freezeGoMenu && !get.objHolder.freezeFocus) {
				Application.Quit();
			}
		}
		
		//we are in the Map
		else if (get.map.isOn) {
			if (!get.uiManager.cadreOpen2 && !get.uiManager.settingsOpen2 && !get.uiManager.secretOpen2) {
				get.uiManager.ButtonQuitMap();
			}
		}
		
		else {
			if (!get.objHolder.freezeGoMenu && !get.objHolder.freezeFocus && !get.uiManager.cadreOpen2 && !get.uiManager.settingsOpen2 && !get.uiManager.secretOpen2) {
				// A focused object leaves focus; otherwise back acts like the home button.
				if (get.objHolder.currentObject.onFocus) {
					get.uiManager.ButtonQuitFocus();
				}
				else {
					get.uiManager.ClickHome();
				}
			}
		}
	}
}
