// Stand-in for UnityEngine.YieldInstruction (Unity engine): base of the values a coroutine may yield.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
