// Stand-in for EasyTouch's HedgehogTeam.EasyTouch.EasyTouch: raises its static gesture events from the engine's Input each frame.
using UnityEngine;
using UnityEngine.StandIn;

namespace HedgehogTeam.EasyTouch
{
	public class EasyTouch : MonoBehaviour
	{
		public delegate void TouchHandler (Gesture _gesture);

		public enum SwipeDirection { }

		static event TouchHandler _onTouchStart, _onTouchDown, _onTouchUp;
		static event TouchHandler _onDragStart, _onDrag, _onDragEnd;
		static event TouchHandler _onSwipeStart, _onSwipe, _onSwipeEnd;
		static event TouchHandler _onTouchStart2Fingers, _onPinchIn, _onPinchOut, _onPinchEnd;

		// Subscribing makes sure the hidden runner exists.
		public static event TouchHandler On_TouchStart { add { Run (); _onTouchStart += value; } remove { _onTouchStart -= value; } }
		public static event TouchHandler On_TouchDown { add { Run (); _onTouchDown += value; } remove { _onTouchDown -= value; } }
		public static event TouchHandler On_TouchUp { add { Run (); _onTouchUp += value; } remove { _onTouchUp -= value; } }
		public static event TouchHandler On_DragStart { add { Run (); _onDragStart += value; } remove { _onDragStart -= value; } }
		public static event TouchHandler On_Drag { add { Run (); _onDrag += value; } remove { _onDrag -= value; } }
		public static event TouchHandler On_DragEnd { add { Run (); _onDragEnd += value; } remove { _onDragEnd -= value; } }
		public static event TouchHandler On_SwipeStart { add { Run (); _onSwipeStart += value; } remove { _onSwipeStart -= value; } }
		public static event TouchHandler On_Swipe { add { Run (); _onSwipe += value; } remove { _onSwipe -= value; } }
		public static event TouchHandler On_SwipeEnd { add { Run (); _onSwipeEnd += value; } remove { _onSwipeEnd -= value; } }
		public static event TouchHandler On_TouchStart2Fingers { add { Run (); _onTouchStart2Fingers += value; } remove { _onTouchStart2Fingers -= value; } }
		public static event TouchHandler On_PinchIn { add { Run (); _onPinchIn += value; } remove { _onPinchIn -= value; } }
		public static event TouchHandler On_PinchOut { add { Run (); _onPinchOut += value; } remove { _onPinchOut -= value; } }
		public static event TouchHandler On_PinchEnd { add { Run (); _onPinchEnd += value; } remove { _onPinchEnd -= value; } }

		static EasyTouch _inst;
		static bool _bPinch = true;

		public static void SetEnablePinch (bool _bEnable) { _bPinch = _bEnable; }

		// No twist gesture is raised here, so there is nothing to switch.
		public static void SetEnableTwist (bool _bEnable) { }

		int _fingers;		// 0 none, 1 one finger, 2 two fingers, -1 waiting for every finger to lift
		bool _bMoving;		// the one finger has moved: a drag (started on an object) or a swipe
		Vector2 _start, _last;
		GameObject _picked;
		float _lastDistance;
		bool _bPinching;

		static void Run ()
		{
			Engine.Runner (ref _inst, "[EasyTouch]");
		}

		void Update ()
		{
			int count = 0;
			Vector2 p0 = Vector2.zero, p1 = Vector2.zero;
			if (Input.touchCount > 0) {
				// a finger lifted this frame (phase Ended) no longer counts
				foreach (Touch t in Input.touches)
					if (t.phase != TouchPhase.Ended)
						count++;
				p0 = Input.GetTouch (0).position;
				if (count > 1)
					p1 = Input.GetTouch (1).position;
			} else if (Input.GetMouseButton (0)) {
				count = 1;
				p0 = Input.mousePosition;
			}

			if (_fingers == -1) {
				if (count == 0)
					_fingers = 0;
			} else if (count >= 2) {
				if (_fingers == 1)
					EndOne ();
				if (_fingers != 2)
					StartTwo (p0, p1);
				else
					MoveTwo (p0, p1);
				_fingers = 2;
			} else if (count == 1) {
				if (_fingers == 2) {
					EndTwo ();
					_fingers = -1;
				} else if (_fingers == 0) {
					StartOne (p0);
					_fingers = 1;
				} else {
					MoveOne (p0);
				}
			} else {
				if (_fingers == 1)
					EndOne ();
				if (_fingers == 2)
					EndTwo ();
				_fingers = 0;
			}
		}

		Gesture Make (Vector2 _pos)
		{
			Gesture g = new Gesture ();
			g.position = _pos;
			g.startPosition = _start;
			g.pickedObject = _picked;
			return g;
		}

		// Handlers of objects the engine has destroyed (e.g. by a reset) are skipped.
		static void Raise (TouchHandler _handler, Gesture _g)
		{
			if (_handler == null)
				return;
			foreach (TouchHandler h in _handler.GetInvocationList ()) {
				if (!(h.Target is Object && (Object)h.Target == null))
					h (_g);
			}
		}

		// The object whose 2D collider lies under the screen point, if any.
		static GameObject Pick (Vector2 _screen)
		{
			if (Camera.main == null)
				return null;
			Vector3 world = Camera.main.ScreenToWorldPoint (new Vector3 (_screen.x, _screen.y, 0));
			RaycastHit2D hit = Physics2D.Raycast (world, Vector2.zero);
			return hit.collider != null ? hit.collider.gameObject : null;
		}

		void StartOne (Vector2 _pos)
		{
			_start = _last = _pos;
			_bMoving = false;
			_picked = Pick (_pos);
			Raise (_onTouchStart, Make (_pos));
		}

		void MoveOne (Vector2 _pos)
		{
			Raise (_onTouchDown, Make (_pos));
			if (_pos != _last) {
				if (!_bMoving) {
					// The start event carries where the finger was before it moved, so the
					// first move event that follows covers the whole motion.
					_bMoving = true;
					Raise (_picked != null ? _onDragStart : _onSwipeStart, Make (_last));
				}
				Raise (_picked != null ? _onDrag : _onSwipe, Make (_pos));
			}
			_last = _pos;
		}

		void EndOne ()
		{
			if (_bMoving)
				Raise (_picked != null ? _onDragEnd : _onSwipeEnd, Make (_last));
			Raise (_onTouchUp, Make (_last));
		}

		void StartTwo (Vector2 _p0, Vector2 _p1)
		{
			Vector2 mid = (_p0 + _p1) / 2;
			_start = mid;
			_picked = Pick (mid);
			_lastDistance = Vector2.Distance (_p0, _p1);
			_bPinching = false;
			Raise (_onTouchStart2Fingers, Make (mid));
		}

		void MoveTwo (Vector2 _p0, Vector2 _p1)
		{
			float distance = Vector2.Distance (_p0, _p1);
			float delta = distance - _lastDistance;
			_lastDistance = distance;
			if (!_bPinch || delta == 0)
				return;
			Gesture g = Make ((_p0 + _p1) / 2);
			g.deltaPinch = Mathf.Abs (delta);
			_bPinching = true;
			Raise (delta < 0 ? _onPinchIn : _onPinchOut, g);
		}

		void EndTwo ()
		{
			if (_bPinching)
				Raise (_onPinchEnd, Make (_start));
		}
	}
}
