/*
 * Marks an obstacle that becomes solid once the player's point count reaches its idx, and ends the
 * game on contact. GameControl re-runs SetActivation after each pickup. On contact it reports an
 * achievement, calls gameOver and destroys itself.
 */
using UnityEngine;

using Game.FX;
using BO.Global;
using ELNOVO.Manager;

namespace Game {

public class ObstacleBehavior : MonoBehaviour {

    public int idx;

    public FusedParticle particlePart;
    public GameObject destroyFX;

    public Rigidbody2D rigid;
    public SpriteRenderer spr;

    public float scaleMin = 0.7f;
    public float scaleMax = 1.3f;

    void Start() {
        // Random uniform scale, for example between 0.7 and 1.3.
        transform.localScale = Vector3.one * Random.Range(scaleMin, scaleMax);
        SetActivation(0);
    }

    public void SetActivation(int _iCnt) {
        // With idx 0, the obstacle keeps its prefab color and simulation state unchanged.
        if(idx == 0) { return; }
        
        // For example, with idx 2 the obstacle is faded and not simulated at 0–1 points, then
        // solid from 2 points on.
        if(idx <= _iCnt) {
            spr.color = new Color(0f, 0f, 0f, 1f);
            rigid.simulated = true;
        }
        else {
            spr.color = new Color(0f, 0f, 0f, 0.5f);
            rigid.simulated = false;
        }
    }

    void OnTriggerEnter2D(Collider2D _other) {
        if(GameControl.isPlaying()) {
            PlayerBehavior _player = _other.gameObject.GetComponent<PlayerBehavior>();
            if(_player != null) {
                AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.DUCK_GRINDER, 1);

                GameControl.gameOver(_player, true);
                destroySelf();
            }
        }
    }

    private void destroySelf() {
        if(particlePart != null) {
            // Reparenting lets the particles outlive Destroy until their fuse ends.
            particlePart.transform.SetParent(transform.parent);
            particlePart.destroyIn(particlePart.fuseTime);
        }
        if(destroyFX != null) {
            GameObject _go = Instantiate(destroyFX, transform.position, Quaternion.identity);
        }
        
        Destroy(gameObject);
    }

}

}
