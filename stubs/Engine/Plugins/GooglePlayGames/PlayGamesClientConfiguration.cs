// Stand-in for GooglePlayGames.BasicApi.PlayGamesClientConfiguration (Google Play Games plugin):
// the options given at initialization.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		internal bool isCloudSaveEnabled;

		public class Builder
		{
			private bool _isCloudSaveEnabled;

			public Builder EnableDeprecatedCloudSave()
			{
				_isCloudSaveEnabled = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
				config.isCloudSaveEnabled = _isCloudSaveEnabled;
				return config;
			}
		}
	}
}
