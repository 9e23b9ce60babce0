/*
 * Drives one falling pickup: it picks a random size at start, switches on or off against a count,
 * and reacts when a player touches it. Trigger and solid contacts both go through
 * processCollision. While the game is playing, that method gives the player one point, plays the
 * sound, spawns the effect and removes the item.
 */
using Game.FX;
using UnityEngine;

namespace Game
{
  public class ItemBehavior : MonoBehaviour
  {
    public int idx;
    public float scaleMin = 0.7f, scaleMax = 1.3f;

    public FusedParticle particlePart;
    public GameObject destroyFX;
    public Rigidbody2D rigid;
    public SpriteRenderer spr;

    public string obtainSoundKey;
    // Start is called before the first frame update
    void Start()
    {
      transform.localScale = Vector3.one * Random.Range(scaleMin, scaleMax);
      SetActivation(0);
    }

    /// <summary>
    /// Items with idx 0 are left as they are. Any other item becomes solid and opaque only once the
    /// count reaches its idx; for example, idx 3 stays faded and without physics at counts 0 to 2.
    /// </summary>
    public void SetActivation(int _iCnt)
    {
      if (idx == 0)
      {
        return;
      }

      if (idx <= _iCnt)
      {
        spr.color = new Color(1f, 1f, 1f, 1f);
        rigid.simulated = true;
      }
      else
      {
        spr.color = new Color(1f, 1f, 1f, 0.5f);
        rigid.simulated = false;
      }
    }

    void OnTriggerEnter2D(Collider2D _other)
    {
      processCollision(_other);
    }

    void OnCollisionEnter2D(Collision2D _other)
    {
      processCollision(_other.collider);
    }

    void processCollision(Collider2D _other)
    {
      if (GameControl.isPlaying())
      {
        PlayerBehavior playerCaught = _other.gameObject.GetComponent<PlayerBehavior>();
        if (playerCaught != null)
        {
          playerCaught.increaseScore(1);
          ELNOVO.Manager.SoundMgr.SFX(obtainSoundKey);
          if (destroyFX != null)
          {
            GameObject fx = Instantiate(destroyFX, transform.position, Quaternion.identity);
          }
          destroySelf();
        }
      }
    }

    private void destroySelf()
    {
      if (particlePart != null)
      {
        // Moving the particle to the parent lets it outlive the item's Destroy and end after its
        // own fuse time.
        particlePart.transform.SetParent(transform.parent);
        particlePart.destroyIn(particlePart.fuseTime);
      }

      Destroy(gameObject);
    }
  }
}
