/*
 * Lays out every pooled object as a node on a map screen and draws lines for the links of seen
 * objects. Init ranks objects by breadth-first link distance from the Chest and spreads each rank
 * over a row. Show merges links into one LinkMap per pair of objects, shows seen nodes, locks
 * unseen nodes that a seen object links to, and instantiates a line for each link. Leave destroys
 * those lines and restores the object holder, either tweened or at once.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class Map : MonoBehaviour
{
	[HideInInspector]
	public bool isOn;
	[HideInInspector]
	public int lastVisitedObject1;
	public Transform objectsMapHolder;
	public LineMap prefabLineMap;
	[HideInInspector]
	public Dictionary<int, ObjectMap> listObjectMaps;
	[HideInInspector]
	public List<LineMap> listLines;

	Transform linesHolder;

	public void Init()
	{
		objectsMapHolder = transform.Find("ObjectsMapHolder");
		linesHolder = transform.Find("Lines");
		listObjectMaps = new Dictionary<int, ObjectMap>();
		listLines = new List<LineMap>();

		//level = links from the Chest, one row per level
		List<int> listOrder = new List<int>() { R.get.getID["Chest"] };
		Dictionary<int, int> listLevels = new Dictionary<int, int>() { { listOrder[0], 0 } };
		// Breadth-first walk: listOrder is also the queue and grows while it is read, and the
		// first time an id is reached fixes its level. For example, the Chest is 0, its links are
		// 1, and their links not yet met are 2.
		for (int i = 0; i < listOrder.Count; i++)
		{
			ObjectData data = R.get.pool.listData[listOrder[i]];
			for (int j = 0; j < data.listLinks.Count; j++)
			{
				if (!listLevels.ContainsKey(data.listLinks[j].id))
				{
					listLevels[data.listLinks[j].id] = listLevels[listOrder[i]] + 1;
					listOrder.Add(data.listLinks[j].id);
				}
			}
		}
		// Objects that cannot be reached from the Chest are appended at level 0 and share the
		// Chest's row.
		foreach (int id in R.get.pool.listData.Keys)
		{
			if (!listLevels.ContainsKey(id))
			{
				listLevels[id] = 0;
				listOrder.Add(id);
			}
		}

		foreach (int id in listOrder)
		{
			List<int> row = listOrder.FindAll(o => listLevels[o] == listLevels[id]);
			ObjectMap obj = objectsMapHolder.Find(R.get.getName[id]).GetComponent<ObjectMap>();
			// Nodes are centred in their row, 1.2 apart, and each level sits 1.1 lower, starting
			// from y = 6. For example, a row of 3 puts indexes 0, 1 and 2 at x = -1.2, 0 and 1.2.
			obj.transform.localPosition = new Vector3((row.IndexOf(id) - (row.Count - 1) / 2f) * 1.2f, 6f - listLevels[id] * 1.1f, 0);
			obj.level = listLevels[id];
			obj.Init(id);
			listObjectMaps[id] = obj;
		}
	}

	public void Show()
	{
		isOn = true;

		//0 plain, 1 dotted (destination locked), 2 point (from the current object)
		List<LinkMap> listLinkMap = new List<LinkMap>();
		int current = R.get.objHolder.currentObject.id;
		foreach (ObjectMap obj in listObjectMaps.Values)
		{
			if (!R.get.saveManager.CheckSeenObject(obj.id))
				continue;
			ObjectData data = R.get.pool.listData[obj.id];
			for (int j = 0; j < data.listLinks.Count; j++)
			{
				int dest = data.listLinks[j].id;
				// A link and its reverse share one entry, and the direction met first is kept.
				// Meeting the reverse later marks the entry double, and if that reverse starts at
				// the current object the entry is drawn as a point line.
				LinkMap link = listLinkMap.Find(l => (l.idFrom == dest && l.idTo == obj.id) || (l.idFrom == obj.id && l.idTo == dest));
				if (link == null)
					listLinkMap.Add(new LinkMap(obj.id, dest, !R.get.saveManager.CheckSeenObject(dest) ? 1 : obj.id == current ? 2 : 0, obj.level));
				else if (link.idFrom == dest)
				{
					link.isDouble = true;
					if (obj.id == current)
						link.type = 2;
				}
			}
		}

		foreach (ObjectMap obj in listObjectMaps.Values)
		{
			// An unseen object appears, locked, only when some seen object links to it; other
			// nodes get no call here.
			if (R.get.saveManager.CheckSeenObject(obj.id))
				obj.Show();
			else if (listLinkMap.Exists(l => l.idTo == obj.id))
				obj.Lock();
		}

		foreach (LinkMap link in listLinkMap)
		{
			Vector3 pos1 = listObjectMaps[link.idFrom].transform.position;
			Vector3 pos2 = listObjectMaps[link.idTo].transform.position;
			LineMap line = Instantiate(prefabLineMap, linesHolder);
			line.Init();
			line.SetPosition(pos1, pos2, link.level);
			// The arrow sits 60% of the way toward the destination. A double link gets a second
			// arrow at 40%.
			line.SetArrow(Vector3.Lerp(pos1, pos2, 0.6f));
			if (link.isDouble)
				line.SetArrow2(Vector3.Lerp(pos1, pos2, 0.4f));
			switch (link.type)
			{
				case 1: line.SetDotted(); break;
				case 2: line.SetPoint(); break;
				default: line.SetNormal(); break;
			}
			listLines.Add(line);
		}

		R.get.objHolder.currentObject.GoMap();
		R.get.objHolder.transform.DOScale(0, 0.25f).SetEase(Ease.InQuad).SetId("MapObject");
	}

	public void Hide()
	{
		Leave(false);
	}

	public void HideInstant()
	{
		Leave(true);
	}

	void Leave(bool instant)
	{
		isOn = false;
		DOTween.Kill("ShowMap");
		DOTween.Kill("MapObject");
		foreach (ObjectMap obj in listObjectMaps.Values)
		{
			// An instant leave just zeroes the scale, with no hide animation.
			if (instant)
				obj.transform.localScale = Vector3.zero;
			else
				obj.Hide();
		}
		foreach (LineMap line in listLines)
		{
			line.HideAnim();
			// Every line is destroyed and rebuilt on each Show, so listLines holds only the lines
			// of the current opening.
			Destroy(line.gameObject);
		}
		listLines.Clear();

		R.get.objHolder.currentObject.LeaveMap();
		if (instant)
			R.get.objHolder.transform.localScale = Vector3.one;
		else
			R.get.objHolder.transform.DOScale(1, 0.25f).SetEase(Ease.OutQuad).SetId("MapObject");
	}

	public void GoCadre()
	{
		// Scales the whole map, nodes and lines included.
		transform.DOScale(0, 0.3f).SetEase(Ease.InQuad).SetId("MapCadre");
	}

	public void LeaveCadre()
	{
		transform.DOScale(1, 0.3f).SetEase(Ease.OutQuad).SetId("MapCadre");
	}
}
