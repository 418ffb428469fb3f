// Stand-in for the game engine's component classes (Component, Behaviour, MonoBehaviour). The frame
// loop in Engine.cs calls Awake, Start and Update by name, as the engine does, and runs the invokes and
// coroutines started here.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public bool active
		{
			get { return gameObject.active; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		// Calls a method of this script by name, private ones included, as the engine's messages do.
		internal void Call(string methodName)
		{
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		// Runs the routine to its first yield at once; the frame loop resumes it.
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
