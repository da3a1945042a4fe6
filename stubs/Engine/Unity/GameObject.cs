// Stand-in for UnityEngine.GameObject (Unity engine): holds components; AddComponent wakes MonoBehaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		private readonly List<Component> _components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		public GameObject() : this("New Game Object")
		{
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				throw new ArgumentException("AddComponent: not a component type: " + componentType);
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.gameObject = this;
			component.name = name;
			_components.Add(component);
			if (component is MonoBehaviour)
			{
				EngineLoop.Register((MonoBehaviour)component);
			}
			return component;
		}

		public Component GetComponent(Type type)
		{
			for (int i = 0; i < _components.Count; i++)
			{
				if (type.IsInstanceOfType(_components[i])) return _components[i];
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		internal void RemoveComponent(Component component)
		{
			_components.Remove(component);
		}

		internal void DestroyAll()
		{
			List<Component> all = new List<Component>(_components);
			_components.Clear();
			for (int i = 0; i < all.Count; i++)
			{
				EngineLoop.Unregister(all[i]);
			}
		}
	}
}
