// Stand-in for UnityEngine.AudioClip (Unity engine): a named clip with no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
