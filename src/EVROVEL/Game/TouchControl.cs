/*
 * Turns EasyTouch gestures into game input: touch start and hold are mapped from screen pixels to
 * world points for the game controller, and are passed to the tutorial only while that reference
 * is kept. Handlers join the library's static events in Awake and leave them in OnDestroy, and
 * drag and swipe events share one set of handlers.
 */
using UnityEngine;
using Util;
using Tutorial;
using Data;
using EVROVEL.Util;

namespace EVROVEL.Game {
	public class TouchControl : MonoBehaviour {

		public Camera screenCamera;
		public GameControl gameControl;
		public TutorialControl tutorialControl;
		private Vector3 _centerScreenPoint;

		void Awake () {
			addTouchEvents ();
			// Caches where the world origin lands on screen; this is taken once, so later camera
			// moves are not reflected in toWorldVector.
			_centerScreenPoint = screenCamera.WorldToScreenPoint (new Vector3 (0f, 0f, 0f));
		}

		void Start () {
			// Nulling the field rather than the object is what stops the touch handlers from
			// passing input to the tutorial.
			if (SavedData.Instance.seenTutorial) {
				//I don't want to destroy the tutorial instance - some other classes use it
				tutorialControl = null;
			}
		}

		private void addTouchEvents () {
			HedgehogTeam.EasyTouch.EasyTouch.On_TouchStart += onTouchStart;
			HedgehogTeam.EasyTouch.EasyTouch.On_TouchDown += onTouchSustain;
			HedgehogTeam.EasyTouch.EasyTouch.On_TouchUp += onTouchEnd;
			HedgehogTeam.EasyTouch.EasyTouch.On_DragStart += onSwipeStart;
			HedgehogTeam.EasyTouch.EasyTouch.On_Drag += onSwipeSustain;
			HedgehogTeam.EasyTouch.EasyTouch.On_DragEnd += onSwipeEnd;
			HedgehogTeam.EasyTouch.EasyTouch.On_SwipeStart += onSwipeStart;
			HedgehogTeam.EasyTouch.EasyTouch.On_Swipe += onSwipeSustain;
			HedgehogTeam.EasyTouch.EasyTouch.On_SwipeEnd += onSwipeEnd;

		}

		private void removeTouchEvents () {
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchStart -= onTouchStart;
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchDown -= onTouchSustain;
            HedgehogTeam.EasyTouch.EasyTouch.On_TouchUp -= onTouchEnd;
            HedgehogTeam.EasyTouch.EasyTouch.On_DragStart -= onSwipeStart;
            HedgehogTeam.EasyTouch.EasyTouch.On_Drag -= onSwipeSustain;
            HedgehogTeam.EasyTouch.EasyTouch.On_DragEnd -= onSwipeEnd;
            HedgehogTeam.EasyTouch.EasyTouch.On_SwipeStart -= onSwipeStart;
            HedgehogTeam.EasyTouch.EasyTouch.On_Swipe -= onSwipeSustain;
            HedgehogTeam.EasyTouch.EasyTouch.On_SwipeEnd -= onSwipeEnd;
		}

		void OnDestroy () {
			// The events are static, so without unsubscribing the library would keep calling into
			// a destroyed component.
			removeTouchEvents ();
		}

		private void onTouchStart (HedgehogTeam.EasyTouch.Gesture g) {
			gameControl.onTouchInput (toWorldPoint (g.position));
			if (tutorialControl != null) {
				tutorialControl.onTouchStart (g.position);
			}
		}

		private void onTouchSustain (HedgehogTeam.EasyTouch.Gesture g) {
			gameControl.onTouchInput (toWorldPoint (g.position));
			if (tutorialControl != null) {
				tutorialControl.onTouchSustained ();
			}
		}

		private void onTouchEnd (HedgehogTeam.EasyTouch.Gesture g) {
		}

		private void onSwipeStart (HedgehogTeam.EasyTouch.Gesture g) {
			Vector3 swipeVector = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0));
		}

		private void onSwipeSustain (HedgehogTeam.EasyTouch.Gesture g) {
			Vector3 swipeVector = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0));
		}

		private void onSwipeEnd (HedgehogTeam.EasyTouch.Gesture g) {
			Vector3 swipeVector = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0));
		}

		private Vector3 toWorldVector (Vector3 _screenVector) {
			// Adds the screen-space offset to the cached origin point and maps the sum back; the
			// cached z, the origin's depth from the camera, keeps the result on the plane through
			// the origin.
			return screenCamera.ScreenToWorldPoint (_centerScreenPoint + _screenVector);
		}

		private Vector3 toWorldPoint (Vector2 _screenPoint) {
			// Depth is the negated camera z, which lands on the z = 0 plane for a camera looking
			// along +z; for example, a camera at z = -10 gives depth 10.
			return screenCamera.ScreenToWorldPoint (new Vector3 (_screenPoint.x, _screenPoint.y, -screenCamera.transform.position.z));
		}
	}
}
