// Stand-in for the game engine's scene object (UnityEngine.GameObject): a named holder of components.
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string name;
		public bool active = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			// As a scene load does, public string fields start empty rather than null.
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.FieldType == typeof(string) && field.GetValue(component) == null)
				{
					field.SetValue(component, "");
				}
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
