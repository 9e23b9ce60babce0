/*
 * Runs one level from start to result. On Start it finds any unassigned pillars by name, loads the
 * level object through GameSetupData, and applies its water heights to the pillars, paddle and
 * ball. While play is active, touches are routed to a pillar by the side of the screen they land
 * on. Players and obstacles report through the static gameOver and checkForGameClear wrappers,
 * which reach the running instance via Instance. Whichever of loss or clear comes first sets
 * _isPlaying to false, records the result, loads the result scene additively and later shows the
 * fail or clear popup, so the other cannot run afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using ELNOVO.Manager;
using BO.Global;
using Data;
using Common.Popup;

namespace Game {

public class GameControl : MonoBehaviour {

    /// <summary>
    /// Assigned in Start; until then the static wrappers ignore calls and isPlaying returns false.
    /// </summary>
    public static GameControl Instance;

    public PillarControl leftPillar;
    public PillarControl rightPillar;

    public Transform levelContainer;
    public Transform levelUIContainer;

    public PlayerBehavior ball;
    public GameObject[] paddle;
    
    List<ItemBehavior> listItem;
    List<ObstacleBehavior> listObs;

    public GameObject gItemContainer;
    
    float _startingTime;
    /// <summary>
    /// Number of ItemBehavior children in the level object; the level clears once the point count
    /// reaches it.
    /// </summary>
    public int _itemsToGet;
    public int currentPoint;

    /// <summary>
    /// Starts true and is only ever set to false, which stops touch input and prevents a second
    /// result from being recorded.
    /// </summary>
    bool _isPlaying = true;

    public Text tDuck;
    public Text tLv;

    void Start () {
        Instance = this;

        Debug.Log("Game Start");
        // Reset here at level start; ShowPopup sets it to true when the level ends.
        TELLAVEL.Global.scGlobal.bGameEnd = false;

        if(leftPillar == null) {
            GameObject _pillarObj = GameObject.Find("LeftPillar");
            if(_pillarObj != null) {
                leftPillar = _pillarObj.GetComponent<PillarControl>();
            }
        }

        if(rightPillar == null) {
            GameObject _pillarObj = GameObject.Find("RightPillar");
            if(_pillarObj != null) {
                rightPillar = _pillarObj.GetComponent<PillarControl>();
            }
        }

        SavedData.Instance.onGameStart();
        parseSetupObject();

        _startingTime = Time.time;

        PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_LEVEL, false);
    }

    void showDuckCnt(int _cnt) {
        tDuck.text = _cnt.ToString();
    }

    void showLv() {
        tLv.text = "Level " + (GLOBAL.iSelectLevel+1).ToString();
    }

    /// <summary>
    /// Both pillars are stepped from here on every physics tick, left before right.
    /// </summary>
    void FixedUpdate () {
        leftPillar.onFixedUpdate();
        rightPillar.onFixedUpdate();
    }
    
    private void parseSetupObject() {
        Debug.Log("parseSetupObject");
        GameObject _levelObject = GameSetupData.Instance.getResource(levelContainer, levelUIContainer);
        
        if(_levelObject != null) {
            LevelData _l = _levelObject.GetComponent<LevelData>();

            if(_l != null) {
                if(leftPillar != null) {
                    leftPillar.lowerPillarLimit = _l.minWaterHeight;
                    leftPillar.upperPillarLimit = _l.maxWaterHeight;
                    leftPillar.setRevers();
                    leftPillar.setFirstPosition();
                }

                if(rightPillar != null) {
                    // A right-side limit of zero falls back to the left value. For example,
                    // minWaterHeight_R 0 with minWaterHeight 2 gives a lower limit of 2.
                    rightPillar.lowerPillarLimit = _l.minWaterHeight_R == 0 ? _l.minWaterHeight : _l.minWaterHeight_R;
                    rightPillar.upperPillarLimit = _l.maxWaterHeight_R == 0 ? _l.maxWaterHeight : _l.maxWaterHeight_R;
                    rightPillar.setRevers();
                    rightPillar.setFirstPosition();
                }

                // Start height is the top of the water range normally and the bottom when
                // GLOBAL.bRevers is set. With maxWaterHeight 3, the paddle goes to 3.8 and the
                // ball to 4.3.
                float _fStartY = 0f;
                if(!GLOBAL.bRevers) {
                    _fStartY = _l.maxWaterHeight;
                }
                else {
                    _fStartY = _l.minWaterHeight;
                }

                Debug.Log("_l.paddlIdx : " + _l.paddlIdx);
                // paddlIdx picks which paddle object to enable, so it must be a valid index into
                // paddle.
                paddle[_l.paddlIdx].SetActive(true);
                paddle[_l.paddlIdx].GetComponent<GamePaddle>().SetFirstPosition(_fStartY + 0.8f);

                ball.SetFirstPosition(_l.ballStartX, _fStartY + 1.3f);
            }
            
            // The item and obstacle lists are only built when a level object was returned.
            listItem = new List<ItemBehavior>();
            ItemBehavior[] _items = _levelObject.GetComponentsInChildren<ItemBehavior>();
            // Sets the duck display to the full item count before any pickup.
            _itemsToGet = _items.Length;
            showDuckCnt(_itemsToGet);
            for(int i=0 ; i<_itemsToGet ; i++) {
                listItem.Add(_items[i]);
            }

            listObs = new List<ObstacleBehavior>();
            ObstacleBehavior[] _obs = _levelObject.GetComponentsInChildren<ObstacleBehavior>();
            for(int i=0 ; i<_obs.Length ; i++) {
                listObs.Add(_obs[i]);
            }

            showLv();
        }
    }

    /// <summary>
    /// Moves the reference point for the play time recorded at the end of the level.
    /// </summary>
    public void resetStartTime() {
        _startingTime = Time.time;
    }

    public void onTouchInput(Vector3 _worldPos) {
        if(_isPlaying) {
            PillarControl _p = getPillarByPosition(_worldPos);
            _p.onTouchInput();
        }
    }

    private PillarControl getPillarByPosition(Vector3 _worldPos) {
        // A touch at x exactly 0 goes to the left pillar.
        return (_worldPos.x > 0f)?rightPillar:leftPillar;
    }

    private void doGameOver(PlayerBehavior _player, bool _killedByCollision) {
        if(_isPlaying) {
            _isPlaying = false;
            _player.processDeath();

            // A loss records the player's score with the clear flag false and the time since start
            // or the last resetStartTime.
            GameResult.recordLastGame("LV_CODE", _player.score, false, Time.time - _startingTime);
            SavedData.Instance.onGameOver(GameResult.Last);

            gItemContainer.SetActive(false);
            Global.SceneControl.load(Global.SceneControl.RESULT_SCENE, LoadSceneMode.Additive);
            SoundMgr.SFX("game_over");

            Debug.Log("GAME OVER");
            Debug.Log(GameResult.Last);

            StartCoroutine(ShowPopup(0));
        }
    }

    /// <summary>
    /// Receives the player's running score after each pickup.
    /// </summary>
    private void onCheckForGameClear(int _currentPoint) {
        currentPoint = _currentPoint;

        // Items and obstacles whose objects have been destroyed compare equal to null in Unity and
        // are skipped.
        for(int i=0 ; i<_itemsToGet ; i++) {
            if(listItem[i] != null) {
                listItem[i].SetActivation(_currentPoint);
            }
        }
        for(int i=0 ; i<listObs.Count ; i++) {
            if(listObs[i] != null) {
                listObs[i].SetActivation(_currentPoint);
            }
        }

        // Shows the ducks still to collect. For example, 5 items and 3 points shows 2.
        showDuckCnt(_itemsToGet - _currentPoint);

        // Uses >= so a score that passes the item count still clears the level.
        if(_currentPoint >= _itemsToGet) {
            if(_isPlaying) {
                _isPlaying = false;

                GameResult.recordLastGame("LV_CODE", _currentPoint, true, Time.time - _startingTime);
                SavedData.Instance.onGameOver(GameResult.Last);

                gItemContainer.SetActive(false);
                Global.SceneControl.load(Global.SceneControl.RESULT_SCENE, LoadSceneMode.Additive);
                Debug.Log("GAME CLEAR");
                StartCoroutine(ShowPopup(1));
                SoundMgr.SFX("clear");
            }
        }
    }

    /// <summary>
    /// A type of 0 shows the fail popup and any other value shows the clear popup, 1.55 seconds
    /// after bGameEnd is set.
    /// </summary>
    IEnumerator ShowPopup(int _iType) {
        TELLAVEL.Global.scGlobal.bGameEnd = true;

        yield return new WaitForSeconds(1.55f);

        if(_iType == 0) {
            PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_LEVEL_FAIL, false);
        }
        else {
            PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_LEVEL_CLEAR, false);
        }
    }

    /* exposed static */

    public static void gameOver(PlayerBehavior _player, bool _killedByCollision) {
        if(Instance != null) {
            Instance.doGameOver(_player, _killedByCollision);
        }
    }

    public static void checkForGameClear(int _currentPoint) {
        if(Instance != null) {
            Instance.onCheckForGameClear(_currentPoint);
        }
    }

    /// <summary>
    /// Returns false while no instance exists.
    /// </summary>
    public static bool isPlaying() {
        if(Instance != null) {
            return Instance._isPlaying;
        }
        return false;
    }


}

}
