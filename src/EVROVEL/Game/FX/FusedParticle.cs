/*
 * Stops every particle system under the object from emitting, then schedules the object's
 * destruction, so particles already emitted can finish while no new ones appear.
 */
using UnityEngine;

namespace EVROVEL.Game.FX
{
	public class FusedParticle : FusedObject
	{
		private ParticleSystem[] _particles;

		public FusedParticle ()
		{

		}

		private void Awake ()
		{
			// Collected once here, so particle systems added after Awake are not stopped by
			// destroyIn.
			_particles = gameObject.GetComponentsInChildren<ParticleSystem> ();
		}

		public override void destroyIn (float _fuseTime)
		{
			foreach (ParticleSystem particle in _particles) {
				stopParticle (particle);
			}
		
			base.destroyIn (_fuseTime);
		}

		private void stopParticle (ParticleSystem _p)
		{
			ParticleSystem.EmissionModule _em;
			ParticleSystem.MinMaxCurve _emRate;

			_em = _p.emission;
		
			_emRate = _em.rate;
			_emRate.constantMin = 0;
			_emRate.constantMax = 0;

			// MinMaxCurve is a struct, so the zeroed copy has to be assigned back to the emission
			// rate for it to take effect.
			_em.rate = _emRate;
		}

	}

}
