/*
 * Warp obstacle entity that adds nothing to ChaserEntity beyond an empty constructor.
 */
using UnityEngine;

namespace Game.Obstacle
{
	public class ObsWarp : Chaser.ChaserEntity 
	{
		public ObsWarp(){}
	}
}
