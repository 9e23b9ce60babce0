// Stand-in for DOTween's hidden runner (DG.Tweening.Core.DOTweenComponent): advances every tween each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent _inst;
		internal List<Tween> tweens = new List<Tween> ();

		// Made on first use, and again after it was destroyed (e.g. when the engine is reset).
		internal static DOTweenComponent Inst {
			get {
				if (_inst == null) {
					GameObject go = new GameObject ("[DOTween]");
					Object.DontDestroyOnLoad (go);
					_inst = go.AddComponent<DOTweenComponent> ();
				}
				return _inst;
			}
		}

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
