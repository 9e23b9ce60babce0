/*
 * Chooses a random per-step rotation once at start, then applies it on every physics step, giving
 * a constant spin.
 */
using UnityEngine;

namespace Util {
public class SpinRandomizer : MonoBehaviour {
  public Vector3 spinAngleCenter = Vector3.zero;
  public Vector3 spinAngleMinSpread = new Vector3(0,0,5);
  public Vector3 spinAngleMaxSpread = new Vector3(0,0,10);
  private Vector3 _actualSpinAngle;
  
  void Start() {
    // Each axis gets a magnitude between the min and max spread with a coin-flip sign, added to
    // the center. With the defaults, z spins 5 to 10 degrees per step in either direction.
    _actualSpinAngle = new Vector3(
      spinAngleCenter.x + UnityEngine.Random.Range(spinAngleMinSpread.x, spinAngleMaxSpread.x) * ((UnityEngine.Random.Range(0f,1f) < 0.5f) ? -1 : 1),
      spinAngleCenter.y + UnityEngine.Random.Range(spinAngleMinSpread.y, spinAngleMaxSpread.y) * ((UnityEngine.Random.Range(0f,1f) < 0.5f) ? -1 : 1),
      spinAngleCenter.z + UnityEngine.Random.Range(spinAngleMinSpread.z, spinAngleMaxSpread.z) * ((UnityEngine.Random.Range(0f,1f) < 0.5f) ? -1 : 1)
    );
  }
  
  void FixedUpdate() {
    // The angle is applied per FixedUpdate, so the spin speed scales with the fixed timestep rate.
    transform.Rotate(_actualSpinAngle);
  }
}
}
