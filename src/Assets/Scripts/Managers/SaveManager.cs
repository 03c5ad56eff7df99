/*
 * Keeps progress in memory and in a text file under the persistent data path: tutorial and rating
 * flags, seen object ids, a chest key per zone and a state per secret. Init restores the defaults
 * before reading, so anything missing from the file keeps its default of zero. Each change that
 * matters calls Save, which first recounts listZones as seen/total objects per zone from the pool.
 * Other code reads these counts and dictionaries to drive unlock menus, dots, achievements and the
 * ending.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

//progress kept in a plain text file: one "kind [name] value" a line
public class SaveManager : MonoBehaviour {

	[HideInInspector] public int seenTuto;
	[HideInInspector] public int hasRated;
	[HideInInspector] public int hasQuitSocial;
	[HideInInspector] public bool hasShownRate;
	[HideInInspector] public List<int> listSeenObjects;
	[HideInInspector] public Dictionary<string, int> listKeyChest;
	[HideInInspector] public Dictionary<string, int> listSecrets;
	[HideInInspector] public Dictionary<string, Vector2> listZones;

	private static readonly string[] listZoneNames = { "Base", "Chill", "Kalei", "Secret", "Astrolabe", "Travel", "Spooky" };
	private static readonly string[] listSecretNames = { "TV", "Moths", "Petals", "Box", "Rocket", "Spider", "Trumpet", "PhotoCamera", "Ball" };

	string SavePath() {
		return Path.Combine(Application.persistentDataPath, "save.txt");
	}

	public void Init() {
		ResetProgress();
		if (File.Exists(SavePath())) {
			foreach (string line in File.ReadAllLines(SavePath())) {
				string[] words = line.Split(' ');
				// The value is always the last word, so two-word lines ("tuto 1") and three-word
				// lines ("key Base 1") parse the same way; a last word that is not an integer
				// makes int.Parse throw.
				int value = int.Parse(words[words.Length - 1]);
				// A line whose first word matches no case is skipped.
				switch (words[0]) {
					case "tuto": seenTuto = value; break;
					case "rated": hasRated = value; break;
					case "social": hasQuitSocial = value; break;
					case "seen": listSeenObjects.Add(value); break;
					// A name from the file overwrites its default entry, or adds a new entry if it
					// is not among the default names.
					case "key": listKeyChest[words[1]] = value; break;
					case "secret": listSecrets[words[1]] = value; break;
				}
			}
		}
		// CountZones reads R.get.pool.listObjects, so the pool must be filled before Init runs.
		CountZones();
	}

	void ResetProgress() {
		seenTuto = 0;
		listSeenObjects = new List<int>();
		listKeyChest = new Dictionary<string, int>();
		foreach (string zone in listZoneNames) {
			listKeyChest[zone] = 0;
		}
		listSecrets = new Dictionary<string, int>();
		foreach (string secret in listSecretNames) {
			listSecrets[secret] = 0;
		}
	}

	//x = objects seen, y = objects of the zone
	void CountZones() {
		listZones = new Dictionary<string, Vector2>();
		foreach (string zone in listZoneNames) {
			listZones[zone] = Vector2.zero;
		}
		foreach (KeyValuePair<int, ObjectBase> obj in R.get.pool.listObjects) {
			Vector2 count;
			// TryGetValue leaves count at zero for a tag that is not yet a key, so zones outside
			// listZoneNames are added as they are met. For example, a zone with 5 objects of which
			// 3 are seen ends as (3, 5).
			listZones.TryGetValue(obj.Value.tags, out count);
			listZones[obj.Value.tags] = new Vector2(count.x + (CheckSeenObject(obj.Key) ? 1 : 0), count.y + 1);
		}
	}

	public void Save() {
		CountZones();
		List<string> lines = new List<string>();
		lines.Add("tuto " + seenTuto);
		lines.Add("rated " + hasRated);
		lines.Add("social " + hasQuitSocial);
		foreach (int id in listSeenObjects) {
			lines.Add("seen " + id);
		}
		foreach (KeyValuePair<string, int> key in listKeyChest) {
			lines.Add("key " + key.Key + " " + key.Value);
		}
		foreach (KeyValuePair<string, int> secret in listSecrets) {
			lines.Add("secret " + secret.Key + " " + secret.Value);
		}
		File.WriteAllLines(SavePath(), lines);
	}

	public bool CheckSeenObject(int id) {
		return listSeenObjects.Contains(id);
	}

	public bool CheckZoneComplete(string zone) {
		// Because the test is x >= y, a zone with no objects, (0, 0), counts as complete.
		return listZones[zone].x >= listZones[zone].y;
	}

	public bool CheckIfAnyKeyAvailable() {
		foreach (KeyValuePair<string, int> key in listKeyChest) {
			// A key is available when it has not been taken yet (0) and every object of its zone
			// has been seen.
			if (key.Value == 0 && CheckZoneComplete(key.Key)) {
				return true;
			}
		}
		return false;
	}

	//a key to use at home
	public void GetKey(string zone) {
		// Save runs before the UI dot update, so the recount it does is already current when the
		// rest of the game reads it.
		listKeyChest[zone] = 1;
		Save();
		R.get.uiManager.SetDotHome();
		R.get.TryRate();
	}

	public void TutoProgress(int step) {
		// Mathf.Max keeps the tutorial from going backwards: with seenTuto at 2, TutoProgress(1)
		// leaves it at 2. ResetTuto is the way to lower it.
		seenTuto = Mathf.Max(seenTuto, step);
		Save();
	}

	public bool CheckIfAnySecrets() {
		// The value 99 marks a found secret.
		return listSecrets.ContainsValue(99);
	}

	public void UpdateSecret(string secret, int state) {
		// isNew and isFirst must be computed before the assignment: afterwards CheckIfAnySecrets
		// would already see this secret, and isFirst could never be true.
		bool isNew = state == 99 && listSecrets[secret] != 99;
		bool isFirst = isNew && !CheckIfAnySecrets();
		listSecrets[secret] = state;
		Save();
		if (isNew) {
			R.get.uiManager.ShowUnlockLocket(secret);
			R.get.uiManager.SetDotSecret();
			//the first secret ever: show where the secrets are
			if (isFirst) {
				R.get.uiManager.StartPulseSecret();
			}
			// The achievement id is "Secret" plus the secret's name, e.g. "SecretTV".
			R.get.UpdateAchievement("Secret" + secret);
		}
	}

	public void BrowseSecretsUpdateAchievement() {
		foreach (KeyValuePair<string, int> secret in listSecrets) {
			if (secret.Value == 99) {
				R.get.UpdateAchievement("Secret" + secret.Key);
			}
		}
	}

	/// <summary>
	/// Restores the defaults in memory, writes them over the save file, then resets the frame
	/// display.
	/// </summary>
	public void ResetSavedData() {
		ResetProgress();
		Save();
		R.get.uiManager.cadreManager.ResetAllCadres();
	}

	public void ResetTuto() {
		seenTuto = 0;
		Save();
	}
}
