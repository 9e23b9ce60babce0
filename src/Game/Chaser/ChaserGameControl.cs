/*
 * Runs one turn-based chase level on a grid of cells. Start loads the selected level prefab, binds
 * the player, enemies, warps and traps to their nearest free cells, and opens a turn. The player
 * picks a neighbouring cell from spawned selectors, and a delayed phase check after the move tween
 * resolves captures, warps and traps. It then offers another move or hands over to the enemies,
 * who step along the path finder's route toward the player, merge when they share a cell, and end
 * the game on reaching it. gamePhase steers checkPhase, and every move updates an entity's
 * livingCellData and the cells' inhabitant links together.
 */
using System.Collections.Generic;
using BO.Global;
using ELNOVO.Manager;
using Common.Popup;
using Data;
using DG.Tweening;
using Game.Obstacle;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Util;
using DEFINE = BO.Global.DEFINE;
using GLOBAL = BO.Global.GLOBAL;
using HedgehogTeam.EasyTouch;

namespace Game.Chaser
{
	public class ChaserGameControl : MonoBehaviour
	{
		public Transform setupObjectParent;
		public Transform moveSelectionButtonParent;
		public GameObject gameOverScreen;
		public GameObject gameClearScreen;

		public GameObject playerMoveSelectorPrefab1;
		public GameObject playerMoveSelectorPrefab2;
		public GameObject defaultGridPrefab;
		public int gridWidth = 5;
		public int gridHeight = 5;
		/// <summary>
		/// Grid layout feeds only getCellPosition: x grows rightward and y downward from
		/// gridTopLeft, so with the defaults cell (2, 1) lies at (-4 + 2·2, 4 − 2·1) = (0, 2).
		/// </summary>
		public Vector3 gridTopLeft = new Vector3(-4, 4, 0);
		public Vector3 gridCellSize = new Vector3(2, 2, 0);
		/// <summary>
		/// checkPhaseWithDelay waits this plus phaseCheckerBufferTime, 0.45 s by default, so a move
		/// is resolved after its DOMove tween of the same length has played.
		/// </summary>
		public float moveTweenDuration = 0.4f;
		public float phaseCheckerBufferTime = 0.05f;

		private List<ChaserCellData> _levelCells;
		private ChaserEntity _playerEntity;
		public int enemyMax;
		public List<ChaserEntity> _enemyEntities;
		private List<ChaserEntity> _warpEntities;
		private List<ChaserEntity> _trapEntities;
		/// <summary>
		/// Moves left in the current turn: set to 1 at each turn start and raised by the movePower
		/// of every captured enemy.
		/// </summary>
		public int remainingPlayerMoves = 1;
		public int remainingSkipMoves = 1;

		private bool _awaitingInput;
		private Phase gamePhase;
		/// <summary>
		/// Move budget for the level, shown as iMoveCnt = iMaxMoves − _usedMoves. It starts at the
		/// two-star limit and grows by 5 in ContinueGame.
		/// </summary>
		private int iMaxMoves;
		private int _usedMoves;
		public int iMoveCnt;
		private float _playStartTime;
		private ChaserLevelData _setupData;
		private List<ChaserPlayerMoveSelection> _availablePlayerMoveSelections;
		private ChaserPathFinder _pathFinder;
		public GameObject[] gSkip;
		public GameObject gSkipGuide;
		public Text tSkipCnt;
		public Text tMoveCnt;
		public Text tLevel;
		public Text t3Star;
		public Text tEnemy;
		private GameObject gTutoHand;
		public GameObject[] gBG;

