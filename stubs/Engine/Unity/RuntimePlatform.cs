// Stand-in for UnityEngine.RuntimePlatform (Unity engine): only the platforms the game names.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11
	}
}
