/*
 * Runs a touch tutorial by adding points for each touch start and each sustained touch. When the
 * total reaches pointsToSkipTouchTutorial, the finger hint fades and is destroyed after its fuse,
 * the game's start time is reset, and the tutorial is saved as seen. The object deactivates itself
 * on Start.
 */
namespace Tutorial
{
	using Game;
	using Game.FX;

	using Data;
	using DG.Tweening;

	using UnityEngine;
	
	public class TutorialControl : MonoBehaviour
	{
		public GameControl gameControl;
		public GameObject tutorialFingerObject;
		public ItemGenerator itemGenerator;
		public ObstacleGenerator obstacleGenerator;
		
		private int _touchPoints;
		
		public int pointsOnTouchStart = 10;
		public int pointsOnTouchSustain = 1;
		
		public int pointsToSkipTouchTutorial = 40;

		private bool _isInTouchTutorial = true;

		void Start()
		{
			gameObject.SetActive(false);
		}

		private void enableGenerators()
		{
		}
		
		private void fadeFingers()
		{
			_isInTouchTutorial = false;
			DOTween.Play(tutorialFingerObject, "fade_anim");
			
			FusedObject fuse = tutorialFingerObject.GetComponent<FusedObject>();
			
			if (fuse != null)
			{
				fuse.destroyIn(fuse.fuseTime);
			}	
		}
		
		public void onTouchStart(Vector2 _screenPoint)
		{
			if (_isInTouchTutorial == false)
				return;
			
			_touchPoints += pointsOnTouchStart;
			
			checkForTouchTutorialCompletion();
		}
		
		public void onTouchSustained()
		{
			if (_isInTouchTutorial == false)
				return;

			_touchPoints += pointsOnTouchSustain;
			
			checkForTouchTutorialCompletion();
		}
		
		private void checkForTouchTutorialCompletion()
		{
			// With the defaults, four touch starts (4×10 = 40) finish it, or one start plus 30
			// sustained touches; fadeFingers clears _isInTouchTutorial, so this runs only once.
			if (_touchPoints >= pointsToSkipTouchTutorial)
			{				
				fadeFingers();
				enableGenerators();
				
				gameControl.resetStartTime();
				
				SavedData.Instance.seenTutorial = true;
			}
		}
	}
}
