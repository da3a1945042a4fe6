// Stand-in for UnityEngine.Input (Unity engine): input fed by the host for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static Touch[] _touches = new Touch[0];
		private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

		// A phone lying flat: no tilt
		public static Vector3 acceleration { get { return Vector3.zero; } }

		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }

		public static int touchCount { get { return _touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return _touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _keysDown.Contains(key);
		}

		// Touches stand in for the mouse, as on a phone: button 0 is down when a touch begins
		public static bool GetMouseButtonDown(int button)
		{
			if (button != 0) return false;
			for (int i = 0; i < _touches.Length; i++)
			{
				if (_touches[i].phase == TouchPhase.Began) return true;
			}
			return false;
		}

		// Host: the touches seen during the next frame (cleared at its end)
		public static void SetTouches(params Touch[] touches)
		{
			_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		}

		// Host: a key pressed during the next frame (cleared at its end)
		public static void PressKey(KeyCode key)
		{
			_keysDown.Add(key);
		}

		internal static void ClearFrame()
		{
			_touches = new Touch[0];
			_keysDown.Clear();
		}
	}
}
