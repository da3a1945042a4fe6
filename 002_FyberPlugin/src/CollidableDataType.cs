/// <summary>
/// What kind of entity a CollidableData becomes: Standard is a plain sprite (the default),
/// StreetLamp and StopLight get the city light entities, Special and RandomFrame are animated
/// decor.
/// </summary>
public enum CollidableDataType
{
	Standard,
	Special,
	RandomFrame,
	StreetLamp,
	StopLight
}
