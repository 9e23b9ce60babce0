/*
 * Select screen buttons: go back to the lobby, or load the level given by a string id and start
 * the game.
 */
namespace Select.UI
{
	using ELNOVO.Manager;

	using Game;

	using UnityEngine;


	public class SelectScreenCallbacks : MonoBehaviour
	{
		public void moveToLobby()
		{
			SoundMgr.CLICK ();

			Global.SceneControl.reloadLobbyFromSelect();
		}

		public void selectLevel(string _id)
		{
			GameSetupData.Instance.setResource(_id);
			
			Global.SceneControl.lobbyToGame();
		}
	}
}
