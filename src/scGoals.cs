/*
 * Builds and refreshes the in-game goal panel of up to four slots. Each color with a required
 * count gets a slot, and a level target other than None adds one more. init lays out the slots,
 * loads an icon prefab for each, writes the starting "done / required" text and records each
 * slot's key in strGoalType. CheckGoals later recomputes the same counts, mirrors them into
 * scGlobal.iInGameGoals and marks finished slots with a check. The slot index ties together
 * strGoalType, IsClear, _gGoals, _gText, _gCheck and _gImage, and reset clears them so init can
 * run again.
 */
using UnityEngine;
using ELNOVO.Manager;
using Util;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

using TELLAVEL.Global;

public class scGoals : MonoBehaviour {

    /// <summary>
    /// Awake, reset and init index the slot arrays 0–3, so _gGoals, _gCheck and _gText need at
    /// least four entries.
    /// </summary>
    public GameObject[] _gGoals;
    public int vColorCount;

    public int    vGoalCount;

    /// <summary>
    /// Both arrays are indexed by vGoalCount − 1 for the first slot's position and the gap, giving
    /// each layout of 1–4 goals its own start and spacing; vStartPosition[i] also supplies the y
    /// and z of later slots.
    /// </summary>
    public Vector3[] vStartPosition;
    public float[] vSpace;

    /// <summary>
    /// Indices into the per-color count arrays for the colors that are goals, in slot order.
    /// </summary>
    public List<int>     vColorID;

    /// <summary>
    /// Per slot, the key used in scGlobal.iInGameGoals: a chip type name for colors, or Jelly,
    /// SugarDrop or Light.
    /// </summary>
    public List< string > strGoalType;
    /// <summary>
    /// Per slot, whether completion has already been shown, so the sound and effect play once.
    /// </summary>
    public List< bool > IsClear;
    public GameObject[] _gCheck;
    public GameObject[] _gImage;
    public GameObject[] _gText;

    /// <summary>
    /// Starting totals counted in init and used as the required amounts for the Jelly and Light
    /// goals.
    /// </summary>
    public int JellyTotalCount = 0;
    public int LightTotalCount = 0;

    void Start () {
	}
	
	void Update () {
	}

    /// <summary>
    /// Hides every slot part and creates the empty lists and global dictionary that init appends
    /// to.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < 4; i++)
        {
            _gGoals[i].SetActive(false);
            _gCheck[i].SetActive(false);
            _gText[i].SetActive(false);
        }

        _gImage = new GameObject[4];

        vColorID = new List<int>();

        strGoalType = new List<string>();
        IsClear = new List<bool>();

