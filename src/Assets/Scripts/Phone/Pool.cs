/*
 * Builds every object listed by DataReader once. Init fills R.get's name/id maps, then
 * instantiates each prefab from Resources under this transform with its component disabled.
 * InitFromSave later forwards to every object built.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
	public Dictionary<int,ObjectBase> listObjects;
	public Dictionary<int,ObjectData> listData;

	public void Init() {
		DataReader.Init();
		listObjects = new Dictionary<int,ObjectBase>();
		listData = new Dictionary<int,ObjectData>();
		R.get.getID = new Dictionary<string,int>();
		R.get.getName = new Dictionary<int,string>();
		// All names are mapped before any prefab is built, so links in the second loop can point
		// at entries later in the list; a duplicate name or id makes Add throw.
		for (int i = 0; i < DataReader.dataList.Count; ++i) {
			R.get.getID.Add(DataReader.dataList[i].name,DataReader.dataList[i].id);
			R.get.getName.Add(DataReader.dataList[i].id,DataReader.dataList[i].name);
		}
		for (int i = 0; i < DataReader.dataList.Count; ++i) {
			GameObject go = (GameObject)Instantiate(Resources.Load(DataReader.dataList[i].name));
			ObjectBase obj = go.GetComponent<ObjectBase>();
			obj.transform.parent = transform;
			// Objects are stacked 8 units apart going down; for example, entry 2 sits at y -16.
			obj.transform.localPosition = new Vector3(0,-8*i,0);
			obj.transform.rotation = Quaternion.identity;
			obj.Init(DataReader.dataList[i]);
			obj.enabled = false;
			listObjects.Add(obj.id, obj);
			for (int j = 0; j < DataReader.dataList[i].listLinks.Count; j++) {
				// A link dest that matches no data name throws KeyNotFoundException.
				DataReader.dataList[i].listLinks[j].id = R.get.getID[DataReader.dataList[i].listLinks[j].dest];
			}
			listData[obj.id] = DataReader.dataList[i];
		}
	}

	/// <summary>
	/// Relies on Init having filled listObjects; before that the dictionary is null.
	/// </summary>
	public void InitFromSave() {
		foreach(KeyValuePair<int, ObjectBase> pair in listObjects) {
			pair.Value.InitFromSave();
		}
	}
}
