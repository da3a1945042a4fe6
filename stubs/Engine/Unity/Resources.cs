// Stand-in for UnityEngine.Resources (Unity engine): no assets ship, so a load gives a blank asset.
namespace UnityEngine
{
	public static class Resources
	{
		// The game loads audio by path (and casts to AudioClip)
		public static Object Load(string path)
		{
			AudioClip clip = new AudioClip();
			clip.name = path;
			return clip;
		}
	}
}