        scGlobal.iInGameGoals = new Dictionary<string, int>();

    }

    /// <summary>
    /// Returns the panel to the state Awake leaves, destroying previously loaded icons, so init can
    /// run again without the dictionary already holding its keys.
    /// </summary>
    public void reset()
    {
        vGoalCount = 0;

        for (int i = 0; i < 4; i++)
        {
            _gGoals[i].SetActive(false);
            _gCheck[i].SetActive(false);
            _gText[i].SetActive(false);
        }

        if ( _gImage != null )
        {
            for (int i = 0; i < _gImage.Length; i++)
                DestroyObject(_gImage[i]);
        }
        _gImage = new GameObject[4];

        if ( vColorID != null )
            vColorID.Clear();
        vColorID = new List<int>();

        if ( strGoalType != null )
            strGoalType.Clear();
        strGoalType = new List<string>();

        if ( IsClear != null )
            IsClear.Clear();
        IsClear = new List<bool>();

        if(scGlobal.iInGameGoals != null)
            scGlobal.iInGameGoals.Clear();
        scGlobal.iInGameGoals = new Dictionary<string, int>();
    }
    /// <summary>
    /// Needs LevelProfile, SessionAssistant and the field to be ready, since counts come from both
    /// and from objects in the scene.
    /// </summary>
    public void init()
    {
        vColorCount = LevelProfile.main.targetColorCount;

        if(LevelProfile.main.target == FieldTarget.Jelly)
        {
            // Counting Jelly here fixes the required total at the moment init runs; progress later
            // is this total minus the Jelly objects still present.
            JellyTotalCount = FindObjectsOfType<Jelly>().Length;
        }

        if (LevelProfile.main.target == FieldTarget.Light)
        {
            // The number of Slot objects becomes the required amount for the Light goal.
            LightTotalCount = FindObjectsOfType<Slot>().Length;
        }

        // A color becomes a goal only if its required count is above zero. Example: counts
        // {0,5,0,3} give vColorID {1,3}, vGoalCount 2 and vColorCount 2.
        for (int i = 0; i < vColorCount; i++)
        {
            if (LevelProfile.main.countOfEachTargetCount[i] > 0)
            {
                vGoalCount++;
                vColorID.Add(i);
            }
        }
        // From here vColorCount is the number of color goals, so slots 0 to vColorCount − 1 are
        // colors and the next slot is the level target.
        vColorCount = vColorID.Count;

        Debug.Log("LevelProfile.main.target 0 : " + LevelProfile.main.target);

        if (LevelProfile.main.target != FieldTarget.None)
        {
            vGoalCount++;
        }

        // Only four slots exist; with four or more color goals the level-target slot is the one
        // left out.
        if (vGoalCount > 4)
            vGoalCount = 4;

        print (" vGoalCount " + vGoalCount + "  vSpace[vGoalCount-1] = " + vSpace [vGoalCount - 1]);
        for (int i = 0; i < vGoalCount; i++)
        {
            int   nCount = 0;

            _gGoals [i].SetActive (true);
            _gText[i].SetActive(true);

            IsClear.Add(false);

            Debug.Log("LevelProfile.main.target 1 : " + LevelProfile.main.target);

            // Slot 0 uses the start position for this goal count and each later slot sits
            // vSpace[vGoalCount − 1] right of the previous one; e.g. with three goals the x values
            // are vStartPosition[2].x, then one gap and two gaps beyond it.
            if (i == 0)
                _gGoals [i].transform.localPosition = vStartPosition [vGoalCount - 1];
            else
                _gGoals [i].transform.localPosition = new Vector3 (_gGoals [i - 1].transform.localPosition.x + vSpace [vGoalCount - 1], vStartPosition [i].y, vStartPosition [i].z);

            if (i < vColorCount)
            {
                // The icon prefab name is built from this color's chip type, the same name used as
                // the goal key.
                _gImage[i] = Utils.LoadPrefabTA( "ingame/goals/block_" + FieldAssistant.chipTypes[ vColorID [ i ] ] );
                _gImage[ i ].transform.parent = _gGoals[ i ].transform;
                _gImage[ i ].transform.localPosition = Vector2.zero;
                _gImage[ i ].transform.localScale = new Vector3(1,1,1);
                _gImage[ i ].name = "goals_" + FieldAssistant.chipTypes[ vColorID [ i ] ] ;

                // Progress is the required count minus the session's count for this color, so the
                // slot reads complete when that session count reaches zero.
                nCount = LevelProfile.main.countOfEachTargetCount[vColorID[i]] - SessionAssistant.main.countOfEachTargetCount[vColorID[i]];
                _gText[i].GetComponent<Text>().text = nCount.ToString() + " / " + LevelProfile.main.countOfEachTargetCount[vColorID[i]].ToString();

                strGoalType.Add(FieldAssistant.chipTypes[vColorID[i]]);
            }
            else
            {
                if ( LevelProfile.main.target == FieldTarget.Jelly )
                {
                    _gImage [i] = Utils.LoadPrefabTA ( "ingame/goals/tile_pollution");
                    _gImage[ i ].transform.parent = _gGoals[ i ].transform;
                    _gImage[ i ].transform.localPosition = new Vector2 (0.0f, 0.0f);
                    _gImage[ i ].transform.localScale = new Vector3(1,1,1);
                    _gImage[ i ].name = "goals_pollution" ;

                    // Done amount is the starting Jelly total, read through
                    // ControlAssistant.main.goGoals, minus the Jelly objects left in the scene.
                    nCount = ControlAssistant.main.goGoals.JellyTotalCount - FindObjectsOfType<Jelly>().Length;
                    _gText[i].GetComponent<Text>().text = nCount.ToString() + " / " + ControlAssistant.main.goGoals.JellyTotalCount;
                    strGoalType.Add("Jelly");
                }
                else
                if (LevelProfile.main.target == FieldTarget.SugarDrop)
                {
                    _gImage [i] = Utils.LoadPrefabTA ( "ingame/goals/block_bringDown");
                    _gImage[ i ].transform.parent = _gGoals[ i ].transform;
                    _gImage[ i ].transform.localPosition = new Vector2 (0.0f,-8.0f);
                    _gImage[ i ].transform.localScale = new Vector3(1,1,1);
                    _gImage[ i ].name = "goals_bringDown" ;
                    // SugarDrop progress uses the same required-minus-session pattern as the
                    // colors.
                    nCount = LevelProfile.main.targetSugarDropsCount - SessionAssistant.main.targetSugarDropsCount;
                    _gText[i].GetComponent<Text>().text = nCount.ToString() + " / " + LevelProfile.main.targetSugarDropsCount;

                    strGoalType.Add("SugarDrop");
                }
                else
                if (LevelProfile.main.target == FieldTarget.Light)
                {
                    _gImage [i] = Utils.LoadPrefabTA ( "ingame/goals/tile_light");
                    _gImage[ i ].transform.parent = _gGoals[ i ].transform;
                    _gImage[i].transform.localPosition = new Vector2(0.0f, 4.0f);
                    _gImage[ i ].transform.localScale = new Vector3(1,1,1);
                    _gImage[ i ].name = "goals_light" ;

                    // For Light, the shown amount is the number of scLight objects now in the
                    // scene, set against the Slot total.
                    nCount = FindObjectsOfType<scLight>().Length;
                    _gText[i].GetComponent<Text>().text = nCount.ToString() + " / " + LightTotalCount;
                    strGoalType.Add("Light");
                }
            }

            // Records this slot's starting value under its key; Dictionary.Add throws if the key
            // already exists, so reset has to clear it before a repeat init.
            scGlobal.iInGameGoals.Add(strGoalType[strGoalType.Count-1],nCount);
        }

    }

    /// <summary>
    /// Recomputes each slot with the same formulas init uses and pushes the values to the global
    /// dictionary and the labels; it relies on strGoalType and IsClear holding one entry per slot
    /// from init.
    /// </summary>
    public void CheckGoals()
    {
        print ("  vGoalCount = " + vGoalCount);
        Debug.Log("LevelProfile.main.target 2 : " + LevelProfile.main.target);

        for (int i = 0; i < vGoalCount; i++)
        {
            int nCount = 0;
            int nMaxCount = 0;

            if ( i < vColorCount )
            {
                nCount =  LevelProfile.main.countOfEachTargetCount[vColorID[i]] - SessionAssistant.main.countOfEachTargetCount[vColorID[i]];
                nMaxCount = LevelProfile.main.countOfEachTargetCount[vColorID[i]];
            }
            else
            if (LevelProfile.main.target == FieldTarget.Jelly)
            {
                nCount = JellyTotalCount - FindObjectsOfType<Jelly>().Length;
                nMaxCount = JellyTotalCount;
            }
            else
            if (LevelProfile.main.target == FieldTarget.SugarDrop)
            {
                nCount = LevelProfile.main.targetSugarDropsCount - SessionAssistant.main.targetSugarDropsCount;
                nMaxCount = LevelProfile.main.targetSugarDropsCount;
            }
            else
            if (LevelProfile.main.target == FieldTarget.Light)
            {
                nCount = FindObjectsOfType<scLight>().Length;
                nMaxCount = LightTotalCount;
            }

            scGlobal.iInGameGoals[strGoalType[i]] = nCount;

            print(" type  " + strGoalType[i] + "  nCount  " + nCount);
            // Finished slots have their text hidden below, so this test stops updating their
            // labels.
            if (_gText[i].activeSelf)
                _gText [i].GetComponent<Text> ().text = nCount.ToString () + " / " + nMaxCount;

            // A slot is done once progress reaches the required amount; the check stays shown, and
            // IsClear limits the sound and pop effect to the first time.
            if (nCount >= nMaxCount)
            {
                _gText[i].SetActive(false);
                _gCheck[i].SetActive(true);
                if(!IsClear[i])
                {
                    SoundMgr.Inst.PlaySFX("34_Block_Collect_Complete");

                    CheckEffect(_gCheck[i]);
                }
                IsClear[i] = true;
            }
        }
    }

    /// <summary>
    /// Pops the check mark from zero scale up to 1.2 and then down to 0.6, taking 0.2 seconds per
    /// step.
    /// </summary>
    public void CheckEffect( GameObject _obj )
    {
        _obj.transform.localScale = new Vector3(0,0,0);

        var seq = DOTween.Sequence();
        float ftime = 0.2f;
        seq.Append(_obj.transform.DOScale(new Vector3(1.2f,1.2f,1f), ftime));
        seq.Append(_obj.transform.DOScale(new Vector3(0.6f,0.6f,1f), ftime*1));
    }

}
