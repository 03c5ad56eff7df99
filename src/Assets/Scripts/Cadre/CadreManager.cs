/*
 * Runs a horizontally paged menu of framed zone scenes. Each page is a frame whose 3D scene is
 * rendered by its own camera into one of two shared render textures. Init lays out the pages and
 * restores unlocked objects from the save. The drag handlers and the tween helpers snap the
 * container to a page, and Update blends the background colour between neighbouring zones. Objects
 * unlocked during play are queued per zone in UnlockObjectCadre and revealed with a scale-up
 * animation by CheckObjectAppears when their page is shown. ShowMenuCadre and HideMenuCadre create
 * and release the render textures around each visit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class CadreManager : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    int startingPage;

    float fastSwipeThresholdTime = 0.35f; // if you swipe faster than this, skape to next item
    float fastSwipeThresholdDistance = 2; // or if yo uswipe further than this
    /// <summary>
    /// Set to the page width in SetPagePositions, so a drag of a full page or more is never counted
    /// as a fast swipe.
    /// </summary>
    float _fastSwipeThresholdMaxLimit;
    private ScrollRect _scrollRectComponent;
    private RectTransform _scrollRectRect;
    private RectTransform _container;
	private bool _horizontal;

    private int _pageCount;
    private int _currentPage;

    private bool _lerp;
    private Vector2 _lerpTo;
    /// <summary>
    /// One entry per page: the negated child position, which is the container position that centres
    /// that page.
    /// </summary>
    private List<Vector2> _pagePositions = new List<Vector2>();

    public bool _dragging;
    private float _timeStamp = 0;
    private Vector2 _startPosition = new Vector2();

    private bool _showPageSelection;
    private int _previousPageSelectionIndex;
    private List<Image> _pageSelectionImages;

    private float distanceBetweenCadre;

    /// <summary>
    /// listZonesToId maps a page's child name to its index, and listIdToZones maps the index back
    /// to the name; both are filled in page order.
    /// </summary>
    Dictionary<string, int> listZonesToId;
    List<string> listIdToZones;

    [HideInInspector] public Image background;
    float width;

    bool isOn;

    List<Camera> listCamera;
    Dictionary<string, Transform> listScenes;
    public Material cutoutMat;

    List<string> listZonesToUpdate;
    /// <summary>
    /// Sound pattern for successive reveals in CheckObjectAppears; the i-th revealed object plays
    /// the sound picked by entry i.
    /// </summary>
    List<int> listSoundsUnlockObject;

    List<Transform> listCadres;
    List<MeshRenderer> listRenderFrames;

    /// <summary>
    /// Objects unlocked while the menu is away, queued by zone name until that zone's page is
    /// shown.
    /// </summary>
    Dictionary<string, List<string>> dicoUpdates;

    bool hasSetDestinationDrag;

    [HideInInspector]
    public bool hasDot;

    public void Init()
    {
        // The order of calls matters: background must exist before SetPageTitleZone colours it,
        // and GetScenes must fill listScenes and listCamera before SetUnlockObjectsFromSave uses
        // them. listCadres is filled by SetPagePositions, so the RenderFrame loop can only run
        // after it.
        background = transform.Find("Background").GetComponent<Image>();
        _scrollRectComponent = GetComponent<ScrollRect>();
        _scrollRectRect = GetComponent<RectTransform>();
        _container = _scrollRectComponent.content;
        _pageCount = _container.childCount;
        _horizontal = true;
        _lerp = false;

        listZonesToId = new Dictionary<string, int>();
        listIdToZones = new List<string>();
        listCadres = new List<Transform>();

		listRenderFrames = new List<MeshRenderer>();

        SetPagePositions();
        GetScenes();
        SetPageTitleZone();
        SetUnlockObjectsFromSave();
        for(int i = 0; i < listCadres.Count; i++)
			listRenderFrames.Add(listCadres[i].Find("RenderFrame").GetComponent<MeshRenderer>());
		RenderAllFrames();

        listZonesToUpdate = new List<string>();

        dicoUpdates = new Dictionary<string, List<string>>();
        dicoUpdates["Base"] = new List<string>();
        dicoUpdates["Chill"] = new List<string>();
        dicoUpdates["Kalei"] = new List<string>();
        dicoUpdates["Secret"] = new List<string>();
        dicoUpdates["Astrolabe"] = new List<string>();
        dicoUpdates["Travel"] = new List<string>();
        dicoUpdates["Spooky"] = new List<string>();

        // Init must run before UnlockObjectCadre, because it creates the queues for the seven
        // named zones.
        listSoundsUnlockObject = new List<int>() { 0, 1, 2, 3, 2, 1, 0, 1, 2, 3, 2, 1, 0, 1, 2, 3, 2, 1 };
    }

   

    /// <summary>
    /// Lays the pages side by side, one scroll-rect width apart, and centres the container on zero.
    /// Example with width 1000 and 4 pages: the container is 4000 wide, and the children sit at x =
    /// -1500, -500, 500 and 1500. The stored page positions are therefore 1500, 500, -500 and
    /// -1500.
    /// </summary>
    private void SetPagePositions()
    {
        width = 0;
		float pageWidth = 0;
		float pageHeight = 0;
		float areaWidth = 0;
        float containerWidth = 0;
        float containerHeight = 0;

        {
            width = _scrollRectRect.rect.width;
            pageWidth = width;
            areaWidth = pageWidth / 2;
            containerWidth = width * _pageCount;
            _fastSwipeThresholdMaxLimit = width;

            containerHeight = pageHeight;
        }

        _container.sizeDelta = new Vector2(containerWidth, containerHeight);
        // This centring is temporary, because SetPageTitleZone moves the container to page 0 right
        // after Init's layout step.
        _container.anchoredPosition = new Vector2(containerWidth / 2, containerHeight / 2);

        _pagePositions.Clear();

        for (int i = 0; i < _pageCount; i++)
        {
            RectTransform child = _container.GetChild(i).GetComponent<RectTransform>();
            Vector2 childPosition;
            {
                childPosition = new Vector2(i * pageWidth - containerWidth / 2 + areaWidth, 0);

                child.anchoredPosition = childPosition;
                _pagePositions.Add(-childPosition);

                // Each page child's name is used as its zone key. It must also be a key in the
                // save's listKeyChest, or the CadreKey init lookup below fails.
                listZonesToId[child.name] = i;
                listIdToZones.Add(child.name);

                if (!R.get.mobile)
                {
                    child.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                    child.localPosition = new Vector3(child.localPosition.x, -12, child.localPosition.z);
                }


				// Applied after the non-mobile adjustment, so the Spooky frame sits at y = -40 on
				// every platform.
				if (child.name == "Spooky")
				{
					Debug.Log("SPECIAL SPOOKY");
					child.localPosition = new Vector3(child.localPosition.x, -40, child.localPosition.z);
				}




                child.GetComponent<CadreKey>().Init(R.get.saveManager.listKeyChest[child.name]);
                listCadres.Add(child);
            }
        }

		distanceBetweenCadre = width;
    }

    /// <summary>
    /// listCamera is indexed by page index elsewhere, so the children of R.get.contentCadre must be
    /// in the same order as the page children. Each camera is disabled here and is only rendered on
    /// demand through Render() or a temporary enable.
    /// </summary>
    private void GetScenes()
    {
        listScenes = new Dictionary<string, Transform>();

        listCamera = new List<Camera>();

        for (int i = 0; i < R.get.contentCadre.GetChildCount(); i++)
        {
            Camera cam = R.get.contentCadre.GetChild(i).Find("Camera").GetComponent<Camera>();
            Transform parent = R.get.contentCadre.GetChild(i).Find("FullScene").Find("Objects");

            listCamera.Add(cam);
            listScenes.Add(R.get.contentCadre.GetChild(i).name, parent);
            cam.enabled = false;
        }
    }

    /// <summary>
    /// Objects already seen in the save are shown directly in their scenes, without the reveal
    /// animation. Each camera is then rendered once so its texture reflects the restored scene.
    /// </summary>
    void SetUnlockObjectsFromSave()
    {
        foreach (KeyValuePair<int, ObjectBase> entry in R.get.pool.listObjects)
        {
            bool isActive = R.get.saveManager.listSeenObjects.Contains(entry.Value.id);

            if (isActive)
                UnlockObjectCadreFromSave(entry.Value.tags, entry.Value.name);
        }

        for(int i = 0; i < listCamera.Count; i ++)
        {
            listCamera[i].Render();
        }
    }

	void RenderAllFrames()
	{
	}

    void SetPageTitleZone()
    {
		int titleZoneId = 0;
        _container.anchoredPosition = _pagePositions[titleZoneId];
        _currentPage = titleZoneId;

        background.color = R.get.paletteManager.backgroundColor;
    }

    /// <summary>
    /// Jumps, without a tween, to the page matching the current object's tags, so that tag must be
    /// a page name. That page's camera is rendered so its frame is up to date on arrival.
    /// </summary>
    void SetPageCurrentZone()
    {
        int currentPageZone = listZonesToId[R.get.objHolder.currentObject.tags];
        _container.anchoredPosition = _pagePositions[currentPageZone];
        _currentPage = currentPageZone;

        background.color = R.get.paletteManager.backgroundColor;

        listCamera[currentPageZone].Render();
    }

    /// <summary>
    /// Tween duration grows with distance, at 0.4 s per 200 units, and is clamped to 0.3–0.5 s.
    /// Example: a 100-unit gap gives 0.2 s, which is raised to 0.3 s, while 1000 units gives 2.0 s,
    /// which is capped at 0.5 s. Unlike the other two helpers, snapping back does not start
    /// CheckObjectAppears, because the page did not change.
    /// </summary>
    void LerpBackToCurrentPage(int aPageIndex)
    {
        aPageIndex = Mathf.Clamp(aPageIndex, 0, _pageCount - 1);
        float distance = Vector3.Distance(_pagePositions[aPageIndex], _container.localPosition);
        float multiplier = distance / 200;
        float speedDoTween = 0.4f * multiplier;
        speedDoTween = Mathf.Clamp(speedDoTween, 0.3f, 0.5f);
        // The "CadreTween" id lets OnDrag kill this tween when a new drag starts.
        _container.DOLocalMove(_pagePositions[aPageIndex], speedDoTween).SetEase(Ease.OutCubic).SetId("CadreTween");

        R.get.uiManager.ShowUnlockMenuCadre(listIdToZones[aPageIndex]);
    }

    /// <summary>
    /// A fixed 0.25 s tween with a swipe sound; otherwise it works the same way as LerpToPage.
    /// </summary>
    void FastLerpToPage(int aPageIndex)
    {
        R.get.sound.swipeFrame.Play();
        aPageIndex = Mathf.Clamp(aPageIndex, 0, _pageCount - 1);
        {
            _container.DOLocalMove(_pagePositions[aPageIndex], 0.25f).SetEase(Ease.OutCubic).SetId("CadreTween");
        }

        R.get.uiManager.ShowUnlockMenuCadre(listIdToZones[aPageIndex]);

        StartCoroutine(CheckObjectAppears(listIdToZones[aPageIndex]));

        EndLerpOnPage(aPageIndex);
    }

    void LerpToPage(int aPageIndex)
    {
        aPageIndex = Mathf.Clamp(aPageIndex, 0, _pageCount - 1);
        {
            float distance = Vector3.Distance(_pagePositions[aPageIndex], _container.localPosition);
            float multiplier = distance / 200;
            float speedDoTween = 0.4f * multiplier;
            speedDoTween = Mathf.Clamp(speedDoTween, 0.3f, 0.5f);

            _container.DOLocalMove(_pagePositions[aPageIndex], speedDoTween).SetEase(Ease.OutCubic).SetId("CadreTween");
        }

        R.get.uiManager.ShowUnlockMenuCadre(listIdToZones[aPageIndex]);

        StartCoroutine(CheckObjectAppears(listIdToZones[aPageIndex]));

        EndLerpOnPage(aPageIndex);
    }

    private void EndLerpOnPage(int aPageIndex)
    {
    }

    #region
    /// <summary>
    /// Clearing _dragging lets the first OnDrag of this gesture record the start time and position.
    /// </summary>
    public void OnBeginDrag(PointerEventData aEventData)
    {
        _lerp = false;
        _dragging = false;
        hasSetDestinationDrag = false;
    }

   

    /// <summary>
    /// newX is positive when the container has moved left, which means moving toward the next page.
    /// A fast swipe needs less than 0.35 s since the first OnDrag, more than 2 units of travel and
    /// less than one page width. Otherwise the page changes only past width / 3.2, for example
    /// 312.5 units at width 1000. Anything shorter snaps back.
    /// </summary>
    public void OnEndDrag(PointerEventData aEventData)
    {
        float newX;
        {
            newX = _startPosition.x - _container.anchoredPosition.x;

        }

        bool fastSwipe = Time.unscaledTime - _timeStamp < fastSwipeThresholdTime && Mathf.Abs(newX) > fastSwipeThresholdDistance && Mathf.Abs(newX) < _fastSwipeThresholdMaxLimit;

        if (fastSwipe)
        {
            if (newX > 0)
            {
                _currentPage += 1;
                FastLerpToPage(_currentPage);
            }
            else
            {
                _currentPage -= 1;
                FastLerpToPage(_currentPage);
            }
        }
        else if (Mathf.Abs(newX) >= distanceBetweenCadre / 3.2f)
        {
            if (newX > 0)
            {
                _currentPage += 1;
                LerpToPage(_currentPage);
            }
            else
            {
                _currentPage -= 1;
                LerpToPage(_currentPage);
            }
        }
        else
        {
            LerpBackToCurrentPage(_currentPage);
        }

        // The helpers clamp only their own argument, so _currentPage is clamped here to stay in
        // 0..pageCount-1 after a swipe past either end.
        _currentPage = Mathf.Clamp(_currentPage, 0, _pageCount - 1);
        _dragging = false;
    }

    #endregion


    public void OnDrag(PointerEventData aEventData)
    {
        // Dragging is ignored until tutorial progress reaches 2.
        if (R.get.saveManager.seenTuto < 2)
            return;

        if (!_dragging)
        {
            // Stops any running page tween so it does not fight the finger.
            DOTween.Kill("CadreTween");
            _dragging = true;
            _timeStamp = Time.unscaledTime;

            _startPosition = _container.anchoredPosition;



            R.get.uiManager.HideUnlockMenuCadre();
        }
        else if (!hasSetDestinationDrag)
        {
            hasSetDestinationDrag = true;
            float newX;
            {
                newX = _startPosition.x - _container.anchoredPosition.x;
            }

            if (newX > 0 && _currentPage < listCadres.Count - 1)
            {
                hasSetDestinationDrag = true;
                listCamera[_currentPage + 1].Render();
            }
            else if (newX < 0 && _currentPage > 0)
            {
                hasSetDestinationDrag = true;
                listCamera[_currentPage - 1].Render();
            }
        }
    }




    /// <summary>
    /// The colour blending runs only once SetOn has set isOn after the show animation, and
    /// HideMenuCadre clears it.
    /// </summary>
    private void Update()
    {
		if (R.get.saveManager.seenTuto < 2)
			return;

        if (isOn)
        {
            float containerWidth = width * _pageCount;
            float max = containerWidth / 2;
            // Converts the container's x into a fractional page index. In the 4-page, width-1000
            // layout, x = 1500 gives 0 (page 0), and x = 1000 gives 0.5, an even blend of the
            // colours of pages 0 and 1.
            float pos = max - _container.localPosition.x - distanceBetweenCadre / 2;

            float scrolledPages = pos / distanceBetweenCadre;
            float blend = scrolledPages - Mathf.Floor(scrolledPages);
            int closest = (int)Mathf.Floor(scrolledPages);
            int next = closest + 1;
            // Both indices are clamped so that overscroll past either end keeps indexing a real
            // page.
            closest = Mathf.Max(closest, 0);
            next = Mathf.Min(next, _pageCount - 1);
            Color closestColor = R.get.paletteManager.listColorZones[listIdToZones[closest]];
            Color nextColor = R.get.paletteManager.listColorZones[listIdToZones[next]];
            background.color = Color.Lerp(closestColor, nextColor, blend);
            cutoutMat.SetColor("_Color", Color.Lerp(closestColor, nextColor, blend));
        }

    }


    public void HideMenuCadre()
    {

        isOn = false;

        // The palette colour is read before ForceBackgroundColor overwrites it, so the delayed
        // fade returns to the colour from before the menu.
        Color bgColor = R.get.paletteManager.backgroundColor;

        R.get.paletteManager.ForceBackgroundColor(background.color);

        DOVirtual.DelayedCall(0.5f, () => R.get.paletteManager.FadeBackgroundTo(bgColor));


        // EndHide runs only after the slide-out finishes, so the frames keep their textures while
        // still visible.
        transform.DOLocalMoveY(-1800f, 0.35f).SetEase(Ease.InQuart).SetDelay(0.2f).OnComplete(EndHide);

        for (int i = 0; i < listCadres.Count; i++)
        {
            listCadres[i].GetComponent<CadreKey>().Reset();
        }
    }

	/// <summary>
	/// Detaches every frame and camera from the render textures before releasing them.
	/// ShowMenuCadre creates them again on the next visit.
	/// </summary>
	void EndHide()
	{
		for (int i = 0; i < listCadres.Count; i++)
		{
			listRenderFrames[i].sharedMaterial.mainTexture = null;
			listCamera[i].targetTexture = null;
		}

		R.get.ReleaseRenderTexture ();
		R.get.ReleaseRenderTexture2 ();
	}

    /// <summary>
    /// The render textures must be created before the assignment loop below uses them.
    /// </summary>
    public void ShowMenuCadre()
    {
        R.get.CreateRenderTexture();
        R.get.CreateRenderTexture2();

        if (R.get.saveManager.seenTuto < 2)
        {
            // During the tutorial, the real Phone, Bowl and Pan are swapped for their sprite
            // placeholders. TutoAnimCadre then pops them in with scrolling disabled.
            listScenes["Base"].Find("Phone").gameObject.SetActive(false);
            listScenes["Base"].Find("SpritePhone").gameObject.SetActive(true);

            if (R.get.saveManager.CheckSeenObject(R.get.getID["Bowl"]))
            {
                listScenes["Base"].Find("Bowl").gameObject.SetActive(false);
                listScenes["Base"].Find("SpriteBowl").gameObject.SetActive(true);
            }

            if (R.get.saveManager.CheckSeenObject(R.get.getID["Pan"]))
            {
                listScenes["Base"].Find("Pan").gameObject.SetActive(false);
                listScenes["Base"].Find("SpritePan").gameObject.SetActive(true);
            }

            _scrollRectComponent.enabled = false;
            StartCoroutine("TutoAnimCadre");
        }



        // Even pages use renderTex and odd pages use renderTex2. A page and either neighbour
        // therefore never share a texture, so pre-rendering a neighbour in OnDrag never overwrites
        // the frame being dragged away from.
        for (int i = 0; i < listCadres.Count; i++)
        {
            if (i % 2 == 0)
            {
                listRenderFrames[i].sharedMaterial.mainTexture = R.get.renderTex; //renderTexture1
                listCamera[i].targetTexture = R.get.renderTex;
            }
            else
            {
                listRenderFrames[i].sharedMaterial.mainTexture = R.get.renderTex2; //renderTexture2
                listCamera[i].targetTexture = R.get.renderTex2;
            }
        }

        listZonesToUpdate = new List<string>();
        SetPageCurrentZone();

        for (int i = 0; i < listCadres.Count; i++)
        {
            // Each frame gets a small random bounce: up 35–40 units, then back. The second tween's
            // delay equals the first tween's duration plus the same start delay, so it starts as
            // the rise ends. Example: with ran = 1 and ran2 = 0.05, the rise runs from 0.15 to
            // 0.45 s and the fall from 0.45 to 0.70 s.
            float ran = Random.Range(0.95f, 1.05f);
            float ran2 = Random.Range(0.0f, 0.08f);

			float ySave = listCadres [i].localPosition.y;

            listCadres[i].DOLocalMoveY(ySave + 35f + Random.Range(0f, 5f), 0.3f * ran).SetEase(Ease.OutSine).SetDelay(0.1f + ran2);
            listCadres[i].DOLocalMoveY(ySave, 0.25f * ran).SetEase(Ease.InOutSine).SetDelay((0.3f * ran) + 0.1f + ran2);

            listCadres[i].GetComponent<CadreKey>().Show();

            if (R.get.saveManager.CheckZoneComplete(listCadres[i].name))
                listCadres[i].GetComponent<CadreKey>().SetComplete();
        }

        transform.DOLocalMoveY(0, 0.45f).SetEase(Ease.OutCubic).SetDelay(0.1f);

        // The colour check runs just before the 0.45 s slide-in ends, and the unlock reveal runs
        // once it has ended.
        DOVirtual.DelayedCall(0.35f, CheckGradientBackground);
        DOVirtual.DelayedCall(0.45f, DelayedCheckAppear);
    }

    /// <summary>
    /// Fades the background and cutout material to the current zone's colour if needed. Either way
    /// SetOn is reached, which starts the per-frame blending in Update.
    /// </summary>
    void CheckGradientBackground()
    {
        Color currentBackgroundColor = R.get.paletteManager.listColorZones[listIdToZones[_currentPage]];

        if (currentBackgroundColor != R.get.paletteManager.backgroundColor)
        {
            background.DOColor(currentBackgroundColor, 0.25f).OnComplete(SetOn);
            cutoutMat.DOColor(currentBackgroundColor, 0.25f).OnComplete(SetOn);
        }
        else
            SetOn();
    }

    void SetOn()
    {
        isOn = true;
    }

    /// <summary>
    /// The None, Title, Occult and OSEF tags have no queue in dicoUpdates and are skipped. Unlocks
    /// are only queued once tutorial progress reaches 2.
    /// </summary>
    public void UnlockObjectCadre(string zone, string nameObject)
    {
        if (zone == "None" || zone == "Title" || zone == "Occult" || zone == "OSEF")
            return;

        if (R.get.saveManager.seenTuto >= 2)
            dicoUpdates[zone].Add(nameObject);

       
    }

    /// <summary>
    /// Shows the real object and hides its "Sprite"-prefixed placeholder, which must both exist
    /// under the zone's Objects transform.
    /// </summary>
    void UnlockObjectCadreFromSave(string zone, string nameObject)
    {
        if (zone == "None" || zone == "Title" || zone == "Occult" || zone == "OSEF")
            return;

        listScenes[zone].Find(nameObject).gameObject.SetActive(true);
        listScenes[zone].Find("Sprite" + nameObject).gameObject.SetActive(false);
    }

    public void ResetAllCadres()
    {
        foreach (KeyValuePair<string, Transform> scene in listScenes)
        {
            
        }
    }



    //Tuto
    IEnumerator TutoAnimCadre()
    {
        // The Base camera is enabled for the whole animation so the scale tweens render every
        // frame.
        yield return new WaitForSeconds(1.5f);
        
        listCamera[0].enabled = true;

        bool okBowl = false;
        bool okPan= false;

        {
            Transform phone = listScenes["Base"].Find("Phone");
            Transform bowl = listScenes["Base"].Find("Bowl");
            Transform pan = listScenes["Base"].Find("Pan");
            phone.gameObject.SetActive(true);
            Vector3 scalePhone = phone.localScale;
            phone.localScale = Vector3.zero;
            phone.DOScale(scalePhone, 0.4f).SetEase(Ease.OutQuad);
            R.get.sound.openLocket.Play();

            if (R.get.saveManager.CheckSeenObject(R.get.getID["Bowl"]))
            {
                bowl.gameObject.SetActive(true);
                Vector3 scaleBowl = bowl.localScale;
                bowl.localScale = Vector3.zero;
                bowl.DOScale(scaleBowl, 0.4f).SetEase(Ease.OutQuad).SetDelay(0.35f);
                okBowl = true;
                // Each optional pop waits 0.15 s, which staggers the sounds. The placeholder
                // sprites are hidden only after the scale tweens have had time to grow the real
                // objects over them.
                yield return new WaitForSeconds(0.15f);
                R.get.sound.closeLocket.Play();
            }

            if (R.get.saveManager.CheckSeenObject(R.get.getID["Pan"]))
            {
                pan.gameObject.SetActive(true);
                Vector3 scalePan = pan.localScale;
                pan.localScale = Vector3.zero;
                pan.DOScale(scalePan, 0.4f).SetEase(Ease.OutQuad).SetDelay(0.35f);
                okPan = true;
                yield return new WaitForSeconds(0.15f);
                R.get.sound.zoomLocket.Play();
            }
        }

        yield return new WaitForSeconds(0.15f);

        listScenes["Base"].Find("SpritePhone").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.55f);

        if(okBowl) listScenes["Base"].Find("SpriteBowl").gameObject.SetActive(false);
        if(okPan) listScenes["Base"].Find("SpritePan").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.4f);

        // Progress is recorded as 2 before the camera stops and scrolling is enabled again.
        R.get.saveManager.TutoProgress(2);

		listCamera[0].enabled = false;

        listCadres[0].GetComponent<CadreKey>().StartCoroutine("TapIconCadre");
        _scrollRectComponent.enabled = true;
    }

    public void StopAllTutoCadres()
    {
        for (int i = 0; i < listCadres.Count; i++)
        {
            listCadres[0].GetComponent<CadreKey>().StopAnimTuto();
        }

        R.get.saveManager.TutoProgress(3);

        R.get.tutoHelpers.reset();
        R.get.uiManager.ShowCadreMenu();
    }


    void DelayedCheckAppear()
    {
        StartCoroutine(CheckObjectAppears(listIdToZones[_currentPage]));
    }

    /// <summary>
    /// The 0.1 s wait lets the page tween start before revealing. The zone's queue is swapped for
    /// an empty list first, so a repeated call for the same zone does not replay the same objects.
    /// </summary>
    IEnumerator CheckObjectAppears(string zone)
    {
        yield return new WaitForSeconds(0.1f);

        List<string> listUpdates = dicoUpdates[zone];
        dicoUpdates[zone] = new List<string>();

        // The camera stays enabled only while objects are animating, so its frame updates live
        // during the reveal.
        if (listUpdates.Count > 0)
            listCamera[listZonesToId[zone]].enabled = true;

        for (int i = 0; i < listUpdates.Count; i++)
        {
            Transform obj = listScenes[zone].Find(listUpdates[i]);
            obj.gameObject.SetActive(true);

            Vector3 scale = obj.localScale;
            obj.localScale = Vector3.zero;
            obj.DOScale(scale, 0.38f).SetEase(Ease.OutQuad);

            switch (listSoundsUnlockObject[i])
            {
                case 0: R.get.sound.closeLocket.Play(); break;
                case 1: R.get.sound.quitZoomLocket.Play(); break;
                case 2: R.get.sound.zoomLocket.Play(); break;
                case 3: R.get.sound.openLocket.Play(); break;
            }

            yield return new WaitForSeconds(0.25f);

            // The placeholder sprite is hidden 0.25 s after the scale-up starts, once the real
            // object has mostly grown in.
            listScenes[zone].Find("Sprite" + listUpdates[i]).gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0.1f);
        if (listUpdates.Count > 0)
            listCamera[listZonesToId[zone]].enabled = false;
    }


   
}
