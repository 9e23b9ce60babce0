/*
 * Forwards EasyTouch touches to the game and, until the tutorial has been seen, to the tutorial.
 * The handlers join the library's static events in Awake and leave them in OnDestroy, so a
 * destroyed instance is not called again. A touch start and every frame a touch is held both send
 * the touch, converted to a world point, to gameControl.onTouchInput. Only the start also passes
 * the screen position to the tutorial.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

namespace Game
{
  public class TouchControl : MonoBehaviour
  {
    public Camera screenCamera;
    public GameControl gameControl;
    public Tutorial.TutorialControl tutorialControl;

    Vector3 _centerScreenPoint;

    private void Awake()
    {
      addTouchEvents();

      // Screen position of the world origin, computed once. toWorldVector offsets from it, so
      // screenCamera must be set before Awake.
      _centerScreenPoint = screenCamera.WorldToScreenPoint(new Vector3(0f, 0f, 0f));
    }

    private void Start()
    {
      // Clearing the reference turns off every tutorial callback below; the finger is hidden first.
      if (Data.SavedData.Instance.seenTutorial)
      {
        if (tutorialControl != null) tutorialControl.tutorialFingerObject.SetActive(false);
        tutorialControl = null;
      }
    }

    private void addTouchEvents()
    {
      EasyTouch.On_TouchStart += onTouchStart;
      EasyTouch.On_TouchDown += onTouchSustain;
      EasyTouch.On_TouchUp += onTouchEnd;

      EasyTouch.On_DragStart += onSwipeStart;
      EasyTouch.On_Drag += onSwipeSustain;
      EasyTouch.On_DragEnd += onSwipeEnd;

      EasyTouch.On_SwipeStart += onSwipeStart;
      EasyTouch.On_Swipe += onSwipeSustain;
      EasyTouch.On_SwipeEnd += onSwipeEnd;
    }

    private void removeTouchEvents()
    {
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
      removeTouchEvents();
    }

    private void onTouchStart(Gesture g)
    {
      gameControl.onTouchInput(toWorldPoint(g.position));

      if (tutorialControl != null)
      {
        tutorialControl.onTouchStart(g.position);
      }
    }

    private void onTouchSustain(Gesture g)
    {
      gameControl.onTouchInput(toWorldPoint(g.position));

      if (tutorialControl != null)
      {
        tutorialControl.onTouchSustained();
      }
    }

    private void onTouchEnd(Gesture g)
    {

    }

    private void onSwipeStart(Gesture g)
    {
      Vector3 swipePosition = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0f));
    }

    private void onSwipeSustain(Gesture g)
    {
      Vector3 swipePosition = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0f));
    }

    private void onSwipeEnd(Gesture g)
    {
      Vector3 swipePosition = toWorldVector(new Vector3(g.position.x - g.startPosition.x, g.position.y - g.startPosition.y, 0f));
    }

    private Vector3 toWorldVector(Vector3 _screenVector)
    {
      // Adding a screen-space change to the origin's screen point and converting back gives the
      // world position that change reaches from the origin.
      return screenCamera.ScreenToWorldPoint(_centerScreenPoint + _screenVector);
    }

    private Vector3 toWorldPoint(Vector2 _screenPoint)
    {
      // Using the negated camera z as depth puts the point on the z = 0 plane for a camera at
      // negative z facing along +z.
      return screenCamera.ScreenToWorldPoint(new Vector3(_screenPoint.x, _screenPoint.y, -screenCamera.transform.position.z));
    }
  }
}
