/*
 * Destroys its own GameObject after a delay. Subclasses override destroyIn to act first.
 */
using UnityEngine;
using System;

namespace Game.FX {
public class FusedObject : MonoBehaviour {
  public float fuseTime = 1f;
  
  public virtual void destroyIn(float _fuseTime) {
    UnityEngine.Object.Destroy(base.gameObject, _fuseTime);
  }
}
}
