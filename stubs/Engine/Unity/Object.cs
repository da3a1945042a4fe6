// Stand-in for UnityEngine.Object (Unity engine): only the members the game calls.
namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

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
