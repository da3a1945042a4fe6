/// <summary>
/// Which aircraft a region's rescue uses; AircraftData and Aircraft pick sounds, offsets and
/// sprites by it. The farm's aircraft is created as Balloon while Aircraft draws it under
/// HotAirBalloon, so both names are one value.
/// </summary>
public enum AircraftType
{
	Balloon,
	HotAirBalloon = Balloon,
	Ultralight,
	SmallHeli,
	LargeHeli,
	DualRotor,
	Blimp,
	Warper,
	Timeboni,
	FiftySeven,
	Gondola,
	MoonRocket,
	MarsRocket
}
