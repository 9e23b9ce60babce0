// Stand-in for DOTween's DG.Tweening.Tween, Tweener and Sequence (plug-in not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class Tween
	{
		internal object target;
		internal object id;
		internal float duration;
		internal bool bPlaying = true;
		internal bool bComplete;
		internal bool bAutoKill = true;
		float _elapsed;
		bool _bStarted;

		internal Tween () { }

		internal virtual void OnStart () { }
		internal virtual void OnApply (float _time) { }

		internal void Rewind ()
		{
			_elapsed = 0;
			_bStarted = false;
			bComplete = false;
		}

		internal void SetTime (float _time)
		{
			if (!_bStarted) {
				_bStarted = true;
				OnStart ();
			}
			_elapsed = _time;
			OnApply (_time);
		}

		internal void Advance (float _dt)
		{
			SetTime (Math.Min (_elapsed + _dt, duration));
			if (_elapsed >= duration)
				bComplete = true;
		}
	}

	// Moves one Vector3 (position or scale) from its value at start to an end value, or punches it.
	public class Tweener : Tween
	{
		Func<Vector3> _getter;
		Action<Vector3> _setter;
		Vector3 _end;
		Vector3 _start;
		int _vibrato = -1;
		float _elasticity;

		internal Tweener (object _target, Func<Vector3> _get, Action<Vector3> _set, Vector3 _endValue, float _duration)
		{
			target = _target;
			_getter = _get;
			_setter = _set;
			_end = _endValue;
			duration = _duration;
			Core.DOTweenComponent.Inst.tweens.Add (this);
		}

		internal Tweener Punch (int _vib, float _elast)
		{
			_vibrato = Math.Max (_vib, 1);
			_elasticity = Mathf.Clamp01 (_elast);
			return this;
		}

		bool TargetGone ()
		{
			return target is UnityEngine.Object && (UnityEngine.Object)target == null;
		}

		internal override void OnStart ()
		{
			if (!TargetGone ())
				_start = _getter ();
		}

		internal override void OnApply (float _time)
		{
			if (TargetGone ())
				return;
			float t = duration > 0 ? _time / duration : 1f;
			if (_vibrato < 0) {
				// DOTween's default ease, OutQuad.
				float e = 1f - (1f - t) * (1f - t);
				_setter (_start + (_end - _start) * e);
				return;
			}
			// Punch: swings around the start value, dying out, back at the start when done.
			float s = (float)Math.Sin (t * Math.PI * _vibrato) * (1f - t);
			if (s < 0)
				s *= _elasticity;
			_setter (_start + _end * s);
		}
	}

	// Plays the appended tweens one after another.
	public class Sequence : Tween
	{
		List<Tween> _tweens = new List<Tween> ();
		float _last;

		internal Sequence ()
		{
			Core.DOTweenComponent.Inst.tweens.Add (this);
		}

		public Sequence Append (Tween _t)
		{
			Core.DOTweenComponent.Inst.tweens.Remove (_t);
			_tweens.Add (_t);
			duration += _t.duration;
			return this;
		}

		// A pause of _interval seconds.
		public Sequence AppendInterval (float _interval)
		{
			return Append (new Tween { duration = _interval });
		}

		internal override void OnStart ()
		{
			foreach (Tween t in _tweens)
				t.Rewind ();
			_last = -1;
		}

		internal override void OnApply (float _time)
		{
			float offset = 0;
			foreach (Tween t in _tweens) {
				if (_time < offset)
					break;
				// A tween that had already ended by the last frame is left alone.
				if (offset + t.duration > _last)
					t.SetTime (Math.Min (_time - offset, t.duration));
				offset += t.duration;
			}
			_last = _time;
		}
	}
}
