/*
 * At start, sets the local scale to the reciprocal of the parent's local scale, cancelling the
 * parent's scaling per axis.
 */
using UnityEngine;

namespace Util {
public class IgnoreParentScaleComponent : MonoBehaviour {
  void Start() {
    if(transform.parent != null) {
      transform.localScale = inverseVector(transform.parent.localScale);
    }
  }
  
  private Vector3 inverseVector(Vector3 _input) {
    Vector3 _result = Vector3.one;
    
    // Zero axes stay at 1 to avoid dividing by zero. For example, a parent of (2,0,4) gives
    // (0.5,1,0.25).
    if(_input.x != 0) {
      _result.x = 1 / _input.x;
    }
    if(_input.y != 0) {
      _result.y = 1 / _input.y;
    }
    if(_input.z != 0) {
      _result.z = 1 / _input.z;
    }
    
    return _result;
  }
}
}
