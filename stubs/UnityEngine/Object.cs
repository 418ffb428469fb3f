// Stand-in for the game engine's base object (UnityEngine.Object): instance ids, scene queries, and
// the comparisons that treat a destroyed object as null. Part of the engine stand-in, not the engine.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceID = 1;
		readonly int instanceID = nextInstanceID++;
		internal bool destroyed;

		public int GetInstanceID()
		{
			return instanceID;
		}

		// Live components of that type on active objects in the scene.
		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.LiveComponents().Where(type.IsInstanceOfType).ToArray();
		}

		public static void Destroy(Object target)
		{
			target.destroyed = true;
			Texture.loaded.Remove(target as Texture);
		}

		// The stand-in loads no scenes, so every object already survives.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static implicit operator bool(Object o)
		{
			return !(o is null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return instanceID;
		}
	}
}
