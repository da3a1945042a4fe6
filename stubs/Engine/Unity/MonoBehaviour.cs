// Stand-in for UnityEngine.MonoBehaviour (Unity engine): scripts whose messages (Awake, Start, Update,
// LateUpdate, OnApplicationPause, OnDestroy) EngineLoop finds by name and calls.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool engineStarted;
		internal bool engineDestroyed;

		// Runs at once up to the first yield, then is stepped each frame
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this);
		}
	}
}
