// Stand-in for EasyTouch's HedgehogTeam.EasyTouch.Gesture (plug-in not available here).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	public class Gesture
	{
		public Vector2 position;
		public Vector2 startPosition;
		public float deltaPinch;
		public GameObject pickedObject;

		// The touch's screen point at depth _z from the main camera, in world space.
		public Vector3 GetTouchToWorldPoint (float _z)
		{
			return Camera.main.ScreenToWorldPoint (new Vector3 (position.x, position.y, _z));
		}
	}
}
