/// <summary>
/// Every panel the panel manager can open. None comes first so a new panel's default type is None.
/// </summary>
public enum PanelType
{
	None,
	MainMenu,
	Minimap,
	Store,
	CoinStatus,
	Options,
	Credits,
	Cloud,
	Stats,
	QuestList,
	RegionSelect,
	SpaceRegionSelect,
	PaperSelect,
	HatConfig,
	HatStore,
	DecorConfig,
	DecorStore,
	ToyConfig
}
