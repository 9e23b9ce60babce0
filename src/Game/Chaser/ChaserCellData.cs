/*
 * Scene cell component that lists its neighbor cells and holds the current inhabitant.
 */
using UnityEngine;

namespace Game.Chaser
{
	public class ChaserCellData : MonoBehaviour {
		
		public ChaserCellData[] neighbors;
		
		[HideInInspector]
		public ChaserEntity inhabitant;
	}
}
