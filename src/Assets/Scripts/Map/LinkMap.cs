/*
 * Holds one link between two ids, with a type, a level and an isDouble flag that starts false.
 */
using UnityEngine;

public class LinkMap
{
	public int idFrom;
	public int idTo;
	public int type;
	public int level;
	public bool isDouble;

	public LinkMap(int _idFrom, int _idTo, int _type, int _level)
	{
		idFrom = _idFrom;
		idTo = _idTo;
		type = _type;
		level = _level;
		isDouble = false;
	}
}
