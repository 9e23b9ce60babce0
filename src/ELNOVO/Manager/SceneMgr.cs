/*
 * Switches Unity scenes by index and keeps GLOBAL's scene indices and the background music in
 * step. ChangeScene runs OpenScene, which resets popup and time-scale state and starts
 * LoadNewScene. That coroutine begins the async load, picks the new BGM and records the indices at
 * once, then waits for the load to finish; CurrentProgress and GetProgress read the same
 * AsyncOperation.
 */
using BO.Global;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ELNOVO.Manager
{
    public class SceneMgr : MonoBehaviour
    {
        public static SceneMgr Inst = null;

        private AsyncOperation async;
        private void Awake()
        { 
            Inst = this;
            Init(); 
        }
        public void Init()
        {
            GLOBAL.CurrentSceneIdx = DEFINE.SCENE.FIRST;
        }
        public void PlayLoading(bool bShow)
        {
        }

        public void ChangeScene(DEFINE.SCENE state)
        {
            CloseScene();
            OpenScene(state);
        }

        void CloseScene()
        {
            switch (GLOBAL.CurrentSceneIdx)
            {
                case DEFINE.SCENE.NONE: break;
                case DEFINE.SCENE.FIRST: break;

                case DEFINE.SCENE.GAME1: break;
                case DEFINE.SCENE.GAME2: break;
                case DEFINE.SCENE.GAME3: break;

            }
        }

        void OpenScene(DEFINE.SCENE state)
        {
            // Music stops only when moving to a different scene; reloading the current one, say
            // GAME1 to GAME1, keeps the BGM playing.
            if (state != GLOBAL.CurrentSceneIdx)
                SoundMgr.Inst.StopBGM();

            GLOBAL.bPopupShow = false;
            // Resets time scale to 1, so a scene left paused or slowed does not carry that into
            // the next one.
            Time.timeScale = 1.0f;

            StartCoroutine(LoadNewScene(state));
        }

        IEnumerator LoadNewScene(DEFINE.SCENE state)
        {
            async = SceneManager.LoadSceneAsync(DEFINE.SCENE_NAME[(int)state]);
            async.allowSceneActivation = true;

            GLOBAL.bTouch = true;

            if (state != GLOBAL.CurrentSceneIdx)
            {
                switch (state)
                {
                    case DEFINE.SCENE.LOBBY: SoundMgr.Inst.PlayBGM(SOUND.BGM_LOBBY); break;
                    case DEFINE.SCENE.GAME1: SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME1); break;
                    case DEFINE.SCENE.GAME2: SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME2); break;
                    case DEFINE.SCENE.GAME3: SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME3); break;

                }
            }

            // The indices change as soon as the load starts, not when it completes, so code
            // reading CurrentSceneIdx during loading already sees the target.
            GLOBAL.PreviousSceneIdx = GLOBAL.CurrentSceneIdx;
            GLOBAL.CurrentSceneIdx = state;

            while (!async.isDone)
            {
                yield return null;
            }
        }
        public float CurrentProgress()
        {
            // Returns 0 before any load has started, while async is still null.
            if (async == null) return 0.0f;

            return async.progress;
        }
        public string GetProgress()
        {
            // Throws if no load has started, because async is still null. Example: progress 0.9
            // shows as "Loading...100%", and so does 1.0.
            return "Loading..." + (Mathf.Min(async.progress + 0.1f, 1f) * 100).ToString("F0") + "%";
        }


    }
}
