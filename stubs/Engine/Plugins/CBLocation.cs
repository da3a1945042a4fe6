// Stand-in for ChartboostSDK.CBLocation (Chartboost ads plugin): a named place an ad is shown.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string _name;

		private CBLocation(string name)
		{
			_name = name;
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
