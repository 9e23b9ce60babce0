/*
 * On Start, fills the result screen from the last GameResult: the score, a clear or fail title,
 * and the matching button. Clearing the highest unlocked level unlocks the next one, unless it is
 * the mode's last level, in which case button 0 is hidden. Progress is then saved.
 */
namespace Result.UI
{
	using UnityEngine;
	
	using UnityEngine.UI;

	using BO;
	using BO.Global;

	using Game;

	using Data;
	using DG.Tweening;
	using ELNOVO.Manager;

	public class ResultScreenUI : MonoBehaviour
	{
		public Text titleText;
		public Text scoreText;
		public Text bestScoreText;
        
		public GameObject[] gBtns;

		public GameObject newRecordFlag;

		void Start()
		{
			if (Data.GameResult.Last != null)
			{
				scoreText.text = Data.GameResult.Last.score.ToString();
				
				if (Data.GameResult.Last.isCleared == true)
				{
					titleText.text = "LEVEL CLEAR!";
					gBtns[0].SetActive(true);
					
					if (GLOBAL.iSelectLevel == GLOBAL.iLevel[(int)GLOBAL.iMode])
					{
						if (GLOBAL.iLevel[(int)GLOBAL.iMode] + 1 < DEFINE.MAX_LEVEL[(int)GLOBAL.iMode])
							GLOBAL.iLevel[(int)GLOBAL.iMode] += 1;
						else
							gBtns[0].SetActive(false);
					}
				}
				else
				{
					titleText.text = "LEVEL FAILED";
					gBtns[1].SetActive(true);
				}

				DataMgr.Inst.SaveData();
            }
		}
	}
	
}
