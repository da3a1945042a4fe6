// Stand-in for UnityEngine.Camera (Unity engine): plain state; nothing is rendered.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// ScratchPage tweens Futile's camera colour
		public Color backgroundColor { get; set; }
	}
}
