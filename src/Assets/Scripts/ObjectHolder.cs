/*
 * Each frame turns the mouse drag into a rotation of the "Current" child. When an enabled link of
 * the current object comes within 10 degrees of identity rotation, the link's destination object
 * replaces the current one. Replacing parks the old object in the pool at its saved local position
 * and reparents the new one under "Current". Freeze flags set by other code block rotation,
 * switching, focus and menu access. A first visit is recorded and saved, and it drives the unlock
 * menus and dots.
 */
using UnityEngine;

//the finger turns the current object; an active link facing the player turns it into the link's object
public class ObjectHolder : MonoBehaviour {
	public float sensitivity = 1.6f;
	[HideInInspector]
	public ObjectBase currentObject;
	[HideInInspector]
	public Transform emptyTransform;
	[HideInInspector]
	public bool verticalRotationLocked;
	[HideInInspector]
	public bool freezeFocus;
	[HideInInspector]
	public bool freezeGoMenu;
	[HideInInspector]
	public Vector2 deltaTouch;

	private bool freezeRotation;
	private bool freezeSwitch;
	private bool hasSwitched;
	private Vector3 lastPosition;
	private Vector3 poolPosition;

	public void Init() {
		emptyTransform = transform.Find("Current");
	}

	void Update() {
		deltaTouch = Vector2.zero;
		if (Input.GetMouseButtonDown(0)) {
			// A new press re-arms turning after a switch.
			hasSwitched = false;
		}
		else if (Input.GetMouseButton(0)) {
			deltaTouch = Input.mousePosition - lastPosition;
			//a switch ends the drag
			if (!freezeRotation && !hasSwitched && !currentObject.onMap) {
				Turn();
			}
		}
		// lastPosition is updated every frame, pressed or not, so the first held frame measures
		// the drag from where the press began.
		lastPosition = Input.mousePosition;
	}

	void Turn() {
		// At the default sensitivity of 1.6 this is 0.24 degrees per pixel, so a 100-pixel
		// horizontal drag turns 24 degrees.
		float degreesPerPixel = sensitivity * 0.15f;
		// Multiplying on the left applies the turn in world axes, so a horizontal drag spins about
		// the world vertical whatever the object's current tilt.
		emptyTransform.rotation = Quaternion.Euler(new Vector3(verticalRotationLocked ? 0f : deltaTouch.y * degreesPerPixel, -deltaTouch.x * degreesPerPixel, 0f)) * emptyTransform.rotation;
		if (freezeSwitch) {
			return;
		}
		foreach (LinkSwitch link in currentObject.listLinks) {
			// Only the first link in list order that qualifies switches, and hasSwitched stops
			// further turning until the finger is lifted.
			if (link.okSwitch && Quaternion.Angle(link.transform.rotation, Quaternion.identity) < 10f) {
				hasSwitched = true;
				ChangeObject(link.objectDestination, link.angleDestination);
				return;
			}
		}
	}

	public void ChangeObject(int id, Vector3 angle) {
		currentObject.OnRemove();
		// The outgoing id is read before SetCurrent replaces currentObject.
		R.get.map.lastVisitedObject1 = currentObject.id;
		SetCurrent(id, angle);
		currentObject.OnStart();
		currentObject.currentLoop.Play();

		//first visit
		SaveManager save = R.get.saveManager;
		if (!save.CheckSeenObject(id)) {
			save.listSeenObjects.Add(id);
			string zone = currentObject.tags;
			// The unlock menu shows only for zones that have a chest key, while the frame unlock
			// runs for any zone.
			bool isFrameZone = save.listKeyChest.ContainsKey(zone);
			// Save recounts listZones, so the key check below already counts the object just seen.
			save.Save();
			R.get.uiManager.cadreManager.UnlockObjectCadre(zone, currentObject.name);
			if (isFrameZone) {
				R.get.uiManager.ShowUnlockMenu();
			}
			if (save.CheckIfAnyKeyAvailable()) {
				R.get.uiManager.SetDotCadre();
			}
		}
	}

	public void ChangeObjectFromLoading(int id, Vector3 angle) {
		// Used while loading: there is no OnRemove, no sound and no first-visit handling;
		// ChangeObjectEndLoading adds only OnStart.
		SetCurrent(id, angle);
	}

	public void ChangeObjectEndLoading(int id, Vector3 angle) {
		SetCurrent(id, angle);
		currentObject.OnStart();
	}

	//the previous object back to its place in the pool, the new one in the holder
	void SetCurrent(int id, Vector3 angle) {
		// On the first call there is no current object to park.
		if (currentObject != null) {
			currentObject.enabled = false;
			currentObject.transform.parent = R.get.pool.transform;
			currentObject.transform.localPosition = poolPosition;
		}
		currentObject = R.get.pool.listObjects[id];
		currentObject.enabled = true;
		// The pool position is saved so the next SetCurrent can put this object back where it was.
		poolPosition = currentObject.transform.localPosition;
		currentObject.transform.parent = emptyTransform;
		currentObject.transform.localPosition = Vector3.zero;
		currentObject.transform.localScale = Vector3.one;
		currentObject.transform.rotation = Quaternion.Euler(angle);
	}

	public void FreezeRotation() {
		freezeRotation = true;
	}

	public void AllowRotation() {
		freezeRotation = false;
	}

	public void FreezeSwitch() {
		freezeSwitch = true;
	}

	public void AllowSwitch() {
		freezeSwitch = false;
	}

	public void FreezeFocus() {
		freezeFocus = true;
	}

	public void AllowFocus() {
		freezeFocus = false;
	}

	public void FreezeGoMenu() {
		freezeGoMenu = true;
	}

	public void AllowGoMenu() {
		freezeGoMenu = false;
	}
}
