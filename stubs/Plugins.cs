// Stand-ins for the game's outside plug-ins: the glow image effect (a renderer effect: it draws
// nothing here), the settings store (kept in memory), the shape follower (really moves its object along
// its path) and Android's immersive mode (a device feature: only recorded).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Glow11
{
	public class Glow11 : MonoBehaviour
	{
	}
}

public static class P31Prefs
{
	static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

	public static int getInt(string key)
	{
		int value;
		return ints.TryGetValue(key, out value) ? value : 0;
	}

	public static void setInt(string key, int value)
	{
		ints[key] = value;
	}
}

public enum MegaFollowMode
{
	Alpha,
	Distance
}

public class MegaShapeFollow : MonoBehaviour
{
	public MegaFollowMode mode;
	public float distance;
	public Vector3[] points = new Vector3[0];

	// In Distance mode the object stands distance units along the path, held at its ends.
	void Update()
	{
		if (mode != MegaFollowMode.Distance || points.Length == 0)
		{
			return;
		}
		Vector3 position = points[0];
		float left = distance;
		for (int i = 1; i < points.Length && left > 0f; i++)
		{
			Vector3 segment = points[i] - points[i - 1];
			float length = (float)Math.Sqrt(segment.x * segment.x + segment.y * segment.y + segment.z * segment.z);
			float step = Math.Min(left, length);
			position = points[i - 1] + segment * (length > 0f ? step / length : 0f);
			left -= step;
		}
		transform.position = position;
	}
}

public static class ImmersiveMode
{
	// How many times the current activity was made immersive.
	public static int activitiesMadeImmersive;

	public static void AddCurrentActivity()
	{
		activitiesMadeImmersive++;
	}
}
