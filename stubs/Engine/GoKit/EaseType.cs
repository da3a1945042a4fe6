// Stand-in for GoKit's EaseType (GoKit tweens): the ease curves the game names.
public enum EaseType
{
	Linear,
	QuadIn,
	QuadOut,
	QuintOut,
	CircIn,
	CircOut,
	ExpoIn,
	ExpoOut,
	ExpoInOut,
	BackIn,
	BackOut
}
