// Stand-in for UnityEngine.Texture2D (Unity engine): blank; loading image bytes accepts them and keeps the size.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public bool LoadImage(byte[] data)
		{
			return true;
		}
	}
}
