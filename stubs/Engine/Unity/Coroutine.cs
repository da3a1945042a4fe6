// Stand-in for UnityEngine.Coroutine (Unity engine): a running IEnumerator, stepped by EngineLoop after Update.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool isDone;

		// The coroutine that yielded this one, resumed in the same frame this one ends
		internal Coroutine waiter;

		private readonly IEnumerator _routine;
		private int _yieldFrame;
		private bool _waitsForTime;
		private float _resumeTime;
		private WWW _www;
		private Coroutine _inner;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			_routine = routine;
		}

		// Runs the routine up to its next yield and remembers what it waits for
		internal void Step()
		{
			_waitsForTime = false;
			_www = null;
			_inner = null;
			bool hasMore;
			try
			{
				hasMore = _routine.MoveNext();
			}
			catch
			{
				isDone = true;
				throw;
			}
			if (!hasMore)
			{
				isDone = true;
				return;
			}
			_yieldFrame = Time.frameCount;
			object current = _routine.Current;
			if (current is WaitForSeconds)
			{
				_waitsForTime = true;
				_resumeTime = Time.time + ((WaitForSeconds)current).seconds;
			}
			else if (current is WWW)
			{
				_www = (WWW)current;
			}
			else if (current is Coroutine)
			{
				_inner = (Coroutine)current;
				_inner.waiter = this;
			}
			else if (current is IEnumerator)
			{
				_inner = EngineLoop.StartCoroutine(owner, (IEnumerator)current);
				_inner.waiter = this;
			}
		}

		// True when what it waits for is over (never in the frame it yielded)
		internal bool IsReady()
		{
			if (Time.frameCount <= _yieldFrame) return false;
			if (_waitsForTime && Time.time + 0.0001f < _resumeTime) return false;
			if (_www != null && !_www.isDone) return false;
			if (_inner != null && !_inner.isDone) return false;
			return true;
		}
	}
}
