/*
 * Animates a two-point LineRenderer so it grows from its first point to its second, with optional
 * arrowheads at either end and a dotted texture mode. Init must run first, then SetPosition, which
 * starts AnimLine; SetArrow, SetArrow2 and SetDotted read listPositions, so they only work after
 * SetPosition. A temporary GameObject is tweened between the points, and Update copies its
 * position into the line's second vertex while onAnim is set. Every tween carries the id
 * "LineMapTween" plus the object name, so OnDestroy can kill them all at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LineMap : MonoBehaviour
{
	[HideInInspector]
	public LineRenderer line;
	[HideInInspector]
	public List<Vector3> listPositions;
	[HideInInspector]
	public bool isDouble;

	Transform movingPoint;
	bool onAnim;
	bool isDotted;

	Transform arrow;
	Transform arrow2;

	public void Init()
	{
		line = transform.GetComponent<LineRenderer>();
		listPositions = new List<Vector3>();
		line.useWorldSpace = false;
		arrow = transform.Find("Arrow");
		arrow2 = transform.Find("Arrow2");
	}

	public void Update()
	{
		if (onAnim)
		{
			line.SetPosition(1, movingPoint.position);
			if (isDotted)
			{
				// The texture repeats twice per whole unit of current length, so the dashes stay
				// the same size as the line grows; a distance of 3.7 truncates to 3 and gives a
				// scale of 6.
				int count = (int)Vector3.Distance(listPositions[0], movingPoint.position);
				line.material.mainTextureScale = new Vector2(count * 2, 1);
			}
		}
	}

	public void SetPosition(Vector3 pos1, Vector3 pos2, int delay)
	{
		// Other methods read only entries 0 and 1.
		listPositions.Add(pos1); listPositions.Add(pos2);
		// Both vertices start at pos1, so the line has zero length until the tween and Update
		// stretch it.
		line.SetPosition(0, pos1);
		line.SetPosition(1, pos1);

		AnimLine(delay);
	}

	public void SetArrow(Vector3 posArrow)
	{
		arrow.position = posArrow;
		// The x comparison is checked first, so any segment that is not vertical uses a horizontal
		// rotation; the y branches apply only when both x values are equal.
		if (listPositions[1].x > listPositions[0].x)
		{
			arrow.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 90, 180));
		}
		else if (listPositions[1].x < listPositions[0].x)
		{
			arrow.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
		}
		else if (listPositions[1].y > listPositions[0].y)
		{
			arrow.GetChild(0).localRotation = Quaternion.Euler(new Vector3(-90, -90, 0));
		}
		else
		{
			arrow.GetChild(0).localRotation = Quaternion.Euler(new Vector3(90, -90, 0));
		}
		arrow.LookAt(listPositions[0]);
		// Both arrows start at zero scale and stay hidden until ShowArrow grows them.
		arrow.localScale = Vector3.zero;
		// Arrow2 is hidden here too, so it stays invisible unless SetArrow2 later sets isDouble.
		arrow2.localScale = Vector3.zero;
		arrow.GetChild(0).GetComponent<MeshRenderer>().material.color = R.get.paletteManager.mainColor;
	}

	public void SetArrow2(Vector3 posArrow)
	{
		arrow2.position = posArrow;
		// Same orientation rules as SetArrow with the two points swapped, because this arrow sits
		// at the other end and faces the second point.
		if (listPositions[0].x > listPositions[1].x)
		{
			arrow2.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 90, 180));
		}
		else if (listPositions[0].x < listPositions[1].x)
		{
			arrow2.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
		}
		else if (listPositions[0].y > listPositions[1].y)
		{
			arrow2.GetChild(0).localRotation = Quaternion.Euler(new Vector3(-90, -90, 0));
		}
		else
		{
			arrow2.GetChild(0).localRotation = Quaternion.Euler(new Vector3(90, -90, 0));
		}
		arrow2.LookAt(listPositions[1]);
		arrow2.localScale = Vector3.zero;
		arrow2.GetChild(0).GetComponent<MeshRenderer>().material.color = R.get.paletteManager.mainColor;

		isDouble = true;
	}

	public void SetDotted()
	{
		// Uses the same tiling formula as Update, but over the full segment length.
		int count = (int)Vector3.Distance(listPositions[0], listPositions[1]);
		line.material.mainTextureScale = new Vector2(count * 2, 1);
		// Setting this flag makes Update keep re-tiling while the line is still growing.
		isDotted = true;
		line.SetWidth(0.2f, 0.2f);
	}
	public void SetNormal()
	{
		line.SetWidth(0.1f, 0.1f);
	}
	public void SetPoint()
	{
		line.SetWidth(0.1f, 0.1f);
	}

	public void AnimLine(int delay)
	{
		onAnim = true;

		movingPoint = new GameObject().transform;
		movingPoint.position = listPositions[0];
		// Each unit of delay staggers the start by 0.2s; for example, delay 3 starts the 0.4s move
		// after 0.8s.
		movingPoint.DOMove(listPositions[1], 0.4f).SetEase(Ease.OutQuint).OnComplete(EndAnim).SetDelay(0.2f + delay * 0.2f).SetId("LineMapTween" + name);
		// Arrows start growing 0.16s after the same staggered delay, partway through the move;
		// this call runs in unscaled time.
		DOVirtual.DelayedCall(0.16f, ShowArrow, true).SetDelay(0.2f + delay * 0.2f).SetId("LineMapTween" + name);
	}

	/// <summary>
	/// Stops Update from tracking the point, so the line keeps whatever length it last had.
	/// </summary>
	public void HideAnim()
	{
		onAnim = false;
		if (movingPoint != null) Destroy(movingPoint.gameObject);
	}

	void ShowArrow()
	{
		// The arrows pop in by scaling Y from 0 to 1, and OutBack overshoots slightly before
		// settling.
		arrow.localScale = new Vector3(1, 0, 1);
		arrow.DOScaleY(1, 0.25f).SetEase(Ease.OutBack).SetId("LineMapTween" + name);
		if (isDouble)
		{
			arrow2.localScale = new Vector3(1, 0, 1);
			arrow2.DOScaleY(1, 0.25f).SetEase(Ease.OutBack).SetId("LineMapTween" + name);
		}
	}

	/// <summary>
	/// Called when the move tween completes; it ends per-frame tracking and removes the temporary
	/// point.
	/// </summary>
	void EndAnim()
	{
		onAnim = false;

		Destroy(movingPoint.gameObject);
	}

	void OnDestroy()
	{
		// Also kills a pending ShowArrow call, so it cannot run after this object is destroyed.
		DOTween.Kill("LineMapTween" + name);
		if (movingPoint != null) Destroy(movingPoint.gameObject);
	}
}
