/*
 * Turns pointer presses on the board into game actions: a drag that links same-coloured
 * neighbouring chips on a staggered hex grid, a drag that closes on itself to form a triangle, and
 * hammer and shuffle item use. Each frame Update checks SessionAssistant, then DecktopUpdate
 * raycasts the pointer. A press starts pressedSlot, holding grows or shrinks it through
 * CheckMoveChip, and release either crushes the path or, once a triangle is recognised, crushes
 * every chip of that colour. Shared fields carry the drag: pressedSlot and SlotLine grow together,
 * isTriangleCheck and checkTriang mark where the path closed, and the pyramid preview built by
 * CheckTriangle, DrawBigTriangle and EffectTriangle is undone by RemoveTriangle or TriangleCancel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TELLAVEL.Global;
using TELLAVEL.Manager;
using ELNOVO.Manager;
using Util;
using BO.Global;

public class ControlAssistant : MonoBehaviour {


	/// <summary>
	/// Set in Awake, so other scripts reach the component through ControlAssistant.main; the last
	/// instance to wake replaces earlier ones.
	/// </summary>
	public	static ControlAssistant	main;
	/// <summary>
	/// Holds the latest raycast. DecktopUpdate, CheckMoveChip and GetChipFromTouch all overwrite
	/// it, and the hammer branch on release reads the chip under whatever it last hit.
	/// </summary>
	private	RaycastHit2D		hit;
	public  Camera				controlCamera;

	/// <summary>
	/// Chip and Block come from the hit collider's parent and Weed from the collider itself;
	/// release does not clear them, only the next press replaces them.
	/// </summary>
	private	Chip			pressedChip;
	private Block			pressedBlock;
	private Weed			pressedWeed;
	private	Vector2			pressPoint;
	private	bool			isMobilePlatform;
	//터치 했을때 슬롯
	public	List<Slot>		pressedSlot;
	//라인 셋팅 했을때
	private List<GameObject> SlotLine;

	//삼각형 감지용
	private List<Slot>	TriangleSlot;
	/// <summary>
	/// Pyramid preview spawned by EffectTriangle; RemoveEffectTriangle destroys it and sets the
	/// field back to null.
	/// </summary>
	private	GameObject	goTriangle;
	/// <summary>
	/// Set by CheckTriangle once the closed loop has a triangle's shape; on release it sends
	/// control to RemoveTriangle instead of the ordinary path crush.
	/// </summary>
	private bool		isTriangle;
	/// <summary>
	/// True while the path has looped back onto pressedSlot[checkTriang]; while it is set,
	/// CheckMoveChip will not extend the path.
	/// </summary>
	private bool		isTriangleCheck;
	/// <summary>
	/// True once the pyramid is drawn, so DrawBigTriangle builds the preview only once per closed
	/// loop.
	/// </summary>
	private bool		isTriangleOne;
	/// <summary>
	/// Index where the loop closes. The slots from here to the end form the triangle's outline, so
	/// (pressedSlot.Count - checkTriang) / 3 gives the side length used for scale and score.
	/// </summary>
	private	int			checkTriang;
	/// <summary>
	/// Chips of other colours found by CheckBigTriangleChip; RemoveEffectTriangle crushes them when
	/// the triangle goes away.
	/// </summary>
	private List<Slot>	TriangleInSlot;

	/// <summary>
	/// RemoveTriangle reads vColorID to decide which colours earn the bonus score.
	/// </summary>
	public	scGoals		goGoals; //목표에 있는 칩 삼각형 효과

	public	GameObject	gTutoParent;
	public	GameObject	gTuto;
	/// <summary>
	/// bHammerItemTest switches every hammer branch between the normal crush calls and a test path.
	/// </summary>
	public	LevelTest	scLevelTest;
	
	
	private	void Awake() {
		main = this;
		// Cached for GetChipFromTouch, which reads the first touch on mobile and the mouse
		// elsewhere.
		isMobilePlatform = Application.isMobilePlatform;
		DOTween.Init();
	}

	/// <summary>
	/// Levels below 3 get a tutorial overlay. The coroutine is started by name, so it must stay
	/// named TutoStart.
	/// </summary>
	void Start() {
		Debug.Log( "GLOBAL.iSelectLevel : " + GLOBAL.iSelectLevel );

		// 튜토리얼 - A
		if ( GLOBAL.iSelectLevel < 3 )		StartCoroutine( "TutoStart" );
	}
	
	/// <summary>
	/// After 1.3 s, loads the level's tutorial prefab and places it under gTutoParent at its origin
	/// with unit scale. The first completed match or triangle on these levels destroys it.
	/// </summary>
	IEnumerator TutoStart() {
		
		yield return new WaitForSeconds( 1.3f );

		gTuto = Utils.LoadPrefabTuto( "TA/Tutorial_TA00"+GLOBAL.iSelectLevel );
		gTuto.transform.parent					= gTutoParent.transform;
		gTuto.transform.localScale				= new Vector3( 1f, 1f, 1f );
		gTuto.transform.localPosition			= new Vector3( 0f, 0f, 0f );
	}


	private	void Update() {
		// While SessionAssistant says it cannot wait, all input is ignored for the frame.
		if(!SessionAssistant.main.CanIWait()) return;
		DecktopUpdate();
	}


	void DecktopUpdate() {

		// Input is ignored while moves are below zero, after the game ends, before it starts,
		// while a popup is open and while a tutorial plays.
		if(SessionAssistant.main.movesCount < 0) return;
		if(scGlobal.bGameEnd)					return;
		if(scGlobal.bGameStart)					return;
		if(scGlobal.bPopupShow)					return;
		if(scGlobal.bTutorialPlay)				return;
	
		if (Input.GetMouseButtonDown(0)) {

			// On the two item-unlock levels, presses are swallowed during the in-game tutorial
			// until its item step is reached.
			if(scGlobal.bInGameTutorial && !scGlobal.bTutorialItem) {
				if(	scGlobal.iSelectLevel == scDefine.INGAME_ITEM_UNLOCK_LEVEL[0] ||
					scGlobal.iSelectLevel == scDefine.INGAME_ITEM_UNLOCK_LEVEL[1] ) return;
			}

			// A 2D raycast with zero direction returns the collider lying at the pointer's world
			// point.
			Vector2 v = controlCamera.ScreenPointToRay(Input.mousePosition).origin;
			hit = Physics2D.Raycast(v, Vector2.zero);

			if (!hit.transform) return;

			if (scGlobal.bShowFunction) {	//확대기능 버튼
			}
	
			pressedChip = hit.transform.parent.GetComponent<Chip>();
			pressPoint = Input.mousePosition;
			pressedBlock = hit.transform.parent.GetComponent<Block>();
			pressedWeed = hit.transform.GetComponent<Weed>();
			scGlobal.bFireEndCheck = true;
			// A chip press starts a new path whose first entry is the chip's slot, so
			// ClickBlockSound sees a count of 1.
			if (pressedChip != null) {
	
				pressedSlot = new List<Slot>();
				SlotLine = new List<GameObject>();
				pressedSlot.Add(pressedChip.transform.parent.GetComponent<Slot>());


				ClickBlockSound();
				blockClickDown(pressedSlot[pressedSlot.Count -1]);
			}
			
			// With the hammer chosen, a press on a chip, block or weed sets IsItemClick; each
			// release branch below requires it.
			if(SessionAssistant.main.IsItemUsing  && SessionAssistant.main.IsItemHammerClick) {
				if(pressedChip != null) {
					SessionAssistant.main.IsItemClick = true;
				}
				else if(pressedBlock != null) {
					SessionAssistant.main.IsItemClick = true;
				}
				else if(pressedWeed != null) {
					SessionAssistant.main.IsItemClick = true;
				}
			}	
		}

		if(!SessionAssistant.main.IsItemUsing) {

			if(scGlobal.bInGameTutorial && !scGlobal.bTutorialItem) {
				if(	scGlobal.iSelectLevel == scDefine.INGAME_ITEM_UNLOCK_LEVEL[0] ||
					scGlobal.iSelectLevel == scDefine.INGAME_ITEM_UNLOCK_LEVEL[1] ) return;
			}
	
			if (Input.GetMouseButton(0) && pressedChip != null ) {	//////////////////////////////////////////////////////////////////일반칩 잡고 있을때
		
				Vector2 press = Input.mousePosition;			//터치한 포지션 기준으로
				Vector2 v = controlCamera.ScreenPointToRay(Input.mousePosition).origin;
				hit = Physics2D.Raycast(v, Vector2.zero);
		
				if (!hit.transform) return;
				// The hovered object must be a chip with an id of 0 or more, so only normal chips
				// can join the path.
				if(hit.transform.parent.GetComponent<Chip>() == null)	return; //칩이 아니면
				if(hit.transform.parent.GetComponent<Chip>().id < 0)	return; //칩이 아니면
		
				CheckMoveChip(hit);
		
				press -= pressPoint;
				bool light = false;


				// light is true if any slot on the path holds a light; it is passed on so that
				// crushed slots can spawn new lights.
				for(int i = 0; i < pressedSlot.Count; i++) {

					if(pressedSlot[i].GetLight()) light = true;
				}//for
		
				// Every frame the loop stays closed, CheckTriangle tests its shape again;
				// DrawBigTriangle still draws only once.
				if(isTriangleCheck) {
				CheckTriangle(light);
				}//if
		
		
				// The loop was reopened after the effect was drawn, so the preview is undone and
				// the pending pyramid is removed; the chips inside it stay.
				if(isTriangleOne && !isTriangleCheck) {
				TriangleCancel();
				TriangleInSlot.Clear();
				RemoveEffectTriangle();
				}//if
			}//if 일반칩 잡고 있을때

			
		}//if 아이템 쓰고있지 않은 상태
		else {
			// While an item is active, a press fires the shuffle booster if the shuffle item is
			// the one selected.
			if(SessionAssistant.main.IsItemShuffleClick && SessionAssistant.main.IsItemUsing && Input.GetMouseButtonDown(0))GameObject.Find("boost_shuffler").GetComponent<TELLAVEL.UI.Btn.scItemShuffle>().BoosterActivate(); //섞기
		}

		if (Input.GetMouseButtonUp(0) && pressedChip != null) {
	
			bool light = false;
			for(int i = 0; i < pressedSlot.Count; i++) {
				if(pressedSlot[i].GetLight()) light = true;
			}
	
			// The triangle's colour is read from the chip where the loop closed. Every slot is
			// then whitened, because DrawBigTriangle highlighted all chips of that colour on the
			// board.
			if(isTriangle) { //삼각형
				AchievementMgr.Inst.ReportAchievement( DEFINE.ACHIEVEMENT.MADE_TA, 1 );
				RemoveTriangle(pressedSlot[checkTriang].GetComponentInChildren<Chip>().id ,light);
				isTriangle = false;


				Slot[] AllSlot = FindObjectsOfType<Slot>();
				for(int j = 0; j < AllSlot.Length; j++) {
					if(AllSlot[j] != null) blockColorWhite(AllSlot[j]); //완료 후 돌려주기
				}

				if(GLOBAL.iSelectLevel < 3) {
					DestroyObject( gTuto );	// 튜토리얼 삭제 - A
				}
			}//if
			else {
				if(SessionAssistant.main.IsItemUsing && SessionAssistant.main.IsItemClick ) {//아이템 사용 시
	
					if(SessionAssistant.main.IsItemHammerClick && pressedSlot != null) {
			
						blockColorWhite(pressedSlot[0]);

						// Child sprites go back to unit scale, which undoes the pop tween that
						// blockClickDown started.
						foreach(SpriteRenderer rend in pressedSlot[0].GetComponentsInChildren<SpriteRenderer>()) rend.transform.localScale = new Vector3(1f, 1f, 1f);
						GameObject hammerObj = Utils.LoadPrefabTA("ingame/Effect/hammer");
						hammerObj.transform.parent = pressedSlot[0].transform;
						hammerObj.transform.localPosition = Vector2.zero;
						hammerObj.transform.localScale = new Vector3(1f, 1f, 1f);
						hammerObj.name = "eff_Hammer";
						// The hammer effect object is destroyed after its particle system's
						// duration.
						var effTime = hammerObj.GetComponentInChildren<ParticleSystem>().duration;
						DestroyObject(hammerObj, effTime);

						SoundMgr.Inst.PlaySFX( "19_Hammer_Item" );

						////레벨테스트 
						if(!scLevelTest.bHammerItemTest) {
							// In normal mode, a negative-id chip under the last raycast is
							// destroyed directly; any other chip goes through CrushChip.
							if(hit.transform.parent.GetComponent<Chip>().id < 0) 	pressedSlot[0].GetChip().DestroyChip();
							else													pressedSlot[0].CrushChip();
							
						}
						else {
								pressedSlot[0].CrushChip();
						}//else
						
						// Each hammer use costs one charge, calls EventCounter, saves play data
						// when a platform is set and refreshes the button.
						TELLAVEL.Global.scGlobal.iHammer--;
						SessionAssistant.main.EventCounter();
						if(scDefine.PLATFORM != scDefine.VERSION.NONE) {	//Plateform 이 있을때
							scDataManager.SavePlayData();
						}
						GameObject.Find("boost_hammer").GetComponent<TELLAVEL.UI.Btn.scItemHammer>().SetValue();
					}
				}
				else {
				if(pressedSlot != null) {
					// A path of two or more chips is crushed; a single chip is only unhighlighted.
					if(pressedSlot.Count > 1) {	//드레그하고 있는거
						for(int i = 0; i < pressedSlot.Count; i++) {

							pressedSlot[i].CrushChip();

							// The sound call sits inside the loop, so it plays once per chip: the
							// first clip for paths under 5 chips, the second for 5 or more.
							if( pressedSlot.Count < 5 )		SoundMgr.Inst.PlaySFX( "15_Block_Matching_1" );
							else							SoundMgr.Inst.PlaySFX( "16_Block_Matching_2" );

							blockColorWhite(pressedSlot[i]);

							if(light) {
								FieldAssistant.main.GetNewLight(pressedSlot[i].x, pressedSlot[i].y);
							}
						}//for

						// nextTurn runs once, after the whole path has been crushed.
						SessionAssistant.main.nextTurn();
						if(GLOBAL.iSelectLevel < 3) {
							DestroyObject( gTuto );	// 튜토리얼 삭제 - A
						}

						isTriangleCheck = false;	// a closed loop that made no triangle ends with the drag
						pressedSlot.Clear();
					}
					else if(pressedSlot.Count > 0) {
						blockColorWhite(pressedSlot[0]);
						pressedSlot.Clear();
					}
				}//if 선택되어있는 칩이 있을때
				}
			}
	
			// Each line object is destroyed and its entry set to null; the list itself is replaced
			// on the next chip press.
			if(SlotLine != null) {
				for(int i = 0; i < SlotLine.Count; i++) {
					DestroyObject(SlotLine[i]);
					SlotLine[i] = null;
				}
			}
		}
//블럭위에
	else if (Input.GetMouseButtonUp(0) && pressedBlock != null) {
				// Reached only when the press hit no chip. The hammer then crushes the block.
				if(SessionAssistant.main.IsItemUsing && SessionAssistant.main.IsItemClick && SessionAssistant.main.IsItemHammerClick) {
					GameObject hammerObj = Utils.LoadPrefabTA("ingame/Effect/hammer");
					hammerObj.transform.parent = pressedBlock.transform;
					hammerObj.transform.localPosition = Vector2.zero;
					hammerObj.transform.localScale = new Vector3(1f, 1f, 1f);
					hammerObj.name = "eff_Hammer";
					var effTime = hammerObj.GetComponentInChildren<ParticleSystem>().duration;
					DestroyObject(hammerObj, effTime);

					SoundMgr.Inst.PlaySFX( "19_Hammer_Item" );

					if(!scLevelTest.bHammerItemTest) {		//Normal
						pressedBlock.BlockCrush();
					}
					else {										//Test
						// In test mode the hammer crushes the slot's chip and calls
						// FieldAssistant.BlockCrush on the block's slot coordinates.
						Slot _sl = pressedBlock.transform.parent.GetComponent<Slot>();
						_sl.CrushChip();
						FieldAssistant.main.BlockCrush(_sl.x, _sl.y, true);
					}
					TELLAVEL.Global.scGlobal.iHammer--;
					SessionAssistant.main.EventCounter();
					if(scDefine.PLATFORM != scDefine.VERSION.NONE) {	//Plateform 이 있을때
						scDataManager.SavePlayData();
					}
					GameObject.Find("boost_hammer").GetComponent<TELLAVEL.UI.Btn.scItemHammer>().SetValue();
				}
			}
//잡초위에
		else if (Input.GetMouseButtonUp(0) && pressedWeed != null && SessionAssistant.main.IsItemUsing && SessionAssistant.main.IsItemClick && SessionAssistant.main.IsItemHammerClick) {
				// The same hammer sequence as for a block, applied to the weed.
				GameObject hammerObj = Utils.LoadPrefabTA("ingame/Effect/hammer");
				hammerObj.transform.parent = pressedWeed.transform;
				hammerObj.transform.localPosition = Vector2.zero;
				hammerObj.transform.localScale = new Vector3(1f, 1f, 1f);
				hammerObj.name = "eff_Hammer";
				var effTime = hammerObj.GetComponentInChildren<ParticleSystem>().duration;
				DestroyObject(hammerObj, effTime);

				SoundMgr.Inst.PlaySFX( "19_Hammer_Item" );

				if(!scLevelTest.bHammerItemTest) {		//Normal
					pressedWeed.BlockCrush();
				}
				else {										//Test
					Slot _sl = pressedWeed.transform.parent.GetComponent<Slot>();
					_sl.CrushChip();
					FieldAssistant.main.BlockCrush(_sl.x, _sl.y, true);
				}
					TELLAVEL.Global.scGlobal.iHammer--;
					SessionAssistant.main.EventCounter();
					if(scDefine.PLATFORM != scDefine.VERSION.NONE) {	//Plateform 이 있을때
						scDataManager.SavePlayData();
					}
					GameObject.Find("boost_hammer").GetComponent<TELLAVEL.UI.Btn.scItemHammer>().SetValue();
			}
		}
		
		/// <summary>
		/// Runs each held frame with the hovered chip. It reads the field hit, which the caller has
		/// just set to the same raycast. Depending on whether the hovered chip is already on the
		/// path, it extends the path, backs up one step, or closes a loop.
		/// </summary>
		public void CheckMoveChip(RaycastHit2D _hit) {	//드레그하고 있을때



		if(pressedSlot.Count > 0) {
			Chip hitChip = hit.transform.parent.GetComponent<Chip>();
		
			// ori is the path's last slot and move is the hovered slot. Both are kept as floats,
			// so column parity is tested with % 2f.
			float oriX = pressedSlot[pressedSlot.Count -1].GetComponent<Slot>().x;
			float oriY = pressedSlot[pressedSlot.Count -1].GetComponent<Slot>().y;
			float moveX = hitChip.transform.parent.GetComponent<Slot>().x;
			float moveY = hitChip.transform.parent.GetComponent<Slot>().y;
		
			int oriID = pressedSlot[pressedSlot.Count -1].GetComponentInChildren<Chip>().id;
			int moveID = hitChip.GetComponent<Chip>().id ;
		
		
			//이동할 칩이 보이고 있을때
			if(hitChip.GetComponentInChildren<SpriteRenderer>().color.a != 0) {
				if(isTriangleCheck ) return;
			// Odd columns sit half a row higher (see getPoint). From odd column 3, row 2, the
			// neighbours in columns 2 and 4 are rows 2 and 3; from an even column they are rows y
			// and y-1. The hovered chip must also have the same id.
			if(Mathf.Abs(moveX - oriX) == 1) {	//좌우
				if(oriX % 2f != 0) {	//홀수가 기준 일때
					if((oriY == moveY || moveY - oriY == 1f)) {
				if(oriID == moveID) {
					addSlot(hitChip.transform.parent.GetComponent<Slot>());
					}
				}
				}
				else {	//짝수가 기준일때
					if(oriY == moveY || moveY - oriY == -1) {
						if(oriID == moveID) {
							addSlot(hitChip.transform.parent.GetComponent<Slot>());
						}
					}
				}
			}
			
				// In the same column only the rows directly above and below are neighbours.
				if(oriX == moveX)  {
				if(Mathf.Abs(moveY - oriY) == 1) {
				if(oriID == moveID) {
					addSlot(hitChip.transform.parent.GetComponent<Slot>());
						}
					}
				}
			}//if 칩이 보이고 있을때
		//보이지 않을 때 
		else {
			// Hovering the last slot again after a loop closed reopens it: the closing line is
			// removed, and DecktopUpdate then cancels the preview.
			if(oriX == moveX && oriY == moveY) {	//초기 슬롯 확인
				if(isTriangleCheck) {	//삼각형이 체크 되었을때
					isTriangleCheck = false;
					DestroyObject(SlotLine[SlotLine.Count -1]);
					SlotLine.RemoveAt(SlotLine.Count -1);

				}
			}
			// Hovering the second-to-last slot backs up one step. The last slot is unhighlighted
			// and its line removed. This runs before the loop scan, so moving back is never read
			// as a closed loop.
			if(pressedSlot.Count > 1 && pressedSlot[pressedSlot.Count -2].GetComponent<Slot>().x == moveX && pressedSlot[pressedSlot.Count -2].GetComponent<Slot>().y == moveY) { //삼각형 체크 중일때 뺀다
				blockColorWhite(pressedSlot[pressedSlot.Count -1]);
				pressedSlot.RemoveAt(pressedSlot.Count -1);
				
				DestroyObject(SlotLine[SlotLine.Count -1]);
				SlotLine.RemoveAt(SlotLine.Count -1);

			}
		
			// With three or more slots, the hovered earlier slot closes a loop if it neighbours
			// the last slot. Its index is recorded through addCheckTriangle.
			if(pressedSlot.Count > 2) {
				if(!isTriangleCheck) { //삼각형이 체크 되지 않았을때
				
					float lastX = pressedSlot[pressedSlot.Count -1].GetComponent<Slot>().x;
					float lastY = pressedSlot[pressedSlot.Count -1].GetComponent<Slot>().y;
				for(int i = 0; i < pressedSlot.Count -1; i++) {
					if(pressedSlot[i].GetComponent<Slot>().x == moveX && pressedSlot[i].GetComponent<Slot>().y == moveY) {	//최근 터치 한 녀석 뒤에 가 있을때
						if(Mathf.Abs(lastX - moveX) == 1) {	//좌우
						// The parity here is taken from the target column, not the last slot's, so
						// the y test is mirrored compared with the drag test above.
						if(moveX % 2f != 0) {	//홀수가 기준 일때
							if((lastY == moveY || lastY - moveY == 1f)) {
						 if(oriID == moveID) {
							addCheckTriangle(i);
							}
						}
						}
						else {	//짝수가 기준일때
							if(lastY == moveY || lastY - moveY == -1) {
								if(oriID == moveID) {
									addCheckTriangle(i);
								}
							}
						}
						}
					
						if(lastX == moveX)  {
						if(Mathf.Abs(lastY - moveY) == 1) {
						if(oriID == moveID) {
								addCheckTriangle(i);
								}
							}
						}		
					}//애의 위치가 뒤에 것과 같을때
				}//for
				}//isTriangleCheck == false
		}//pressedSlot.Count > 2 우선 선택이 되어있을 때 탐색하여 같은 값 있는 화소에서 최근에 터치한것이 상화좌우에 인접해 있을 때
		}	//else i 드레그 대상이 안보일때
		}//if 터치하고 있는 칩이 있을때
	}//CheckMoveChip
	
	/// <summary>
	/// Appends the slot and picks the sound from the new count. It then highlights the slot and
	/// draws a line from the previous slot, so SlotLine[k] always joins pressedSlot[k] and
	/// pressedSlot[k+1].
	/// </summary>
	void addSlot(Slot value) {
		//이동할 칩들의 위치를 선으로 표시
			pressedSlot.Add(value);
			
			ClickBlockSound(); //선택 사운드
			blockClickDown(value);
			if(pressedSlot.Count > 1) {
			CheckLineDistance(pressedSlot[pressedSlot.Count -2], value);
			}
	}//addSlot
	
	/// <summary>
	/// Marks the loop as closed at _idx and draws an extra closing line from the last slot back to
	/// it. This is the line that CheckMoveChip removes when the loop reopens.
	/// </summary>
	void addCheckTriangle(int _idx) {
		isTriangleCheck = true;
		checkTriang = _idx;
		CheckLineDistance(pressedSlot[pressedSlot.Count -1], pressedSlot[_idx]);
	}//addCheckTriangle
	
	public void blockColorWhite(Slot _slot) {
		changeAlpha(_slot, 255, 0);//뒤에껄 백색 
	}//blockColorWhite
	
	public void blockClickDown(Slot _slot) {
		changeAlpha(_slot, 0, 255);//뒤에껄 백색
	}//blockClickDown
	
	/// <summary>
	/// Sets the alpha of the children named up and down. The bytes become float alphas of 0 or 255,
	/// and only zero versus non-zero is tested elsewhere.
	/// </summary>
	protected void changeAlpha(Slot _slot, byte up, byte down) {
		if(_slot != null) {
			Color colorUp = new Color(1,1,1,up);
			Color colorDown = new Color(1,1,1,down);

			foreach(SpriteRenderer rend in _slot.GetComponentsInChildren<SpriteRenderer>()){
				if(rend.name == "up") rend.color = colorUp;
				if(rend.name == "down") {
					rend.color = colorDown;
					rend.transform.localScale = new Vector3(1f, 1f, 1f);
					// A highlight resets the scale, then tweens to 200 over 0.07 s and back to 100
					// over 0.1 s.
					if(down == 255f) {
					DOTween.Sequence().Append(rend.transform.DOScale(new Vector3(200f, 200f, 100f), 0.07f))
					.Append(rend.transform.DOScale(new Vector3(100f, 100f, 100f), 0.1f));
					}//if
				}
			}//foreach
		}//if
	}//changeAlpha
	
	public void ClickBlockSound() {
		// The seven clips cycle with path length: count 1 plays the first clip, count 7 hits case
		// 0 and plays the seventh, and count 8 starts over.
		switch(pressedSlot.Count % 7) {
		case 0: SoundMgr.Inst.PlaySFX( "14_Block_Pok_7" );	break;
		case 1: SoundMgr.Inst.PlaySFX( "8_Block_Pok_1"	);	break;
		case 2: SoundMgr.Inst.PlaySFX( "9_Block_Pok_2"	);	break;
		case 3: SoundMgr.Inst.PlaySFX( "10_Block_Pok_3"	);	break;
		case 4: SoundMgr.Inst.PlaySFX( "11_Block_Pok_4"	);	break;
		case 5: SoundMgr.Inst.PlaySFX( "12_Block_Pok_5"	);	break;
		case 6: SoundMgr.Inst.PlaySFX( "13_Block_Pok_6"	);	break;
		}//switch
	}//ClickBlockSound
	
	/// <summary>
	/// Needs at least one slot after the closing index. It counts the direction changes around the
	/// loop and sets isTriangle when the loop has three straight sides.
	/// </summary>
	public void CheckTriangle(bool light) {
		int checkIdx = checkTriang;
		if(pressedSlot.Count <= checkIdx + 1) {
			//아무리 큰 삼각형도 선택이 수식이니까 할 필요가 없다.
		}
		
		else {
			TriangleSlot = new List<Slot>();
			TriangleInSlot = new List<Slot>();
		
			// A sentinel outside the ±180° range of getAngle, so the first edge always counts as a
			// new direction.
			float groundL =  123456f;
			int cnt = 0;
		
			// fangle is the direction from the loop's start to the last slot, and angle2 the
			// direction from the second slot back to the start. They are equal when the closing
			// edge continues straight into the first edge.
			Vector2 beforeV2 = getPoint(pressedSlot[pressedSlot.Count -1]);
			Vector2 centerV2 = getPoint(pressedSlot[checkIdx]);
			float fangle = getAngleV2(centerV2, beforeV2);
		
			beforeV2 = getPoint(pressedSlot[checkIdx+1]);
			float angle2 = getAngleV2(beforeV2, centerV2);
		
			//짝수라인에서 시작할때 큰 삼각형과 작은 삼각형을 구분하기 위해서의 각도차이를 어쩌고 저쩌고
			
			Vector2 comV2 = centerV2;
			// Walks each edge of the loop, ending with the closing edge from the last slot back to
			// the start. Each change of direction adds to cnt and records the slot where the new
			// side begins.
			for(int i = checkIdx; i < pressedSlot.Count; i++) {	//같은색 삼각형 중 큰삼각형 판별
		
				beforeV2 = getPoint(pressedSlot[i]);
		
				if(i < pressedSlot.Count -1) comV2 = getPoint(pressedSlot[i+1]);			
				else if(i == pressedSlot.Count -1) comV2 = getPoint(pressedSlot[checkIdx]);
				
				float anglee = getAngleV2(beforeV2, comV2);
				
				if(groundL != anglee)  {
					cnt++;
					groundL = anglee;
					TriangleSlot.Add(pressedSlot[i]);	
				}
			}
			
			if(isTriangle == false) {
				if(cnt == 3) {
					isTriangle = true;
		
					for(int i = 0; i < pressedSlot.Count; i++) blockColorWhite(pressedSlot[i]);

					DrawBigTriangle();
				}
				
				// When the start sits in the middle of a side, that side is split into two runs,
				// so cnt is 4; the equal angles show the split is really one straight side.
				if(fangle == angle2 && cnt == 4) {
					isTriangle = true;
		
					for(int i = 0; i < pressedSlot.Count; i++) blockColorWhite(pressedSlot[i]);
					
					DrawBigTriangle();
				}
			}
		}//else 큰 삼각형이 완성된 상태
	}//CheckTriangle
	
	public void DrawBigTriangle() {
		if(!isTriangleOne) {
			isTriangleOne = true;
		
			// The last three recorded slots are the corners in both cases; in the 4-count case the
			// first entry is the mid-side start.
			float x1 = TriangleSlot[TriangleSlot.Count -1].transform.localPosition.x;
			float y1 = TriangleSlot[TriangleSlot.Count -1].transform.localPosition.y;
			float x2 = TriangleSlot[TriangleSlot.Count -2].transform.localPosition.x;
			float y2 = TriangleSlot[TriangleSlot.Count -2].transform.localPosition.y;
			float x3 = TriangleSlot[TriangleSlot.Count -3].transform.localPosition.x;
			float y3 = TriangleSlot[TriangleSlot.Count -3].transform.localPosition.y;

			float max = y1;
			float min = y1;
			
			int maxIdx = TriangleSlot.Count -1;
			int midIdx = TriangleSlot.Count -1;
			int minIdx = TriangleSlot.Count -1;
		
			if(max < y2) {
				max = y2;
				maxIdx = TriangleSlot.Count-2;
			}
			
			if(max < y3) {
				max = y3;
				maxIdx = TriangleSlot.Count-3;
			}
			if(min > y2) {
				min = y2;
				minIdx = TriangleSlot.Count-2;
			}
			
			if(min > y3) {
				min = y3;
				minIdx = TriangleSlot.Count -3;
			}
		
			// mid is whichever corner is neither the highest nor the lowest. On this grid the
			// highest and lowest corners share a column and mid is the apex off to one side.
			if(maxIdx != TriangleSlot.Count -2 && minIdx != TriangleSlot.Count -2) midIdx = TriangleSlot.Count-2;
			if(maxIdx != TriangleSlot.Count -3 && minIdx != TriangleSlot.Count -3) midIdx = TriangleSlot.Count-3;
		
			// The centroid of the three corners' local positions, where the pyramid is placed.
			float ccX = (x3 + x2 + x1)/3;
			float ccY = (y3 + y2 + y1)/3;

			int triID = TriangleSlot[TriangleSlot.Count -1].GetComponentInChildren<Chip>().id;
			
			Vector2 getV2 = getPoint(TriangleSlot[maxIdx]);
			Vector2 getMidV2 = getPoint(TriangleSlot[midIdx]);
		
			float midAngle = getAngleV2(getMidV2, getV2);
			float maxAngle = getAngleV2(getV2, getMidV2);

			float getangle = 0f;
			// If the apex lies to the right, this is the direction from mid to max, about -63°; if
			// it lies to the left, the direction from max to mid, about -117°. EffectTriangle
			// turns these into -60° and -120° rotations.
			if(TriangleSlot[maxIdx].x < TriangleSlot[midIdx].x) getangle = midAngle;
			else getangle = maxAngle;
		
			CheckBigTriangleChip(maxIdx, midIdx, minIdx, triID);
		
			Slot[] getSlot = FindObjectsOfType<Slot>();
		
			for(int i = 0; i < getSlot.Length; i++) {
				// Highlights every chip on the board with the triangle's colour, showing what the
				// release will crush.
				if(getSlot[i] != null && getSlot[i].GetChip() != false && triID == getSlot[i].GetChip().id) blockClickDown(getSlot[i]);
			}
			
			EffectTriangle(ccX, ccY, triID , getangle);	
		}//if(!isTriangleOne)
	}//DrawBigTriangle
	
	/// <summary>
	/// Scans the columns strictly between the vertical side and the apex. Slots holding a chip of
	/// another colour are collected into TriangleInSlot.
	/// </summary>
	public void CheckBigTriangleChip(int maxIdx, int midIdx, int minIdx, int _id) {
		int x = 1;
		int y = 0;
		int cnt = 0;
		if(TriangleSlot[maxIdx].x < TriangleSlot[midIdx].x) {
			// Starts one row below the top corner and above the bottom one. After each column the
			// top bound drops if the column is even, otherwise the bottom bound rises. For corners
			// (2,5), (2,1) and apex column 6, it scans rows 4–2 in column 3, rows 4–3 in column 4
			// and row 3 in column 5.
			for(int i = (TriangleSlot[maxIdx].x + 1); i < TriangleSlot[midIdx].x; i++) {
				for(int j = (TriangleSlot[maxIdx].y -x); j > TriangleSlot[minIdx].y + y; j--) {
					cnt++;
					if(FieldAssistant.main.GetSlot(i,j).GetChip() != null && FieldAssistant.main.GetSlot(i,j).GetChip().id != _id ) {
						TriangleInSlot.Add(FieldAssistant.main.GetSlot(i,j));
					}
				}
				if(i%2 == 0) {
					x++;
				}
				else {
					y++;
				}
			}
		}
		
		else {
			for(int i = (TriangleSlot[maxIdx].x -1); i > TriangleSlot[midIdx].x; i--) {
			for(int j = (TriangleSlot[maxIdx].y -x); j > TriangleSlot[minIdx].y + y; j--) {
				cnt++;
					if(FieldAssistant.main.GetSlot(i,j).GetChip() != null && FieldAssistant.main.GetSlot(i,j).GetChip().id != _id ) {
						TriangleInSlot.Add(FieldAssistant.main.GetSlot(i,j));
					}
				}
				if(i%2 == 0) {
					x++;
				}
				else {
					y++;
				}
			}
		}
	}
	
	public void EffectTriangle(float dX, float dY, int _id, float a1) {
		// Integer division gives the side length: a 12-slot loop gives 4, and the pyramid grows to
		// 480 over 0.3 s.
		float scale_ = (pressedSlot.Count - checkTriang) / 3;
		float ani = 0.3f;
		float angle = 0f;
		if(Mathf.Abs(a1) < 110f) angle = -60f;
		else angle = -120f;
		
		goTriangle = Utils.LoadPrefabTA("ingame/block/block_" + FieldAssistant.chipTypes[_id] + "_pyramid");
		// The pyramid is placed under the slots' parent, so the centroid in slot local space
		// applies directly.
		goTriangle.transform.parent						= pressedSlot[pressedSlot.Count -1].transform.parent;
		goTriangle.transform.localPosition				= new Vector2(dX, dY);
		goTriangle.transform.localRotation				= Quaternion.Euler(0, 0, angle);
		goTriangle.transform.localScale					= new Vector3(0,0,0);
		goTriangle.name = "Pyramid" + FieldAssistant.chipTypes[_id];

		DOTween.Sequence().Append(goTriangle.transform.DOScale(new Vector3(scale_*120, scale_*120, 120), ani));
	}//EffectTriangle
	
	IEnumerator EffectRemoveTriangle() {
		// It shrinks over 0.5 s. The 1 s wait lets the shrink finish before the object is
		// destroyed and the inner chips are crushed; the board refills only after that.
		SessionAssistant.main.matching++;
		DOTween.Sequence().Append(goTriangle.transform.DOScale(new Vector3(0,0,0), 0.5f));
		yield return new WaitForSeconds(1f);
		RemoveEffectTriangle();
		SessionAssistant.main.matching--;
	}
	
	/// <summary>
	/// Crushes the collected inner chips, clears both triangle lists and destroys the pyramid. The
	/// cancel path clears TriangleInSlot first, so nothing is crushed on cancel.
	/// </summary>
	public void RemoveEffectTriangle() {
		isTriangleOne = false;
		for(int i = 0; i < TriangleInSlot.Count; i++) {
			TriangleInSlot[i].CrushChip();
		}
		
		if(TriangleSlot != null) TriangleSlot.Clear();
		
		if(TriangleInSlot != null)TriangleInSlot.Clear();
		
		if(goTriangle != null) {
			DestroyObject(goTriangle);
			goTriangle = null;
		}
		
	}//RemoveEffectTriangle
	
	/// <summary>
	/// Removes the board-wide highlight of the triangle's colour, highlights the path again and
	/// drops the triangle flag.
	/// </summary>
	public void TriangleCancel() {	//삼각형 완성이 취소 됬을 때 원래대로 돌려놓기
		if(TriangleSlot.Count > 0) {
			Slot[] getSlot = FindObjectsOfType<Slot>();
			int triID = TriangleSlot[TriangleSlot.Count -1].GetComponentInChildren<Chip>().id;
			
			for(int i = 0; i < getSlot.Length; i++) {
				if(getSlot[i] != null && getSlot[i].GetChip() != false && triID == getSlot[i].GetChip().id) {
					blockColorWhite(getSlot[i]);
				}
			}
		}
		
		for(int i = 0; i < pressedSlot.Count; i++) {
			blockClickDown(pressedSlot[i]);
		}
		isTriangle = false;
	}//TriangleCancel
	
	/// <summary>
	/// Places a line, coloured by n's chip, midway between the two slots and turned along the
	/// direction from n to p.
	/// </summary>
	public void CheckLineDistance(Slot p, Slot n) {		//선읐을때	//preesd, nextsolt
		int id = n.GetComponentInChildren<Chip>().id;
		float cX = 0;
		float cY = 0;
		
		
		cX = ( n.transform.localPosition.x + p.transform.localPosition.x) / 2;
		cY = ( n.transform.localPosition.y + p.transform.localPosition.y) / 2;
		
		Vector2 beV2 = getPoint(p);
		Vector2 afV2 = getPoint(n);
			
		var angle = getAngleV2(afV2, beV2);
		
		SlotLine.Add(Utils.LoadPrefabTA("ingame/line/line_" + FieldAssistant.chipTypes[id]));
		SlotLine[SlotLine.Count -1].transform.parent						= n.transform.parent;
		SlotLine[SlotLine.Count -1].transform.localPosition				= new Vector2(cX, cY);
		SlotLine[SlotLine.Count -1].transform.localRotation				= Quaternion.Euler(0, 0, -angle);
		SlotLine[SlotLine.Count -1].transform.localScale					= new Vector3(100f, 100f, 100f);
		SlotLine[SlotLine.Count -1].name = "SlotLine_" + SlotLine.Count;
	}//CheckLineDistance
	
	protected Vector2 getPoint(Slot v) {
		// Converts grid coordinates to pixels with 60 per step, raising odd columns by 30: (2,2)
		// becomes (120,120) and (3,2) becomes (180,150).
		return new Vector2(v.x * 60, (v.x % 2 == 0) ? v.y * 60 : v.y * 60 + 30);
	
	}//getPoint
	
	protected float getAngleV2(Vector2 np, Vector2 mp) {
		return getAngle(np.x, np.y, mp.x, mp.y);
	}//getAngleV2
	
	protected float getAngle(float x1, float y1, float x2, float y2) {
		float dx = x2 - x1;
		float dy = y2 - y1;
				
		// Atan2(dx, dy) measures clockwise from straight up. Up gives 0°, (60,30) gives about
		// 63.4°, (60,-30) about 116.6° and down 180°, which are the only neighbour directions on
		// this grid.
		float len = Mathf.Atan2(dx, dy);    					// 호의 길이를 라디안 값으로 구하고 다시 각도 값으로 바꾼다.
		return (len * 180) / Mathf.PI;
	}//getAngle(int x1, int y1, int x2, int y2)
	
	/// <summary>
	/// Crushes every chip of the triangle's colour on the board, not just the outline, and scores
	/// each one. It then starts the pyramid's removal effect and advances the turn.
	/// </summary>
	public void RemoveTriangle(int _id, bool light) {	//삼각형 사라짐
		SoundMgr.Inst.PlaySFX( "17_Block_Matching_3_Triangle" );
		isTriangleCheck = false;
		Slot[] getSlot = FindObjectsOfType<Slot>();
		for(int i = 0; i < getSlot.Length; i++) {
		if(getSlot[i] != null && getSlot[i].GetChip() != false && _id == getSlot[i].GetChip().id) {
				getSlot[i].CrushChip();

				bool isBonus = false;
				// A colour listed in the goals scores 100 per chip and any other colour 50, scaled
				// by TriangleScore.
				for(int k = 0; k < goGoals.vColorID.Count; k++) {
					if(_id == goGoals.vColorID[k]) {
						TriangleScore(100);	
						isBonus = true;
					}
				}
				if(!isBonus) TriangleScore(50);
				
				if(light) {
					FieldAssistant.main.GetNewLight(getSlot[i].x, getSlot[i].y);
				}
			}
		}
	
		StartCoroutine(EffectRemoveTriangle());	//이펙트 시간만큼 후 진행
	
		SessionAssistant.main.nextTurn();
	}//RemoveTriangle
	
	public void TriangleScore(int _block) {
		// The factor grows with side length: a side of 3 on a goal colour gives 100 × 0.3 = 30 per
		// chip. Sides above 6 match no case and add nothing.
		switch((pressedSlot.Count - checkTriang)/3) {
			case 1: case 2: SessionAssistant.main.setScore((int)(_block * 0.2f));		break;
			case 3: SessionAssistant.main.setScore((int)(_block * 0.3f));		break;
			case 4: SessionAssistant.main.setScore((int)(_block * 0.4f));		break;
			case 5: SessionAssistant.main.setScore((int)(_block * 0.5f));		break;
			case 6: SessionAssistant.main.setScore((int)(_block * 1f));			break;
		}
	}//TriangleScore
	
	/// <summary>
	/// Raycasts the first touch on mobile, returning null when there is none, or the mouse
	/// elsewhere. It returns the Chip on the hit collider's parent, or null, and overwrites the
	/// shared hit.
	/// </summary>
	public Chip GetChipFromTouch() {
		Vector2 v;
		if(isMobilePlatform) {
			if(Input.touchCount == 0)	return null;
			v = controlCamera.ScreenPointToRay(Input.GetTouch(0).position).origin;
		}
		else {
			v = controlCamera.ScreenPointToRay(Input.mousePosition).origin;
		}
	
		hit = Physics2D.Raycast(v, Vector2.zero);
	
		if (!hit.transform) return null;
		return hit.transform.parent.GetComponent<Chip>();
	}
}//ControlAssistant
