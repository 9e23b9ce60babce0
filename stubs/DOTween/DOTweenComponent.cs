// Stand-in for DOTween's hidden runner (DG.Tweening.Core.DOTweenComponent): advances every tween each frame.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent _inst;
		internal List<Tween> tweens = new List<Tween> ();

		internal static DOTweenComponent Inst { get { return Engine.Runner (ref _inst, "[DOTween]"); } }

		void Update ()
		{
			for (int i = 0; i < tweens.Count; i++) {
				Tween t = tweens[i];
				if (!t.bPlaying || t.bComplete)
					continue;
				t.Advance (Time.deltaTime);
				if (t.bComplete && t.bAutoKill)
					tweens.RemoveAt (i--);
			}
		}
	}
}
