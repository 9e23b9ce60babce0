/*
 * Extends the delayed destroy so that every cached child particle system stops emitting before the
 * object goes.
 */
using UnityEngine;

namespace Game.FX {
public class FusedParticle : FusedObject {
  ParticleSystem[] _particles;
  
  void Awake() {
    // Particle systems are collected once here, so children added later are not stopped.
    _particles = base.gameObject.GetComponentsInChildren<ParticleSystem>();
  }
  
  public override void destroyIn(float _fuseTime) {
    foreach(ParticleSystem _p in _particles) {
      stopParticle(_p);
    }
    base.destroyIn(_fuseTime);
  }
  
  private void stopParticle(ParticleSystem _p) {
    ParticleSystem.EmissionModule _e = _p.emission;
    // The rate curve is a struct copy, so it is zeroed and then assigned back.
    ParticleSystem.MinMaxCurve _r = _e.rate;
    
    _r.constantMin = 0;
    _r.constantMax = 0;
    
    _e.rate = _r;
  }
}
}
