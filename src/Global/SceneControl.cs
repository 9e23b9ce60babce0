/*
 * A persistent Unity component that drives the scene changes between the lobby, select, game and
 * result scenes. Start copies the inspector scene names into static properties and keeps the
 * object alive across loads. The static entry points run coroutines on that instance and return
 * false if Start has not run yet. Each path shows sceneLoadBlocker, waits in real time, and
 * unloads scenes and adds new ones additively on top of the lobby. It then sets the active scene
 * and hides the blocker. Several paths also find the LobbyControl object by name and switch its
 * button set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Lobby;

namespace Global
{
    public class SceneControl : MonoBehaviour
    {
        /// <summary>
        /// Set only by Start; while null, every static entry point returns false without loading
        /// anything.
        /// </summary>
        private static SceneControl Instance;
        /// <summary>
        /// These four stay null until Start copies the inspector fields below into them.
        /// </summary>
        public static string LOBBY_SCENE { get; private set; }
        public static string GAME_SCENE { get; private set; }
        public static string RESULT_SCENE { get; private set; }
        public static string SELECT_SCENE { get; private set; }
        public string lobbyScene;
		public string gameScene;
		public string resultScene;
		public string selectScene;
        /// <summary>
        /// Activated when a transition begins and deactivated when it ends; every use is
        /// null-checked, so it may be left unassigned.
        /// </summary>
        public GameObject sceneLoadBlocker;
        /// <summary>
        /// Seconds of real time each transition waits before unloading or loading; load to
        /// SELECT_SCENE waits a fixed 0.4 s instead.
        /// </summary>
        public float sceneMovementLockTime = .2f;

        void Start()
        {
        	Instance = this;
            // Keeps this coroutine host alive when load replaces scenes with LoadSceneMode.Single.
            DontDestroyOnLoad(gameObject);

			LOBBY_SCENE = lobbyScene;
            GAME_SCENE = gameScene;
            RESULT_SCENE = resultScene;
            SELECT_SCENE = selectScene;
        }

		/**
		 * lobby to game, game to result, result to game scene change
		 */
		public static bool load(string _sceneName, LoadSceneMode _mode = LoadSceneMode.Single)
        {
            if (Instance != null)
            {
            	bool bDelay = false;
            	// Only SELECT_SCENE and RESULT_SCENE targets turn the lobby buttons off, and only
            	// SELECT_SCENE also gets the longer 0.4 s wait.
            	if(_sceneName == SELECT_SCENE || _sceneName == RESULT_SCENE) {
            		if(_sceneName == SELECT_SCENE) {
            			bDelay = true;
            		}
            		// The object is looked up by name on each call; if it or its LobbyControl
            		// component is missing, the step is skipped.
            		var lobbyControlObj = GameObject.Find("LobbyControl");
        			if (lobbyControlObj != null) {
        				LobbyControl lobbyControl = lobbyControlObj.GetComponent<LobbyControl>();
        				if (lobbyControl != null) {
		                	lobbyControl.ToggleBtnSet(false);
        				}
        			}
            	}

            	if (Instance.sceneLoadBlocker != null) {
		        	Instance.sceneLoadBlocker.SetActive(true);
		        }
                // Returning true means the coroutine was started, not that the scene has finished
                // loading.
                Instance.StartCoroutine(loadScene(_sceneName, _mode, bDelay));
                return true;
            }
            else
            {
                return false;
            }
        }

        private static IEnumerator loadScene(string _sceneName, LoadSceneMode _mode = LoadSceneMode.Single, bool _bDelay = false)
        {
        	if (_bDelay) {
				// WaitForSecondsRealtime ignores Time.timeScale, so the delay still elapses while
				// the game is paused.
				yield return new WaitForSecondsRealtime(.4f);
        	} else {
				yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
        	}
            // Yielding the AsyncOperation resumes the coroutine only after the load has completed.
            yield return SceneManager.LoadSceneAsync(_sceneName, _mode);
            if (_mode == LoadSceneMode.Additive)
            {
                // An additively loaded scene is not made active by itself; without this, new
                // objects and scene settings would still follow the previous active scene.
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(_sceneName));
            }

            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
            yield break;
        }

        /**
         * lobby to game scene
         */
        public static bool lobbyToGame()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                // The whole sequence runs in lobbyToGameScene; the blocker stays up until that
                // coroutine ends.
                Instance.StartCoroutine(lobbyToGameScene());
                return true;
            }
            else
            {
                return false;
            }
        }

        private static IEnumerator lobbyToGameScene()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            // Select is removed before the game is added, so the game sits directly over the
            // lobby.
            yield return SceneManager.UnloadSceneAsync(SELECT_SCENE);
            yield return SceneManager.LoadSceneAsync(GAME_SCENE, LoadSceneMode.Additive);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(GAME_SCENE));

            var lobbyControlObj = GameObject.Find("LobbyControl");
            if (lobbyControlObj != null) {
                LobbyControl lobbyControl = lobbyControlObj.GetComponent<LobbyControl>();
                if (lobbyControl != null) {
                    // Switches back on the buttons that load turns off when moving to SELECT_SCENE
                    // or RESULT_SCENE.
                    lobbyControl.ToggleBtnSet(true);
                }
            }

            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
            yield break;
        }

        /**
         * result to game scene
         */
        public static bool reloadGame()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(reloadGameScene());
                return true;
            }
            else
            {
                return false;
            }
        }

        private static IEnumerator reloadGameScene()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            // Both result and the old game are unloaded before a new copy of the game scene is
            // loaded, so play restarts from the scene's initial state.
            yield return SceneManager.UnloadSceneAsync(RESULT_SCENE);
            yield return SceneManager.UnloadSceneAsync(GAME_SCENE);
            yield return SceneManager.LoadSceneAsync(GAME_SCENE, LoadSceneMode.Additive);
            // This runs after the load has finished, because GetSceneByName only finds loaded
            // scenes.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(GAME_SCENE));

            var lobbyControlObj = GameObject.Find("LobbyControl");
            if (lobbyControlObj != null) {
                LobbyControl lobbyControl = lobbyControlObj.GetComponent<LobbyControl>();
                if (lobbyControl != null) {
                    lobbyControl.ToggleBtnSet(true);
                }
            }
            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
            yield break;
        }

        /**
         * result to lobby scene
         */
        public static bool reloadLobby()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(reloadLobbyScene());
                return true;
            }
            else
            {
                return false;
            }
        }

        private static IEnumerator reloadLobbyScene()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            yield return SceneManager.UnloadSceneAsync(RESULT_SCENE);
            yield return SceneManager.UnloadSceneAsync(GAME_SCENE);
            // Nothing is loaded here; the lobby scene beneath the removed scenes is made active
            // again.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(LOBBY_SCENE));

            var lobbyControlObj = GameObject.Find("LobbyControl");
            if (lobbyControlObj != null) {
                LobbyControl lobbyControl = lobbyControlObj.GetComponent<LobbyControl>();
                if (lobbyControl != null) {
                    lobbyControl.ToggleBtnSet(true);
                    // The lobby paths also call playShowTween and SetMode, which the game paths do
                    // not.
                    lobbyControl.playShowTween();
                    lobbyControl.SetMode();
                }
            }
            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
            yield break;
        }

        /**
         * result to pica select scene
         */
        public static bool reloadSelect()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(reloadSelectScene());
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads SELECT_SCENE again over the lobby, since lobbyToGame unloaded it, and makes it
        /// active. The lobby buttons are left as they are.
        /// </summary>
        private static IEnumerator reloadSelectScene()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            // Same teardown as reloadGameScene, but select replaces the game as the scene added on
            // top.
            yield return SceneManager.UnloadSceneAsync(RESULT_SCENE);
            yield return SceneManager.UnloadSceneAsync(GAME_SCENE);
            yield return SceneManager.LoadSceneAsync(SELECT_SCENE, LoadSceneMode.Additive);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(SELECT_SCENE));

            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
            yield break;
        }

        /**
         * select to lobby scene
         */
        public static bool reloadLobbyFromSelect()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(reloadLobbySceneFromSelect());
                return true;
            }
            else
            {
                return false;
            }
        }

        private static IEnumerator reloadLobbySceneFromSelect()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            // Only SELECT_SCENE is unloaded on this path before the lobby is made active.
            yield return SceneManager.UnloadSceneAsync(SELECT_SCENE);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(LOBBY_SCENE));

            var lobbyControlObj = GameObject.Find("LobbyControl");
            if (lobbyControlObj != null) {
                LobbyControl lobbyControl = lobbyControlObj.GetComponent<LobbyControl>();
                if (lobbyControl != null) {
                    // The same three calls as reloadLobbyScene, run after the select scene has
                    // been removed.
                    lobbyControl.ToggleBtnSet(true);
                    lobbyControl.playShowTween();
                    lobbyControl.SetMode();
                }
            }
            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
            yield break;
        }
    }
}
