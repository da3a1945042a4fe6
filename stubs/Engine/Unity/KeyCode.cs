// Stand-in for UnityEngine.KeyCode (Unity engine): only the keys the game reads.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Minus = 45,
		Equals = 61,
		LeftBracket = 91,
		RightBracket = 93,
		H = 104,
		M = 109,
		S = 115,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}
