/*
 * Result screen buttons for going back to the lobby, replaying, or moving to the next level.
 * bTouch lets only the first of these taps act, so a quick double tap cannot reload a scene twice.
 * The ranking button only plays a click.
 */
namespace Result.UI
{
	using BO.Global;
	using ELNOVO.Manager;

	using Game;

	using UnityEngine;


	public class ResultScreenCallbacks : MonoBehaviour
	{
		private bool bTouch = false;

		public void moveToSelect()
		{
			if (bTouch)
				return;

			bTouch = true;
			SoundMgr.CLICK ();

			Global.SceneControl.reloadLobby();
		}

		public void replay()
		{
			if (bTouch)
				return;
			
			bTouch = true;
			SoundMgr.CLICK ();
			
			Global.SceneControl.reloadGame();
		}

		public void nextLevel()
		{
			if (bTouch)
				return;

			bTouch = true;
			SoundMgr.CLICK ();

			++GLOBAL.iSelectLevel;
			GameSetupData.Instance.setResource(GLOBAL.iSelectLevel.ToString());

			Global.SceneControl.reloadGame();
		}
		
		public void showRanking()
		{
			SoundMgr.CLICK ();
		}
	}
	
}
