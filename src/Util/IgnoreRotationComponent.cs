/*
 * Resets world rotation to identity every frame, undoing any rotation inherited from parents.
 */
using UnityEngine;

namespace Util {
public class IgnoreRotationComponent : MonoBehaviour {
  void Update() {
    transform.rotation = Quaternion.identity;
  }
}
}
