/*
 * A trap entity that arms itself and plays its rise animation on SetTrap, reports that armed state
 * through RemoveCheck, and on RemoveRoad plays its crash sound and animation only the first time.
 */
using UnityEngine;

using BO.Global;
using ELNOVO.Manager;

namespace Game.Obstacle
{
	public class ObsTrap : Chaser.ChaserEntity 
	{
		public Animator Trapani = null;
		bool bArmed = false;
		bool bClash = false;

		void Start()
		{
			bArmed = false;
			bClash = false;			
		}
		public void SetTrap()
		{
			bArmed = true;
			Debug.Log("CheckTrap");
			Trapani.Play("ani_trap_Up");
		}

		public bool RemoveCheck()
		{
			return bArmed;
		}

		public void RemoveRoad()
		{
			// This flag alone limits the crash to one run; it does not depend on whether the trap
			// is armed.
			if(bClash == true)
				return;

			bClash = true;
			SoundMgr.Inst.PlaySFX(SOUND.SFX_TRAP);

			Trapani.Play("ani_trap_Crash");
		}
	}
}
