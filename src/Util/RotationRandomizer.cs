/*
 * Once at start, sets the world rotation to Euler angles chosen at random within plus or minus the
 * spread around the center on each axis.
 */
using UnityEngine;

namespace Util {
public class RotationRandomizer : MonoBehaviour {
  public Vector3 rotationCenter = Vector3.zero;
  public Vector3 rotationSpread = new Vector3(0,0,180);
  
  void Start () {
    // With the defaults, x and y stay at 0 and z lands anywhere between -180 and 180 degrees.
    Vector3 _actualRotation = new Vector3(
      rotationCenter.x + UnityEngine.Random.Range(-rotationSpread.x, rotationSpread.x),
      rotationCenter.y + UnityEngine.Random.Range(-rotationSpread.y, rotationSpread.y),
      rotationCenter.z + UnityEngine.Random.Range(-rotationSpread.z, rotationSpread.z)
    );
    transform.rotation = Quaternion.Euler(_actualRotation);
  }
}
}