		private void Start()
		{
			Inst = this;
			_pathFinder = new ChaserPathFinder();
			gBG[GLOBAL.iSelectLevelZone2].SetActive(true);

			parseSetupObject();
			// parseSetupObject has already called onGameOver when the level prefab could not be
			// loaded, so nothing else is set up.
			if (_setupData == null)
			{
				return;
			}
			gSkipGuide.SetActive(false);
			onGameStarts();
			onTurnStarts();

			enemyMax = _enemyEntities.Count;
			// onTurnStarts ran updateMoveCount before the budget was set, so the label is written
			// again here. For example, movesStar2 of 12 shows 12.
			iMaxMoves = _setupData.movesStar2;
			tMoveCnt.text = iMaxMoves.ToString();

			PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_LEVEL, false);
		}
		/// <summary>
		/// Adds 5 to both the budget and the shown count, then runs the enemy move that
		/// MoveEndLogic holds back once the budget is spent.
		/// </summary>
		public void ContinueGame()
		{
			iMaxMoves += 5;
			iMoveCnt += 5;
			tMoveCnt.text = iMoveCnt.ToString();

			moveEnemies();
		}
		private void moveEntityToItsPlace(ChaserEntity _e)
		{
			_e.moveTo(_e.livingCellData.transform.position);
		}
		private void moveEntityToItsPlace(ChaserEntity _e, float _tweenDuration)
		{
			_e.transform.DOMove(_e.livingCellData.transform.position, _tweenDuration);
		}
		/// <summary>
		/// Loads the prefab named by GLOBAL.iSelectLevel2 under setupObjectParent and builds the
		/// board model from it. A failed load ends the game at once.
		/// </summary>
		private void parseSetupObject()
		{
			_setupData = null;
			ChaserGameSetupData.Instance.setResource(GLOBAL.iSelectLevel2.ToString());
			GameObject go = ChaserGameSetupData.Instance.getResource(setupObjectParent);
			if (go != null)
			{
				_setupData = go.GetComponent<ChaserLevelData>();
				_enemyEntities = new List<ChaserEntity>();
				_warpEntities = new List<ChaserEntity>();
				_trapEntities = new List<ChaserEntity>();
				bool _tagged = false;
				t3Star.text = _setupData.movesStar2.ToString();
				_levelCells = new List<ChaserCellData>();
				ChaserCellData[] _cells = go.GetComponentsInChildren<ChaserCellData>();
				// A prefab without its own cells gets the default grid, placed first among its
				// children, and the cells are queried again.
				if (_cells.Length <= 0)
				{
					GameObject grid = Instantiate(defaultGridPrefab, go.transform);
					grid.transform.SetAsFirstSibling();
					_cells = go.GetComponentsInChildren<ChaserCellData>();
				}
				_pathFinder.initialize(_cells);
				for (int i = 0; i < _cells.Length; i++)
				{
					_levelCells.Add(_cells[i]);
				}
				// Untagged entities are ignored and get no cell. With several PlayerCharacter
				// objects the last one found wins. Cells are claimed in hierarchy order, so an
				// earlier entity can take a cell a later one is closer to.
				ChaserEntity[] _entities = go.GetComponentsInChildren<ChaserEntity>();
				foreach (ChaserEntity _e in _entities)
				{
					_tagged = false;
					if (_e.gameObject.tag == "PlayerCharacter")
					{
						_playerEntity = _e;
						_tagged = true;
					}
					else if (_e.gameObject.tag == "EnemyCharacter")
					{
						_enemyEntities.Add(_e);
						_tagged = true;
					}
					else if (_e.gameObject.tag == "ObsWarp")
					{
						_warpEntities.Add(_e);
						_tagged = true;
					}
					else if (_e.gameObject.tag == "ObsTrap")
					{
						_trapEntities.Add(_e);
						_tagged = true;
					}

					if (_tagged)
					{
						assignNearestCellData(_cells, _e);
					}
				}
			}
			else
			{
				onGameOver();
			}
		}

		/// <summary>
		/// Scans only free cells, and each time a closer one turns up it releases the previous
		/// claim and claims the new cell; ties keep the first. Example: an entity at (0.9, 0) with
		/// free cells at (0, 0) and (2, 0) compares 0.9 with 1.1 and takes (0, 0), then snaps there
		/// without a tween.
		/// </summary>
		private void assignNearestCellData(ChaserCellData[] _cells, ChaserEntity _target)
		{
			float _lowestDistance = float.MaxValue;
			float _distance;

			foreach (ChaserCellData _c in _cells)
			{
				if (_c.inhabitant == null)
				{
					_distance = distance(_c.transform, _target.transform);
					if (_distance < _lowestDistance)
					{
						_lowestDistance = _distance;

						if (_target.livingCellData != null)
						{
							_target.livingCellData.inhabitant = null;
						}
						_target.livingCellData = _c;
						_c.inhabitant = _target;
					}
				}
			}

			if (_target.livingCellData != null)
			{
				_target.transform.position = _target.livingCellData.transform.position;
			}
		}

