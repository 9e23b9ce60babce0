// Stand-in for More Effective Coroutines' MEC.Timing: runs IEnumerator<float> coroutines on the engine's frames.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace MEC
{
	public class Timing : MonoBehaviour
	{
		static Timing _inst;
		float _localTime;
		List<IEnumerator<float>> _routines = new List<IEnumerator<float>> ();

		static Timing Inst { get { return Engine.Runner (ref _inst, "[Timing]"); } }

		// The first step runs at once; each yielded value is the local time at which to go on.
		public static void RunCoroutine (IEnumerator<float> _routine)
		{
			if (_routine.MoveNext ())
				Inst._routines.Add (_routine);
		}

		public static float WaitForSeconds (float _seconds)
		{
			return Inst._localTime + _seconds;
		}

		void Update ()
		{
			_localTime += Time.deltaTime;
			int count = _routines.Count;
			for (int i = 0; i < count; i++) {
				IEnumerator<float> r = _routines[i];
				if (r.Current > _localTime)
					continue;
				if (!r.MoveNext ()) {
					_routines.RemoveAt (i--);
					count--;
				}
			}
		}
	}
}
