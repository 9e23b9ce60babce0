/*
 * A lazily created singleton of play statistics, stored with ES2 in savedData.sav. The first
 * access to Instance runs the constructor, which fills the fields from the file. On a first run it
 * creates a client ID and saves at once instead. Each on* method raises a counter and rewrites the
 * whole file.
 */
using System;
using UnityEngine;

namespace Data
{
    public class SavedData
    {
        public long bestScore;
        public bool seenTutorial = false;
        public int executionCount = 0;
        public int playStartCount = 0;
        public int playFinishCount = 0;
        private static SavedData _instance;
        private const string KEY_SAVE = "savedData.sav";
        /// <summary>
        /// Stays -1 only until load either reads the stored value or generates a new one.
        /// </summary>
        public long clientID = -1;

        public SavedData()
        {
            load();
        }

        public static SavedData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SavedData();
                }
                return _instance;
            }
            private set
            {
                
            }
        }

        void load()
        {
            ES2.Init();
            if (ES2.Exists(KEY_SAVE))
            {
                // Fills this object in place, so the instance being built by the constructor
                // receives the stored values.
                ES2.Load<SavedData>(KEY_SAVE, this);
                Debug.Log("Loaded self from disk");
                Debug.Log("Best score: " + bestScore);
                Debug.Log("Execution count: " + executionCount);
                Debug.Log("Play starts: " + playStartCount);
                Debug.Log("Play finishes: " + playFinishCount);
            } else {
                //client id - time(as ms) * 10000 + 0 ~ 9999 random
                clientID = (DateTime.Now.ToFileTimeUtc()/10000L) * 10000L + UnityEngine.Random.Range(0, 10000);

                Debug.Log("Created new data");
                save();
            }
            Debug.Log("Client ID: " + clientID);
        }

        void save()
        {
            ES2.Save<SavedData>(this, KEY_SAVE);
            Debug.Log("Saved self to disk");
        }
        

        public void onAppLaunch()
        {
            executionCount++;
            save();
        }

        public void onGameStart()
        {
            playStartCount++;
            save();
        }

        public void onGameOver(GameResult _result)
        {
            // Only a strictly higher score replaces the best; the int score is widened to long to
            // compare.
            if (_result.score > bestScore)
            {
                bestScore = _result.score;
            }

            // Counted whether or not the score is a new best.
            playFinishCount++;
            save();
        }
    }
}
