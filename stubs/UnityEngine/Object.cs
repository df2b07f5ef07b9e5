// A plain stand-in for the Unity engine: its objects and components, with only the members that
// src/ and example/ call. It draws nothing; the example plays the engine's part.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public static implicit operator bool(Object o) {
			return o is not null;
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform;
		private List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the named method, private ones too, on each MonoBehaviour, as the engine calls
		/// Awake, Start and Update.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (Component component in components) {
				if (component is MonoBehaviour) {
					MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					method?.Invoke(component, null);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale;
	}

	public class Camera : Component {
		/// <summary>
		/// Nothing is drawn, so a screen point is the same world point.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public class SpriteRenderer : Component {
		public Color color;
		public bool enabled = true;
	}
}
