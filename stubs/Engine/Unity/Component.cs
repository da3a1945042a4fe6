// Stand-in for UnityEngine.Component (Unity engine): only the members the game calls.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}
}
