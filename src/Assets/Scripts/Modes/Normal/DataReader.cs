/*
 * Parses the "Objects" text asset into ObjectData records, one for each line that is not blank and
 * does not start with '#'. Each line is split on '|': the first part gives id, name and zone, and
 * each further part gives a link with its destination name and two angle triples.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

//reads Resources/Objects.txt: "id name zone | dest x y z (switch angle) x y z (arrival angle) | ..."
public static class DataReader {
	public static List<ObjectData> dataList;

	public static void Init() {
		dataList = new List<ObjectData>();
		foreach (string line in Resources.Load<TextAsset>("Objects").text.Split('\n')) {
			if (line.Trim() == "" || line.StartsWith("#")) {
				continue;
			}
			string[] parts = line.Split('|');
			string[] words = Words(parts[0]);
			ObjectData data = new ObjectData();
			data.id = int.Parse(words[0]);
			data.name = words[1];
			data.tags = words[2];
			data.listLinks = new List<LinkData>();
			for (int i = 1; i < parts.Length; i++) {
				words = Words(parts[i]);
				LinkData link = new LinkData();
				link.dest = words[0];
				link.angle = Angle(words, 1);
				// Angle(words, 4) reads words 4 to 6, so words 1 to 3 of a link form the switch
				// angle; a link part with fewer than seven words throws.
				link.angleDestination = Angle(words, 4);
				data.listLinks.Add(link);
			}
			dataList.Add(data);
		}
	}

	static string[] Words(string s) {
		// A null separator array splits on any whitespace, and dropping empty entries absorbs
		// repeated spaces and a trailing '\r'.
		return s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
	}

	static Vector3 Angle(string[] words, int i) {
		// InvariantCulture reads '.' as the decimal point whatever the device's locale.
		return new Vector3(float.Parse(words[i], CultureInfo.InvariantCulture), float.Parse(words[i + 1], CultureInfo.InvariantCulture), float.Parse(words[i + 2], CultureInfo.InvariantCulture));
	}
}