		private float distance(Transform _a, Transform _b)
		{
			return (_a.position - _b.position).magnitude;
		}

		private void requestPhaseCheck()
		{
			SoundMgr.Inst.PlaySFX(SOUND.SFX_MOVE);
			StartCoroutine(checkPhaseWithDelay());
		}

		private System.Collections.IEnumerator checkPhaseWithDelay()
		{
			yield return new WaitForSeconds(moveTweenDuration + phaseCheckerBufferTime);
			checkPhase();
		}

		/// <summary>
		/// INITIATING and AWAITING_INPUT do nothing here. Both moving phases go to checkMoveResult,
		/// which splits them again.
		/// </summary>
		private void checkPhase()
		{
			switch (gamePhase)
			{
			case Phase.PLAYER_MOVING:
				checkMoveResult();
				break;
			case Phase.ENEMY_MOVING:
				checkMoveResult();
				break;
			case Phase.TURN_ENDED:
				onTurnEnds();
				break;
			case Phase.GAME_OVER:
				onGameOver();
				break;
			case Phase.GAME_CLEAR:
				onGameCleared();
				break;
			}
		}

		/// <summary>
		/// An enemy steps only when consumeRemainingMoves returns true for it. Enemies on a trap
		/// cell go first, in trap order, then the rest in list order. One delayed phase check
		/// follows, and checkEnemyAttack calls back here while any enemy still has remainingMoves
		/// above zero, so larger allowances play out over several rounds.
		/// </summary>
		private void moveEnemies()
		{
			gamePhase = Phase.ENEMY_MOVING;
			List<ChaserEntity> _alreadyMoved = new List<ChaserEntity>();
			foreach (ChaserEntity _t in _trapEntities)
			{
				foreach (ChaserEntity _e in _enemyEntities)
				{
					if (_t.livingCellData == _e.livingCellData && _e.consumeRemainingMoves())
					{
						_alreadyMoved.Add(_e);
						moveEnemy(_e);
					}
				}
			}

			foreach (ChaserEntity _e in _enemyEntities)
			{
				// The Contains check comes first, so an enemy moved above spends no second move
				// here.
				if (_alreadyMoved.Contains(_e) == false && _e.consumeRemainingMoves())
				{
					moveEnemy(_e);
				}
			}

			requestPhaseCheck();
		}
		/// <summary>
		/// Relinks the enemy and both cells before the tween starts. RemoveRoad2 then drops the
		/// cell it left if a trap there allows it; the argument is null when the enemy stayed put.
		/// </summary>
		private void moveEnemy(ChaserEntity _e)
		{
			ChaserCellData candidateDest = null;
			ChaserCellData prevLivingData = null;
			List<ChaserCellData> _path = _pathFinder.findPath(_e.livingCellData, _playerEntity.livingCellData);

			if (_path != null && _path.Count > 0)
			{
				// The last entry of the path is taken as the enemy's next step. An empty path, or
				// none when a dropped cell cuts the enemy off, leaves the enemy in place.
				candidateDest = _path[_path.Count - 1];
			}

			if (candidateDest != null)
			{
				if (_e.livingCellData != null)
				{
					_e.livingCellData.inhabitant = null;
				}
				prevLivingData = _e.livingCellData;
				_e.livingCellData = candidateDest;
				candidateDest.inhabitant = _e;
				moveEntityToItsPlace(_e, moveTweenDuration);
			}
			RemoveRoad2(prevLivingData);
		}

		private Vector3 getCellPosition(ChaserCell _c)
		{
			return getCellPosition(_c.x, _c.y);
		}

		private Vector3 getCellPosition(int _x, int _y)
		{
			return new Vector3(gridTopLeft.x + gridCellSize.x * _x, gridTopLeft.y - gridCellSize.y * _y);
		}

		private int getSquaredDistanceBetween(ChaserCell _destination, int _fromX, int _fromY)
		{
			return (_fromX - _destination.x) * (_fromX - _destination.x) + (_fromY - _destination.y) * (_fromY - _destination.y);
		}

