// Stand-in for UnityEngine.Object (Unity engine): only the members the game calls.
namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		private static int _lastInstanceID;
		private int _instanceID;

		// A number of its own for each object, as Unity gives
		public int GetInstanceID()
		{
			if (_instanceID == 0) _instanceID = ++_lastInstanceID;
			return _instanceID;
		}

		// Takes a component or a whole GameObject out of the loop
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject)
			{
				((GameObject)obj).DestroyAll();
			}
			else if (obj is Component)
			{
				Component component = (Component)obj;
				if (component.gameObject != null) component.gameObject.RemoveComponent(component);
				EngineLoop.Unregister(component);
			}
		}
	}
}
