/*
 * Subscribes to EasyTouch touch, drag and swipe events in Awake and removes them in OnDestroy.
 * Drag and swipe events share one set of handlers. Each handler turns the finger's screen offset
 * from its start position into a world point, measured from where the world origin appears on
 * screen.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

namespace Game.Chaser
{
	public class ChaserTouchControl : MonoBehaviour 
	{
		public Camera screenCamera;
		public float swipeFinishAcceptingDistance = 40.0f;
		public ChaserGameControl gameControl;

		private Vector3 _centerScreenPoint;

		private void Awake()
		{
			addTouchEvents();

			// Screen position of the world origin, whose z holds its depth from the camera; swipe
			// offsets are added to it.
			_centerScreenPoint = screenCamera.WorldToScreenPoint(new Vector3(0.0f, 0.0f, 0.0f));
		}

		private void Start()
		{
		}

		private void addTouchEvents()
		{
			// Subscribe to simple events
			EasyTouch.On_TouchStart += onTouchStart;
			EasyTouch.On_TouchDown += onTouchSustain;
			EasyTouch.On_TouchUp += onTouchEnd;
			EasyTouch.On_DragStart += onSwipeStart;
			EasyTouch.On_Drag += onSwipeSustain;
			EasyTouch.On_DragEnd += onSwipeEnd;

			EasyTouch.On_SwipeStart += onSwipeStart;
			EasyTouch.On_Swipe += onSwipeSustain;
			// Swipes and drags both reach the same three handlers.
			EasyTouch.On_SwipeEnd += onSwipeEnd;
		}

		private void removeTouchEvents()
		{
			// Unsubscribe to simple events
			EasyTouch.On_TouchStart -= onTouchStart;
			EasyTouch.On_TouchDown -= onTouchSustain;
			EasyTouch.On_TouchUp -= onTouchEnd;
			EasyTouch.On_DragStart -= onSwipeStart;
			EasyTouch.On_Drag -= onSwipeSustain;
			EasyTouch.On_DragEnd -= onSwipeEnd;

			EasyTouch.On_SwipeStart -= onSwipeStart;
			EasyTouch.On_Swipe -= onSwipeSustain;
			EasyTouch.On_SwipeEnd -= onSwipeEnd;
		}

		private void OnDestroy()
		{
			// EasyTouch events are static, so without this they would keep calling into this
			// component after it is destroyed.
			removeTouchEvents();
		}

		private void onTouchStart(Gesture g)
		{
		}
		
		private void onTouchSustain(Gesture g)
		{
		}
		
		private void onTouchEnd(Gesture g)
		{
		}

		private void onSwipeStart(Gesture g)
		{
			// For example, a 100-pixel rightward swipe maps to the world point 100 pixels right of
			// the origin's screen position.
			Vector3 worldSwipe = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0.0f));
		}
		
		private void onSwipeSustain(Gesture g)
		{
			Vector3 worldSwipe = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0.0f));
		}
		
		private void onSwipeEnd(Gesture g)
		{
			Vector3 worldSwipe = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0.0f));
		}

		private Vector3 toWorldVector(Vector3 _screenVector)
		{
			// The offset has z = 0, so the result keeps the origin's depth and lies in the plane
			// through the origin.
			return screenCamera.ScreenToWorldPoint(_centerScreenPoint + _screenVector);
		}
		
		private Vector3 toWorldPoint(Vector2 _screenPoint)
		{
			// Negated camera z is the distance to the z = 0 plane for an unrotated camera, so
			// touches map onto that plane.
			return screenCamera.ScreenToWorldPoint(new Vector3(_screenPoint.x, _screenPoint.y, -screenCamera.transform.position.z));
		}
	}
}
