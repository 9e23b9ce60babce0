/*
 * One level entry in the select grid. Its index is compared with the mode's unlocked level: a
 * later level shows locked state 2 and ignores taps, the unlocked level shows state 1, and earlier
 * levels show state 0. Each label shows the index plus one. Tapping a playable entry selects it,
 * loads its resources and starts the game.
 */
namespace Select.UI
{
	using BO;
	using BO.Global;
	using ELNOVO.Manager;

	using Game;

	using UnityEngine;
	using UnityEngine.UI;

	using Global;

	public class LevelBall : MonoBehaviour 
	{
		public GameObject[] gState;
		public Text[] tLevel;
		
		private int iIdx;
		private bool bAble;

		
		public void SetLevelball(int _iIdx)
		{
			iIdx = _iIdx;

			if(iIdx > GLOBAL.iLevel[(int)GLOBAL.iMode])
			{
				gState[2].SetActive(true);
				tLevel[2].text = (iIdx+1).ToString();
				bAble = false;
			}
			else if(iIdx == GLOBAL.iLevel[(int)GLOBAL.iMode])
			{
				gState[1].SetActive(true);
				tLevel[1].text = (iIdx+1).ToString();
				bAble = true;
			}
			else
			{
				gState[0].SetActive(true);
				tLevel[0].text = (iIdx+1).ToString();
				bAble = true;
			}
		}
	
		public void selectLevel()
		{
			if (!bAble)
				return;

			SoundMgr.CLICK ();
			
			GLOBAL.iSelectLevel = iIdx;
			Debug.Log("selectLevel : " + GLOBAL.iSelectLevel);
			GameSetupData.Instance.setResource(iIdx.ToString());
			
			SceneControl.lobbyToGame();
		}
		
	}
}