		public void onSwipeEnd(EasyTouch.SwipeDirection _direction)
		{
		}

		private void checkMoveResult()
		{
			switch (gamePhase)
			{
			case Phase.PLAYER_MOVING:
				checkPlayerAttack();
				break;
			case Phase.ENEMY_MOVING:
				checkEnemyAttack();
				break;
			}
		}

		/// <summary>
		/// Resolves the player's finished move. Every enemy on the player's cell dies, and the sum
		/// of their movePower goes both to this turn's remainingPlayerMoves and, through AddMove,
		/// to the player entity. Example: capturing enemies of power 1 and 2 grants 3 more moves.
		/// </summary>
		private void checkPlayerAttack()
		{
			//attack enemies
			int _stackedValue = 0;
			bool _hitEnemy = false;
			List<ChaserEntity> _deadEntities = new List<ChaserEntity>();
			foreach (ChaserEntity _e in _enemyEntities)
			{
				if (_e.livingCellData == _playerEntity.livingCellData)
				{
					//kill enemy
					_deadEntities.Add(_e);
					AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.KILL_ENEMY, 1);
					_stackedValue += _e.movePower;
					remainingPlayerMoves += _e.movePower;
					_hitEnemy = true;
				}
			}
			// Deaths are applied after the scan because removing from _enemyEntities inside its
			// own foreach would throw.
			foreach (ChaserEntity _dead in _deadEntities)
			{
				_dead.Die();
				_enemyEntities.Remove(_dead);
			}
			if (_hitEnemy)
			{
				SoundMgr.Inst.PlaySFX(SOUND.SFX_ADD);
				_playerEntity.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 1);
			}

			_playerEntity.livingCellData.inhabitant = _playerEntity;
			_usedMoves++;
			updateMoveCount();
			if (GLOBAL.iSelectLevelZone2 == 0 && GLOBAL.iSelectLevel == 0)
			{
				if (_usedMoves == 1)
				{
					gTutoHand.transform.localPosition = new Vector3(72.5f, 68f, 0f);
				}
				else if (_usedMoves == 2)
				{
					gTutoHand.SetActive(false);
				}
			}

			if (_stackedValue != 0)
			{
				((ChaserPlayerEntity)_playerEntity).AddMove(_stackedValue);
			}

			// When a warp starts, StartWarp finishes the move and calls MoveEndLogic itself.
			if (!CheckWarp(_deadEntities))
			{
				MoveEndLogic();
			}
		}

		/// <summary>
		/// Ends a player move, whether direct or after a warp. SetTrap is called on traps under the
		/// player. The game clears when no enemy is left, and with moves left the player is asked
		/// again. Otherwise the enemies move, unless the budget is spent: budget 10 with 10 used
		/// gives iMoveCnt 0, and the out-of-moves popup is shown while play waits.
		/// </summary>
		private void MoveEndLogic()
		{
			foreach (ChaserEntity _t in _trapEntities)
			{
				if (_t.livingCellData == _playerEntity.livingCellData)
				{
					((ObsTrap)_t).SetTrap();
				}
			}

			RemoveRoad();

			if (_enemyEntities.Count <= 0)
			{
				gamePhase = Phase.GAME_CLEAR;
				checkPhase();
			}
			else if (remainingPlayerMoves <= 0)
			{
				if (iMoveCnt <= 0 && _usedMoves != 0)
				{
					PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_OUTOFMOVES, false);
				}
				else
				{
					moveEnemies();
				}
			}
			else
			{
				gamePhase = Phase.AWAITING_INPUT;
				showAvailablePlayerMove();
			}
		}

		/// <summary>
		/// Treats the first two warp entities as a linked pair: standing on either sends the player
		/// to the other's cell and position. The placeholder values of the last branch are never
		/// used, since bWarp stays false there.
		/// </summary>
		private bool CheckWarp(List<ChaserEntity> _deadEntities)
		{
			bool bWarp = false;

			if (_warpEntities.Count != 0)
			{
				ChaserCellData wCellData;
				Vector3 wPos;
				if (_warpEntities[0].livingCellData == _playerEntity.livingCellData)
				{
					bWarp = true;
					Debug.Log("WARP");
					wCellData = _warpEntities[1].livingCellData;
					wPos = _warpEntities[1].transform.position;
				}
				else if (_warpEntities[1].livingCellData == _playerEntity.livingCellData)
				{
					bWarp = true;
					Debug.Log("WARP");
					wCellData = _warpEntities[0].livingCellData;
					wPos = _warpEntities[0].transform.position;
				}
				else
				{
					wCellData = new ChaserCellData();
					wPos = new Vector3(0f, 0f, 0f);
				}

				if (bWarp)
				{
					SoundMgr.Inst.PlaySFX(SOUND.SFX_WARP);
					StartCoroutine(StartWarp(wCellData, wPos, _deadEntities));
				}
			}
			return bWarp;
		}
		/// <summary>
		/// Moves the player's cell link and position straight to the partner warp between two 0.15
		/// s waits, then captures enemies on the arrival cell as checkPlayerAttack does, without
		/// counting another move.
		/// </summary>
		private System.Collections.IEnumerator StartWarp(ChaserCellData _warpCellData, Vector3 _warpPos, List<ChaserEntity> _deadEntities)
		{
			((ChaserPlayerEntity)_playerEntity).WarpStart();

			yield return new WaitForSeconds(0.15f);
			bool bCatch = false;
			int _stackedValue = 0;
			AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.GO_SECRET_PASSAGE, 1);
			_playerEntity.livingCellData = _warpCellData;
			_playerEntity.transform.position = _warpPos;
			((ChaserPlayerEntity)_playerEntity).WarpEnd();

			yield return new WaitForSeconds(0.15f);
			// The enemies caught before the warp have already died in checkPlayerAttack.
			_deadEntities.Clear();
			foreach (ChaserEntity _e in _enemyEntities)
			{
				if (_e.livingCellData == _playerEntity.livingCellData)
				{
					//kill enemy
					_deadEntities.Add(_e);
					AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.KILL_ENEMY, 1);
					_stackedValue += _e.movePower;
					remainingPlayerMoves += _e.movePower;
					bCatch = true;
				}
			}
			foreach (ChaserEntity _dead in _deadEntities)
			{
				_dead.Die();
				_enemyEntities.Remove(_dead);
			}

			if (bCatch)
			{
				SoundMgr.Inst.PlaySFX(SOUND.SFX_ADD);
				_playerEntity.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 1);
				((ChaserPlayerEntity)_playerEntity).AddMove(_stackedValue);
			}

			_playerEntity.livingCellData.inhabitant = _playerEntity;
			updateMoveCount();

			if (_enemyEntities.Count <= 0)
			{
				gamePhase = Phase.GAME_CLEAR;
				checkPhase();
				yield break;
			}

			MoveEndLogic();
		}
		public int GetUsedMoves()
		{
			return _usedMoves;
		}
		private void RemoveRoad()
		{
		}

		/// <summary>
		/// Drops the given cell, the one an entity has just left, when a trap on it reports
		/// RemoveCheck. The cell leaves _levelCells and is destroyed, the trap runs its RemoveRoad,
		/// and the path finder is rebuilt from the remaining cells so enemy routes avoid the gap.
		/// </summary>
		private void RemoveRoad2(ChaserCellData _cd)
		{
			List<ChaserEntity> _deadEntities = new List<ChaserEntity>();
			List<ChaserCellData> _deadCells = new List<ChaserCellData>();
			bool bRemove = false;

			foreach (ChaserEntity _t in _trapEntities)
			{
				if (((ObsTrap)_t).RemoveCheck() && _t.livingCellData == _cd)
				{
					bRemove = true;
					Debug.Log("RemoveRoad : " + _t.livingCellData);
					foreach (ChaserCellData _cell in _levelCells)
					{
						if (_t.livingCellData == _cell)
						{
							_deadCells.Add(_cell);
						}
					}
					_deadEntities.Add(_t);
				}
			}
			if (bRemove)
			{
				foreach (ChaserEntity _dead in _deadEntities)
				{
					((ObsTrap)_dead).RemoveRoad();
				}
				foreach (ChaserCellData _dc in _deadCells)
				{
					_levelCells.Remove(_dc);
					Destroy(_dc.gameObject);
					AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.TRAP, 1);
				}
				ChaserCellData[] _updateCells = new ChaserCellData[_levelCells.Count];
				for (int i = 0; i < _levelCells.Count; i++)
				{
					_updateCells[i] = _levelCells[i];
				}
				_pathFinder.initialize(_updateCells);
			}
		}

		/// <summary>
		/// Resolves a round of enemy steps among enemies with movePower above zero that have not
		/// been absorbed this round. Reaching the player's cell loses the game. An enemy that has
		/// used all its moves absorbs, through stackMovePower, every other finished enemy on its
		/// cell. Example: with finished A then B on one cell, A absorbs B and B is then skipped, so
		/// the pair merges once.
		/// </summary>
		private void checkEnemyAttack()
		{
			bool _hitPlayer = false;
			bool _hitEnemy = false;
			List<ChaserEntity> _deadEntities = new List<ChaserEntity>();
			foreach (ChaserEntity _e in _enemyEntities)
			{
				if (_e.movePower > 0 && !_deadEntities.Contains(_e))
				{
					if (_e.livingCellData == _playerEntity.livingCellData)
					{
						_hitPlayer = true;
					}

					if (_e.remainingMoves == 0)
					{
						foreach (ChaserEntity _e2 in _enemyEntities)
						{
							if (_e2.movePower > 0 && _e != _e2 && _e2.remainingMoves == 0 && _e.livingCellData == _e2.livingCellData)
							{
								_e.livingCellData.inhabitant = _e;
								_e.stackMovePower(_e2);
								_deadEntities.Add(_e2);
								_hitEnemy = true;
							}
						}
					}

					foreach (ChaserEntity _t in _trapEntities)
					{
						if (_t.livingCellData == _e.livingCellData)
						{
							((ObsTrap)_t).SetTrap();
						}
					}
				}
			}

			foreach (ChaserEntity _dead in _deadEntities)
			{
				_dead.Die();
				_enemyEntities.Remove(_dead);
			}

			bool _hasMoreEnemy = false;
			foreach (ChaserEntity _e in _enemyEntities)
			{
				if (_e.remainingMoves > 0)
				{
					_hasMoreEnemy = true;
					break;
				}
			}

			if (!_hitPlayer && _hitEnemy)
			{
				SoundMgr.Inst.PlaySFX(SOUND.SFX_ADD);
			}

			RemoveRoad();
			if (_hitPlayer)
			{
				((ChaserPlayerEntity)_playerEntity).GameOver();
				gamePhase = Phase.GAME_OVER;
				checkPhase();
			}
			else
			{
				// Another round runs while any enemy has moves left. Otherwise TURN_ENDED leads
				// through onTurnEnds to a fresh turn.
				if (_hasMoreEnemy)
				{
					moveEnemies();
				}
				else
				{
					gamePhase = Phase.TURN_ENDED;
					checkPhase();
				}
			}
		}

		private void onGameStarts()
		{
			_usedMoves = 0;
			if (_setupData != null)
			{
				remainingPlayerMoves = _setupData.startingMoves;
				remainingSkipMoves = _setupData.skips;
			}
			updateSkipButton();
			if (GLOBAL.iSelectLevelZone2 == 0 && GLOBAL.iSelectLevel == 0)
			{
				gTutoHand = GameObject.Find("Tutorial_hand");
			}
			tLevel.text = "Level " + (GLOBAL.iSelectLevel + 1);
			_playStartTime = Time.time;
		}

		/// <summary>
		/// Each turn gives the player one move and resets every enemy's allowance. The selectors
		/// are built before that reset.
		/// </summary>
		private void onTurnStarts()
		{
			remainingPlayerMoves = 1;
			gamePhase = Phase.AWAITING_INPUT;
			updateMoveCount();
			showAvailablePlayerMove();
			foreach (ChaserEntity _e in _enemyEntities)
			{
				_e.resetRemainingMoves();
			}
		}

		private void onTurnEnds()
		{
			onTurnStarts();
		}

		/// <summary>
		/// A failed game records zero stars and the seconds since _playStartTime, then shows its
		/// popup after the ShowPopup delay.
		/// </summary>
		private void onGameOver()
		{
			SoundMgr.Inst.PlaySFX(SOUND.SFX_OVER);
			ChaserGameResult.recordLastGame(_setupData == null ? "No Level" : _setupData.levelCode, _usedMoves, 0, false, Time.time - _playStartTime);
			StartCoroutine(ShowPopup(0));
		}

		private void onGameCleared()
		{
			SoundMgr.Inst.PlaySFX(SOUND.SFX_CLEAR);
			ChaserGameResult.recordLastGame(_setupData == null ? "No Level" : _setupData.levelCode, _usedMoves, getStarCount(), true, Time.time - _playStartTime);
			StartCoroutine(ShowPopup(1));
		}

		/// <summary>
		/// On a clear, the global index is level + zone × levels per zone. Only when that index
		/// reaches the frontier iLevel2 does the frontier move to index + 1, and landing on a zone
		/// boundary opens the next zone unless the last is already open. Example with 20 per zone:
		/// zone 1, level 19 gives index 39 and frontier 40, and 40 % 20 = 0 opens the next zone.
		/// </summary>
		private System.Collections.IEnumerator ShowPopup(int _iType)
		{
			yield return new WaitForSeconds(1.55f);

			if (_iType == 0)
			{
				PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_LEVEL_FAIL, false);
			}
			else
			{
				if (GLOBAL.iLevel2 <= GLOBAL.iSelectLevel + GLOBAL.iSelectLevelZone2 * DEFINE.MAX_LEVEL[(int)DEFINE.GAMETYPE.KGO])
				{
					GLOBAL.iLevel2 = GLOBAL.iSelectLevel + GLOBAL.iSelectLevelZone2 * DEFINE.MAX_LEVEL[(int)DEFINE.GAMETYPE.KGO] + 1;

					if (GLOBAL.iLevel2 % DEFINE.MAX_LEVEL[(int)DEFINE.GAMETYPE.KGO] == 0 && GLOBAL.iLevelZone2 < DEFINE.MAX_LEVEL_ZONE - 1)
					{
						GLOBAL.iLevelZone2++;
					}
				}
				DataMgr.Inst.SaveData();

				PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_LEVEL_CLEAR, false);
			}
		}

		/// <summary>
		/// Spends a skip only while input is awaited. Zero player moves hand the turn to the
		/// enemies.
		/// </summary>
		public void onSkipClicked()
		{
			if (gamePhase == Phase.AWAITING_INPUT && remainingSkipMoves > 0)
			{
				remainingSkipMoves--;
				remainingPlayerMoves = 0;
				removeMoveSelectionButtons();
				updateSkipButton();
				updateMoveCount();
				moveEnemies();
			}
		}

		public void onSkipProcess()
		{
			remainingSkipMoves--;
			remainingPlayerMoves = 0;
			removeMoveSelectionButtons();
			updateSkipButton();
			updateMoveCount();
			moveEnemies();
		}

		private void updateSkipButton()
		{
			if (remainingSkipMoves < 1)
			{
				gSkip[0].SetActive(false);
				gSkipGuide.SetActive(false);
			}
			else
			{
				tSkipCnt.text = remainingSkipMoves.ToString();
			}
		}

		/// <summary>
		/// Refreshes the labels and pushes remainingPlayerMoves to the player entity, so _setupData
		/// and the player must be set. Example: budget 12 with 5 used shows 7.
		/// </summary>
		private void updateMoveCount()
		{
			if (_usedMoves <= _setupData.movesStar3)
			{
				t3Star.text = _setupData.movesStar2.ToString();
			}
			else if (_usedMoves <= _setupData.movesStar2)
			{
				t3Star.text = _setupData.movesStar2.ToString();
			}
			iMoveCnt = iMaxMoves - _usedMoves;
			tMoveCnt.text = iMoveCnt.ToString();
			_playerEntity.updateRemainingMoves(remainingPlayerMoves);
			tEnemy.text = _enemyEntities.Count.ToString();
		}

		/// <summary>
		/// Example with movesStar3 8 and movesStar2 12: 8 moves give 3 stars, 10 give 2, 13 give 1.
		/// Without level data the result is 3.
		/// </summary>
		private int getStarCount()
		{
			if (_setupData == null)
			{
				return 3;
			}
			if (_usedMoves <= _setupData.movesStar3)
			{
				return 3;
			}
			if (_usedMoves <= _setupData.movesStar2)
			{
				return 2;
			}
			return 1;
		}

		/// <summary>
		/// Spawns one selector per non-null neighbour of the player's cell. Cells holding an enemy,
		/// trap or warp still get one, from playerMoveSelectorPrefab1 instead of prefab2, so the
		/// player may step onto them. Each selector gets this controller and its cell.
		/// </summary>
		private void showAvailablePlayerMove()
		{
			_availablePlayerMoveSelections = new List<ChaserPlayerMoveSelection>();

			GameObject _go;
			ChaserPlayerMoveSelection _s;
			foreach (ChaserCellData _c in _playerEntity.livingCellData.neighbors)
			{
				bool bFree = true;
				if (_c != null)
				{
					//EnemyCheck
					foreach (ChaserEntity _e in _enemyEntities)
					{
						if (_e.livingCellData == _c)
						{
							bFree = false;
						}
					}
					//TrapCheck
					foreach (ChaserEntity _e in _trapEntities)
					{
						if (_e.livingCellData == _c)
						{
							bFree = false;
						}
					}
					//WarpCheck
					foreach (ChaserEntity _e in _warpEntities)
					{
						if (_e.livingCellData == _c)
						{
							bFree = false;
						}
					}

					if (bFree)
					{
						_go = Instantiate(playerMoveSelectorPrefab2, moveSelectionButtonParent);
					}
					else
					{
						_go = Instantiate(playerMoveSelectorPrefab1, moveSelectionButtonParent);
					}
					_go.transform.position = _c.transform.position;
					_s = _go.gameObject.GetComponent<ChaserPlayerMoveSelection>();
					_s.controller = this;
					_s.linkedCell = _c;
					_availablePlayerMoveSelections.Add(_s);
				}
			}
		}

		/// <summary>
		/// Destroys the selector objects but keeps the list, which the next showAvailablePlayerMove
		/// replaces.
		/// </summary>
		private void removeMoveSelectionButtons()
		{
			for (int i = _availablePlayerMoveSelections.Count - 1; i >= 0; i--)
			{
				Destroy(_availablePlayerMoveSelections[i].gameObject);
			}
		}

		/// <summary>
		/// With a move left, it relinks the player to the chosen cell, tweens there, clears the
		/// selectors, spends the move, lets RemoveRoad2 drop the cell just left, and checks after
		/// the tween delay. With none left it checks at once.
		/// </summary>
		public void onPlayerMoveSelected(ChaserCellData _c)
		{
			if (remainingPlayerMoves > 0)
			{
				if (_playerEntity.livingCellData != null)
				{
					_playerEntity.livingCellData.inhabitant = null;
				}
				ChaserCellData prevLivingCell = _playerEntity.livingCellData;
				_playerEntity.livingCellData = _c;
				_c.inhabitant = _playerEntity;
				moveEntityToItsPlace(_playerEntity, moveTweenDuration);
				removeMoveSelectionButtons();
				remainingPlayerMoves--;
				RemoveRoad2(prevLivingCell);
				gamePhase = Phase.PLAYER_MOVING;
				requestPhaseCheck();
			}
			else
			{
				gamePhase = Phase.PLAYER_MOVING;
				checkPhase();
			}
		}
		private enum Phase
		{
			INITIATING,
			AWAITING_INPUT,
			PLAYER_MOVING,
			ENEMY_MOVING,
			TURN_ENDED,
			GAME_OVER,
			GAME_CLEAR,
		}

		private enum Direction
		{
			UP,
			DOWN,
			LEFT,
			RIGHT,
			NONE,
		}

		/// <summary>
		/// Reloads the game scene; Start then loads the same level, since this leaves the GLOBAL
		/// selection as it is.
		/// </summary>
		public void TouchRetry()
		{
			SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
			global::Global.SceneControl.load(global::Global.SceneControl.GAME_SCENE, LoadSceneMode.Single);
		}

		public void TouchPause()
		{
			PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_CONFIG, false);
		}

		public static ChaserGameControl Inst = null;
	}
}
