/*
 * ReadNames returns a new empty list on each call.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ReadSceneNames {

	public static List<string> ReadNames()
	{
		List<string> scenes = new List<string>();
		return scenes;
	}
}
