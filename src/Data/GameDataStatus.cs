/*
 * A lazily created singleton that restores sound settings from the ES2 file soundSettings.cfg into
 * SoundMgr.Inst and writes them back on request. init calls readFromSavedData, which loads the
 * file if it exists and then counts one app launch through SavedData.Instance. That first use of
 * SavedData.Instance creates the SavedData object and loads it from disk. When SoundMgr.Inst is
 * null the sound steps are skipped, but the launch is still counted.
 */
using UnityEngine;

namespace Data
{
    //Should only contain persistent game data for things that can be retrieved/reset immediately. 
    public class GameDataStatus {
        private static GameDataStatus _instance;

        public static GameDataStatus Instance
        {
            get
            {
                if (_instance == null) {
                    _instance = new GameDataStatus();
                }
                return _instance;
            }
            // The setter is empty, so assigning Instance does nothing; only the getter ever sets
            // _instance.
            private set
            {
                
            }
        }

        public GameDataStatus() {
        }

        public void init() {
            Debug.Log("GameDataStatus init");

            readFromSavedData();
        }

        //Loads the saved sound settings, then counts the app launch.
        public void readFromSavedData() {
            Debug.Log("readFromSavedData 0");
            if(ELNOVO.Manager.SoundMgr.Inst != null) {
                Debug.Log("readFromSavedData 1");
                ELNOVO.Manager.SoundSettings tSoundSettings = null;
                if (ES2.Exists("soundSettings.cfg"))
                {
                    Debug.Log("readFromSavedData 2");
                    tSoundSettings = ES2.Load<ELNOVO.Manager.SoundSettings>("soundSettings.cfg");
                    Debug.Log("Loaded sound settings");
                } else {
                    Debug.Log("Sound settings not found");
                }
                // When no file exists, Init receives null.
                ELNOVO.Manager.SoundMgr.Inst.Init(tSoundSettings);
            }

            // Each call raises executionCount and saves, so calling init twice counts two
            // launches.
            SavedData.Instance.onAppLaunch();
        }

        public void saveSoundSettings() {
            if(ELNOVO.Manager.SoundMgr.Inst != null) {
                if(ELNOVO.Manager.SoundMgr.Inst.settings != null) {
                    // Writes under the same file name that readFromSavedData reads back.
                    ES2.Save(ELNOVO.Manager.SoundMgr.Inst.settings, "soundSettings.cfg");
                    Debug.Log("Saved sound settings");
                } else {
                    Debug.Log("Sound settings was null, save failed");
                }
            }
        }
    }
}
