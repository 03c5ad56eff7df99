/*
 * A switch marker that is rotated to a given angle, colored by its id, and linked to a destination
 * object index and angle. Init must run first because it caches the mesh, icon and line used by
 * every other method. Show, ShowHide and ShowAsHint find the destination by its name under
 * R.get.map.objectsMapHolder and copy the mesh of its "Object" child and its rotation onto the
 * icon. Deactivate turns the switch black and clears okSwitch, and Activate restores the id color.
 */
using UnityEngine;

public class LinkSwitch : MonoBehaviour
{
	[HideInInspector]
	public int objectDestination;
	[HideInInspector]
	public Vector3 angleDestination;
	[HideInInspector]
	public bool okSwitch;
	[HideInInspector]
	public int id;

	MeshRenderer iconMesh;
	Transform icon;

	LineRenderer line;

	MeshRenderer mesh;

	public LinkSwitch Init(Vector3 _angleSwitch, int _objectDestination, Vector3 _angleDestination, int _id)
	{
		transform.rotation = Quaternion.Euler(_angleSwitch);
		objectDestination = _objectDestination;
		angleDestination = _angleDestination;
		id = _id;

		mesh = transform.GetChild(0).GetComponent<MeshRenderer>();
		mesh.enabled = true;
		SetColor();

		okSwitch = true;

		icon = transform.Find("HolderIcon");
		iconMesh = icon.GetComponent<MeshRenderer>();

		line = transform.GetComponent<LineRenderer>();
		// The line stays hidden until ShowAsHint enables it.
		line.enabled = false;

		return this;
	}

	public void Show()
	{
		mesh.enabled = true;
		// objectDestination is used as an index into R.get.getName to get the name to look up.
		icon.GetComponent<MeshFilter>().mesh = R.get.map.objectsMapHolder.Find(R.get.getName[objectDestination]).Find("Object").GetComponent<MeshFilter>().mesh;
		icon.rotation = R.get.map.objectsMapHolder.Find(R.get.getName[objectDestination]).rotation;
		iconMesh.enabled = true;
	}
	public void Hide()
	{
		mesh.enabled = false;
		iconMesh.enabled = false;
	}
	public void ShowHide()
	{
		// The switch mesh and the icon are toggled separately, each flipping its own current
		// state.
		mesh.enabled = !mesh.enabled;
		icon.GetComponent<MeshFilter>().mesh = R.get.map.objectsMapHolder.Find(R.get.getName[objectDestination]).Find("Object").GetComponent<MeshFilter>().mesh;
		icon.rotation = R.get.map.objectsMapHolder.Find(R.get.getName[objectDestination]).rotation;
		iconMesh.enabled = !iconMesh.enabled;
	}

	void SetColor()
	{
		// Ids 0 to 2 each get their own color; any other id falls back to red.
		switch (id)
		{
			case 0:
				mesh.material.SetColor("_Color", U.HexToColor("ff0054"));
				break;
			case 1:
				mesh.material.SetColor("_Color", U.HexToColor("6000ff"));
				break;
			case 2:
				mesh.material.SetColor("_Color", U.HexToColor("00f5a7"));
				break;
			default:
				mesh.material.SetColor("_Color", Color.red);
				break;
		}
	}

	public void Deactivate()
	{
		okSwitch = false;
		mesh.material.SetColor("_Color", U.HexToColor("000000"));
	}

	public void Activate()
	{
		okSwitch = true;
		SetColor();
	}

	public void ShowAsHint()
	{
		icon.GetComponent<MeshFilter>().mesh = R.get.map.objectsMapHolder.Find(R.get.getName[objectDestination]).Find("Object").GetComponent<MeshFilter>().mesh;
		icon.rotation = R.get.map.objectsMapHolder.Find(R.get.getName[objectDestination]).rotation;
		// This toggles the icon, so a second call hides it again while the line stays enabled.
		iconMesh.enabled = !iconMesh.enabled;

		line.enabled = true;

		// The line runs from 2 units out along the icon's direction to 1 unit short of the icon;
		// with the icon at (0,5,0), it goes from (0,2,0) to (0,4,0).
		Vector3 dirFromOrigin = icon.localPosition.normalized;
		line.SetPosition(0, Vector3.zero + (dirFromOrigin * 2));
		line.SetPosition(1, icon.localPosition - (dirFromOrigin * 1));
		line.material.color = U.WithAlpha(R.get.paletteManager.mainColor, 0.75f);
	}
}
