/*
 * Button handlers that load the lobby scene or reload the game scene, each replacing all loaded
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Global;

namespace Game.Chaser
{
	public class GameUICallbacks : MonoBehaviour
	{
		public void backToTitle()
		{
			SceneControl.load (SceneControl.LOBBY_SCENE, LoadSceneMode.Single);
		}

		public void replayGame()
		{
			SceneControl.load (SceneControl.GAME_SCENE, LoadSceneMode.Single);
		}
	}
}
