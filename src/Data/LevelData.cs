/*
 * A per-level Unity component holding inspector-set water height limits, ballStartX and paddlIdx;
 * it has no logic.
 */
using UnityEngine;

namespace Data
{
    public class LevelData : MonoBehaviour
    {
		public float maxWaterHeight = 4f;
		public float minWaterHeight = -5f;
    	public float maxWaterHeight_R;
		public float minWaterHeight_R;
		public float ballStartX;
		public int paddlIdx;
	}
}
