// Stand-in for UnityEngine.Touch (Unity engine): one finger as the host feeds it.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }

		// Pixels, origin at the screen's bottom left
		public Vector2 position { get; set; }

		public TouchPhase phase { get; set; }

		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}
}
