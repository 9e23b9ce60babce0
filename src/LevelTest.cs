/*
 * Sets up the in-game scene for a selected level, a tutorial map or a test map. For a normal
 * level, Start loads the level prefab, builds the field, starts the session with the level's
 * target and limitation, loads play data, initialises the goals and shows the level slide popup.
 * The button handlers rebuild the field in the same load-then-CreateField order.
 */
using UnityEngine;
using System.Collections;
using TELLAVEL.Manager;
using System.Collections.Generic;
using Util;
using CodeStage.AntiCheat.ObscuredTypes;
using TELLAVEL.Global;

public class LevelTest : MonoBehaviour 
{
	public GameObject TestMap;

	public bool bTest;
	public bool bHammerItemTest = false;

	public static GameObject goLevel;
	public GameObject[] goTutorialMap;

	public AudioClip eBlock_Pok1;
	public AudioClip eBlock_Pok2;
	public AudioClip eBlock_Pok3;
	public AudioClip eBlock_Pok4;
	public AudioClip eBlock_Pok5;
	public AudioClip eBlock_Pok6;
	public AudioClip eBlock_Pok7;

	public AudioClip eBlock_Matching1;
	public AudioClip eBlock_Matching2;

	public AudioClip eBlock_Triangle;

	public AudioClip eHammer_Item;
	public AudioClip eShuffle_Item;
	
	public AudioClip eMoves_Counting;

	GameObject goSlot;
	
	void Awake () 
	{
		// Runs in Awake, so the test flag and the MOBILE platform setting are in place before any
		// Start reads them.
		scGlobal.bTestMapTool = bTest;
		if( scGlobal.bTestMapTool )
		{
			scDefine.PLATFORM = scDefine.VERSION.MOBILE;
		}
	}
	
	
	void Start () 
	{
		SoundSetting();

		if( bTest == false )
		{
			// A selected level of 0 is treated as level 1, so a prefab name like "lv_0" is never
			// built.
			if(scGlobal.iSelectLevel == 0)
				scGlobal.iSelectLevel = 1;

			if(!scGlobal.bInGameTutorial)
			{
				goLevel = Utils.LoadPrefabTA("ingame/Map/lv_" + scGlobal.iSelectLevel);
				goLevel.GetComponent<LevelButton>().LoadLevel(); 
			}

			FieldAssistant.main.CreateField();
			 

			if(scGlobal.bInGameTutorial == false)
			{
				SessionAssistant.main.StartSession(LevelProfile.main.target, LevelProfile.main.limitation);
				TELLAVEL.Manager.scDataManager.LoadPlayData();
				Debug.Log("11111111111111");
				GameObject.Find("Top/Objective").GetComponent<scGoals>().init();
				Common.Popup.PopupMgr.Inst.ShowPopup(BO.Global.DEFINE.POPUP.SLIDE_LEVEL, false);
				
			}
			else if( scGlobal.bInGameTutorial == true )
			{
				// Of the tutorial levels, only the two listed item-unlock levels start a session
				// and set up goals.
				if( scGlobal.iSelectLevel == scDefine.INGAME_ITEM_UNLOCK_LEVEL[0] ||
					scGlobal.iSelectLevel == scDefine.INGAME_ITEM_UNLOCK_LEVEL[1] )
				{
					SessionAssistant.main.StartSession(LevelProfile.main.target, LevelProfile.main.limitation);
					TELLAVEL.Manager.scDataManager.LoadPlayData();
					Debug.Log("22222222222");
					GameObject.Find("Top/Objective").GetComponent<scGoals>().init();
					Common.Popup.PopupMgr.Inst.ShowPopup(BO.Global.DEFINE.POPUP.SLIDE_LEVEL, false);
				}
			}
			
			if(scGlobal.bInGameTutorial == true)
			{
				if(scGlobal.iSelectLevel == scDefine.INGAME_TUTORIAL_LEVEL[0] || 
				   scGlobal.iSelectLevel == scDefine.INGAME_TUTORIAL_LEVEL[1])
				{
					setUI(false);
				}
				
			}
		}
		else
		{
			// In test mode the field setup is left to the LevelButton on the test map.
			TestMap.GetComponentInChildren<LevelButton>().LoadLevel();
		}

		
	}
	
	void Update () 
	{
	}
	
	public void SoundSetting()
	{

	}
	
	IEnumerator Tutorial_Triangle()
	{
		yield return new WaitForSeconds(0.7f);
	}
	IEnumerator TutorsialItemtuto()
	{
		
		// SLIDE_OUT_TIME is counted twice in this wait.
		float time = scDefine.SLIDE_IN_TIME + scDefine.SLIDE_WAIT_TIME + scDefine.SLIDE_OUT_TIME + scDefine.SLIDE_OUT_TIME;
	
		yield return new WaitForSeconds(time);
			
	}
	
	public void setUI(bool _value)
	{
		
	}
	//----------------------------------------------------------------------------
	// 버튼 영역
	//----------------------------------------------------------------------------
	public void ResetLevel()
	{
		// Clears all three tutorial flags before reloading, then repeats the normal start sequence
		// for the selected level. Goals are reset before init, and isEnd is set last, after the
		// new session has started.
		setUI( true );

		scGlobal.bTutorialPlay = false;
		scGlobal.bTutorialNext = false;
		scGlobal.bInGameTutorial = false;

		goLevel = Util.Utils.LoadPrefabTA("ingame/Map/lv_" + scGlobal.iSelectLevel); 

		goLevel.GetComponent<LevelButton>().LoadLevel(); 
		//배치 한다.
		FieldAssistant.main.CreateField();
		
		SessionAssistant.main.StartSession(LevelProfile.main.target, LevelProfile.main.limitation);
		
		scDataManager.LoadPlayData();

		GameObject.Find("Top/Objective").GetComponent<scGoals>().reset();
		GameObject.Find("Top/Objective").GetComponent<scGoals>().init();
		
		
		SessionAssistant.main.isEnd = true;
		
	}
	
	public void TutoNextLevel()
	{
		setUI( true );
		// Loads the second tutorial map in place of the current level and builds its field, with
		// no session or goal setup.
		goLevel = Util.Utils.LoadPrefabTA("ingame/tutorial/lv_1_tutorial_map02"); 
		goLevel.GetComponent<LevelButton>().LoadLevel();
		FieldAssistant.main.CreateField();
		
		setUI( false );
		
	}
	public void TryTriangleTutorial()
	{
		setUI( true );
		
		// Creates an empty "base_slot_tuto" object under UIRoot, slightly in front at z -0.6,
		// before the triangle tutorial map is loaded.
		GameObject baseSlot = new GameObject();
		baseSlot.transform.parent = GameObject.Find("UIRoot").transform;
		baseSlot.transform.localPosition = new Vector3(0,0,-0.6f);
		baseSlot.transform.localScale = new Vector3(1,1,1);
		baseSlot.name = "base_slot_tuto";
		
		goLevel = Util.Utils.LoadPrefabTA("ingame/tutorial/lv_3_tutorial_map");
		goLevel.GetComponent<LevelButton>().LoadLevel();
		FieldAssistant.main.CreateField();
		
		setUI( false );
	}
	
	
	public void CHEATCLEAR()
	{
	}
	
	
	public void OnClick()
	{
		// Each click flips the hammer item test flag.
		bHammerItemTest = !bHammerItemTest;
	}

}
