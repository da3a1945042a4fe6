// Stand-in for UnityEngine.SocialPlatforms.IUserProfile (Unity engine): base of ILocalUser; the game reads nothing on it.
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
	}
}
