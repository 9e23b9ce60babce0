/*
 * Moves a pillar body up or down between two limits that sway together on a sine wave.
 * onTouchInput keeps the pressed state for touchFadeoutDuration calls of onFixedUpdate. Each of
 * those calls sets the velocity from the pressed state, clamps the body at any limit it is pushing
 * past, and counts the hold down by one. Left alone the pillar rises to the upper limit and when
 * pressed it sinks, with invertControl swapping the two.
 */
using UnityEngine;

namespace Game
{
  public class PillarControl : MonoBehaviour
  {
    // Inspector variables
    public Transform pillarObject;
    public Rigidbody2D pillarRigidbody;


    public Vector2 upperVelocity = new Vector2(0f, 5f);
    public Vector2 lowerVelocity = new Vector2(0f, -5f);
    public int touchFadeoutDuration = 2;
    public float upperPillarLimit = 4f;
    public float lowerPillarLimit = -4f;
    public float pillarMaxFluctuation = 0.2f;
    public float fluctuationPeriod = 2f;
    public bool invertControl = false;
    public float fluctuationTimeOffset;
    public float fluctuationValue;

    private bool _isTouching;
    private int _touchSustain;
    private float _currentPillarFluctuation;

    private void Start()
    {
      // Starting from the offset lets several pillars sway out of phase.
      fluctuationValue = fluctuationTimeOffset;
    }

    public void onTouchInput()
    {
      _isTouching = true;
      _touchSustain = touchFadeoutDuration;
    }
    /// <summary>
    /// 반전 셋팅
    /// </summary>
    public void setRevers()
    {
      invertControl = BO.Global.GLOBAL.bRevers;
    }

    /// <summary>
    /// Places the pillar at the end it rests at when untouched, so call setRevers first if
    /// inversion is used.
    /// </summary>
    public void setFirstPosition()
    {
      float pillarLimit = 0.0f;

      if (!invertControl)
      {
        pillarLimit = getMaxPillarLimit();
      }
      else
      {
        pillarLimit = getMinPillarLimit();
      }

      Vector2 newPosition = new Vector2(pillarRigidbody.position.x, pillarLimit);
      pillarRigidbody.position = newPosition;
      pillarRigidbody.velocity = Vector2.zero;
    }

    void setFluctuation()
    {
      fluctuationValue += Time.fixedDeltaTime;
      // With period 2 and amplitude 0.2, a value of 0.5 gives sin(pi/2) times 0.2, raising both
      // limits by 0.2.
      _currentPillarFluctuation = Mathf.Sin(fluctuationValue * Mathf.PI * 2 / fluctuationPeriod) * pillarMaxFluctuation;
    }

    float getMaxPillarLimit()
    {
      return (upperPillarLimit + _currentPillarFluctuation);
    }

    float getMinPillarLimit()
    {
      return (lowerPillarLimit + _currentPillarFluctuation);
    }

    public void onFixedUpdate()
    {
      setFluctuation();

      if (_isTouching)
      {
        pillarRigidbody.velocity = (invertControl) ? upperVelocity : lowerVelocity;
      }
      else
      {
        pillarRigidbody.velocity = (invertControl) ? lowerVelocity : upperVelocity;
      }

      // Clamping only while the body moves outward lets it leave a limit as soon as its direction
      // flips.
      if (pillarRigidbody.position.y <= getMinPillarLimit() && pillarRigidbody.velocity.y < 0f || pillarRigidbody.position.y >= getMaxPillarLimit() && pillarRigidbody.velocity.y > 0f)
      {
        float yValue = Mathf.Clamp(pillarRigidbody.position.y, getMinPillarLimit(), getMaxPillarLimit());
        Vector2 fixedPosition = new Vector2(pillarRigidbody.position.x, yValue);

        pillarRigidbody.position = fixedPosition;
        pillarRigidbody.velocity = Vector2.zero;
      }

      // With a duration of 2, one touch keeps the pillar pressed for two steps unless the touch is
      // renewed.
      _touchSustain -= 1;

      if (_touchSustain <= 0)
      {
        _isTouching = false;
      }
    }
  }
}
