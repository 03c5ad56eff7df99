using UnityEngine;
using System.Collections.Generic;

//an object: id, name (= prefab, sound bank), zone and links
[System.Serializable]
public class ObjectData {
	public int id;
	public string name;
	public string tags;
	public List<LinkData> listLinks;
}

//a link switches to dest (id) when angle faces the player; dest arrives at angleDestination
[System.Serializable]
public class LinkData {
	public string dest;
	/// <summary>
	/// DataReader fills dest only; id is left at 0 there
	/// </summary>
	public int id;
	public Vector3 angle;
	public Vector3 angleDestination;
}
