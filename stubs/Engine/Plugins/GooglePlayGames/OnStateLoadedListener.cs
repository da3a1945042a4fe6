// Stand-in for GooglePlayGames.BasicApi.OnStateLoadedListener (Google Play Games plugin): the
// game's cloud-save callbacks.
namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
		void OnStateLoaded(bool success, int slot, byte[] data);

		byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);

		void OnStateSaved(bool success, int slot);
	}
}
