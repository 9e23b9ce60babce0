// Stand-in for DOTween's DG.Tweening.DOTween, its Transform shortcuts and tween settings (plug-in not available here).
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static void Init () { }

		public static Sequence Sequence ()
		{
			return new Sequence ();
		}

		// Plays the paused tweens registered on _target under _id.
		public static int Play (object _target, object _id)
		{
			int count = 0;
			foreach (Tween t in Core.DOTweenComponent.Inst.tweens) {
				if (Equals (t.target, _target) && Equals (t.id, _id) && !t.bComplete) {
					t.bPlaying = true;
					count++;
				}
			}
			return count;
		}

		// Plays the tweens registered on _target under _id again from their start.
		public static int Restart (object _target, object _id)
		{
			int count = 0;
			foreach (Tween t in Core.DOTweenComponent.Inst.tweens) {
				if (Equals (t.target, _target) && Equals (t.id, _id)) {
					t.Rewind ();
					t.bPlaying = true;
					count++;
				}
			}
			return count;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove (this Transform _t, Vector3 _end, float _duration)
		{
			return new Tweener (_t, () => _t.position, v => _t.position = v, _end, _duration);
		}

		public static Tweener DOScale (this Transform _t, Vector3 _end, float _duration)
		{
			return new Tweener (_t, () => _t.localScale, v => _t.localScale = v, _end, _duration);
		}

		public static Tweener DOPunchScale (this Transform _t, Vector3 _punch, float _duration, int _vibrato = 10, float _elasticity = 1)
		{
			return new Tweener (_t, () => _t.localScale, v => _t.localScale = v, _punch, _duration).Punch (_vibrato, _elasticity);
		}
	}

	// How a scene registers a tween for DOTween.Play/Restart: e.g.
	// go.transform.DOScale (Vector3.zero, 0.3f).SetTarget (go).SetId ("logo_hide").SetAutoKill (false).Pause ();
	public static class TweenSettingsExtensions
	{
		public static T SetTarget<T> (this T _t, object _target) where T : Tween
		{
			_t.target = _target;
			return _t;
		}

		public static T SetId<T> (this T _t, object _id) where T : Tween
		{
			_t.id = _id;
			return _t;
		}

		// A tween kept after it ends can be restarted.
		public static T SetAutoKill<T> (this T _t, bool _bAutoKill) where T : Tween
		{
			_t.bAutoKill = _bAutoKill;
			return _t;
		}

		public static T Pause<T> (this T _t) where T : Tween
		{
			_t.bPlaying = false;
			return _t;
		}
	}
}
