using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {

	[HideInInspector] public string currentAventureName;
	[HideInInspector] public int onAventure;
	[HideInInspector] public bool hasJewelCrown;
	[HideInInspector] public bool hasJewelMicroscope;
	[HideInInspector] public List<IngredientSpooky> listIng;

	//the road map's zones, one child each under "Aventure"
	private Transform aventure;
	private static readonly string[] listAventureZones = { "meadow", "mountain", "forest", "spooky" };

	//needle steps of 45° clockwise from up, as grid steps on the road map (none until the compass turns)
	private Vector2 compassPosition;
	private static readonly Vector2[] listCompassSteps = {
		new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(1, -1),
		new Vector2(0, -1), new Vector2(-1, -1), new Vector2(-1, 0), new Vector2(-1, 1)
	};

	/// <summary>
	/// GameObject.Find only finds active objects, so "Aventure" must be active here. It is hidden
	/// right after the meadow zone is selected.
	/// </summary>
	public void Init() {
		listIng = new List<IngredientSpooky>();
		aventure = GameObject.Find("Aventure").transform;
		ActivateAventureZone("meadow");
		ShowMainMenuBg();
	}

	//going home: the ingredients and the kaleidoscope go
	public void ResetEvents() {
		foreach (IngredientSpooky ing in listIng) {
			Destroy(ing.gameObject);
		}
		listIng.Clear();
		R.get.ReleaseRenderTexture2048();
	}

	public void ShowMainMenuBg() {
		aventure.gameObject.SetActive(false);
	}

	//the alarm clock rings: day comes, the night's events are gone
	public void SetDayAndReset() {
		ResetEvents();
	}

	/// <summary>
	/// direction must be 0–7. Example: 3 gives (1,-1), down-right.
	/// </summary>
	public void ChangeCompassPosition(int direction) {
		compassPosition = listCompassSteps[direction];
	}

	public Vector2 GetCompassPosition() {
		return compassPosition;
	}

	//runs on the road map: the zone changes while the cursor travels
	public IEnumerator AventureTransitionMap(string zoneName) {
		// Must be started with StartCoroutine; the zone switches only after 2 s.
		yield return new WaitForSeconds(2f);
		ActivateAventureZone(zoneName);
	}

	public void ActivateAventureZone(string zoneName) {
		currentAventureName = zoneName;
		foreach (string zone in listAventureZones) {
			// Exactly one zone ends active; a name outside the list hides them all.
			aventure.Find(zone).gameObject.SetActive(zone == zoneName);
		}
	}

	public void ShowAventure() {
		aventure.gameObject.SetActive(true);
	}

	public void StartKalei(int kalei) {
		// Created once and reused until ResetEvents releases it.
		if (R.get.renderTex2048 == null) {
			R.get.CreateRenderTexture2048();
		}
	}
}
