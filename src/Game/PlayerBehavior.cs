/*
 * Represents the ball. It adds score on pickups and passes it on for the clear check, and ends the
 * game when it falls below y −9 or moves past |x| 5.5. GameControl calls processDeath once on a
 * loss.
 */
using UnityEngine;
using UnityEngine.UI;

using Game.FX;
using BO.Global;
using ELNOVO.Manager;

namespace Game {

public class PlayerBehavior : MonoBehaviour {
	
	public Text scoreCounter;
	public Text bestScoreCounter;

	[HideInInspector]
	public int score;

	public FusedObject selfFuse;
	public FusedParticle particlePart;

    void Start() {
        updateScore();
    }

    public void SetFirstPosition(float fX, float fY) {
        gameObject.transform.position = new Vector3(fX, fY, gameObject.transform.position.z);
    }

    public void updateScore() {
    }

	public void increaseScore(int _amount) {
		// Points arriving after the level has ended are ignored.
		if(GameControl.isPlaying()) {
			score += _amount;
			updateScore();
			AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.GOT_DUCK, 1);
			GameControl.checkForGameClear(score);
		}
	}

	public void processDeath() {
		DG.Tweening.DOTween.Play(gameObject, "death_anim");
		
		if(particlePart != null) {
			// Detaches the particles so they keep playing after the ball object is destroyed.
			particlePart.transform.SetParent(transform.parent);
			particlePart.destroyIn(particlePart.fuseTime);
		}
		
		selfFuse.destroyIn(selfFuse.fuseTime);
	}

	void FixedUpdate() {
		if(GameControl.isPlaying()) {
			if(transform.position.y < -9f) {
				GameControl.gameOver(this, false);
			}
			else if(Mathf.Abs(transform.position.x) > 5.5f) {
				GameControl.gameOver(this, false);
			}
		}
	}

}

}
