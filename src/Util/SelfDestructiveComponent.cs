/*
 * Destroys its GameObject lifeTime seconds after start. A zero or negative lifeTime keeps it
 * alive.
 */
using UnityEngine;

namespace Util {
public class SelfDestructiveComponent : MonoBehaviour {
  public float lifeTime;
  
  void Start() {
    if(lifeTime > 0) {
      Destroy(gameObject, lifeTime);
    }
  }
}
}
