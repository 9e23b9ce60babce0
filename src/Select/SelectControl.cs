/*
 * Builds the level-select grid for the current mode. It shows that mode's background, takes the
 * level count from the inspector maximum for the mode, and clones the level prefab once per level
 * into the grid, where each clone sets its own state from its index. The prefab is active only
 * while cloning, so the clones start active.
 */
namespace Select
{
	using BO;
	using BO.Global;
	using Game;

	using UnityEngine;
	using System.Collections.Generic;

	using UnityEngine.UI;
	using DG.Tweening.Core;

	public class SelectControl : MonoBehaviour
	{
		public GameObject gLevelGrid;
		public GameObject gLevelPrefab;

		private List<GameObject> LevelList;

		public int CLASSIC_MODE_MAX;
		public int MOVE_MODE_MAX;
		public int REVERS_MODE_MAX;

		public GameObject[] gModeBG;

		public ScrollRect scroll;
		
		private int iLevelMax;

		void Start ()
		{
			for (int i = 0; i < 3; ++i)
			{
				gModeBG[i].SetActive(false);
			}
			gModeBG[(int)GLOBAL.iMode].SetActive(true);


			switch(GLOBAL.iMode)
			{
				case DEFINE.MODE.CLASSIC:
					iLevelMax = CLASSIC_MODE_MAX;
					break;
				case DEFINE.MODE.MOVE:
					iLevelMax = MOVE_MODE_MAX;
					break;
				case DEFINE.MODE.MODE3:
					iLevelMax = REVERS_MODE_MAX;
					break;
			}


			LevelList = new List<GameObject>();
			gLevelPrefab.SetActive(true);
			for (int i = 0; i < iLevelMax; ++i)
			{
				LevelList.Add(Instantiate(gLevelPrefab, new Vector3(0, 0, 0), Quaternion.identity));
				LevelList[i].transform.SetParent(gLevelGrid.transform);
				LevelList[i].transform.localScale = new Vector3(1, 1, 1);
				LevelList[i].GetComponent<Select.UI.LevelBall>().SetLevelball(i);
			}
			gLevelPrefab.SetActive (false);

			SetCenter ();
		}

		private void SetCenter()
		{
			// Scrolls to the highest unlocked level; e.g. unlocked index 4 with 20 children gives
			// 1 - 5/20 = 0.75, where 1 is the top.
			float fCur = 1.0f - (float)(GLOBAL.iLevel[(int)GLOBAL.iMode] + 1) / (float)scroll.content.childCount;

			scroll.verticalNormalizedPosition = fCur;
		}

		void Update () 
		{

		}
	}
}
