/*
 * Stone chip behaviour. On Awake it marks its chip as a simple chip. Its destroy coroutine adds
 * score, plays a sound and an effect, then removes the object, keeping the session's shared
 * matching count balanced along the way.
 */
using UnityEngine;
using BO.Global;

[RequireComponent(typeof(Chip))]
public class StoneChip : MonoBehaviour
{

    public Chip chip;

    bool mMatching = false;
    public bool matching
    {
        get
        {
            return mMatching;
        }
        set
        {
            // Setting the same value again returns early, so the shared
            // SessionAssistant.main.matching counter rises and falls at most once per stone.
            if (value == mMatching)
                return;
            mMatching = value;
            if (mMatching)
                ++SessionAssistant.main.matching;
            else
                --SessionAssistant.main.matching;
        }
    }

    void OnDestroy()
    {
        // Clearing the flag here decrements the shared count if the object is destroyed while
        // still marked matching.
        matching = false;
    }

	void Awake()
	{
		// RequireComponent guarantees a Chip exists, so this lookup finds one.
		chip = GetComponent<Chip>();
		chip.chipType = "SimpleChip";
	}

    System.Collections.IEnumerator DestroyChipFunction()
    {
        ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(BO.Global.DEFINE.ACHIEVEMENT.CLEAR_ROCK, 1);

        // The stone counts as matching for 0.1 seconds while 50 is added to the score.
        matching = true;
        SessionAssistant.main.setScore(50);

        yield return new WaitForSeconds(0.1f);

        matching = false;

        chip.ParentRemove();
        
        ELNOVO.Manager.SoundMgr.Inst.PlaySFX("37_Roll_Stone");
        GameObject eff = Util.Utils.LoadPrefabTA("ingame/Effect/Optimization/Optimization_circle_stone");
        // The effect is parented to the chip's parent rather than the chip, so it outlives the
        // Destroy below and removes itself after 0.57 seconds.
        eff.transform.parent = gameObject.transform.parent;
        eff.transform.localPosition = Vector2.zero;
        eff.transform.localScale = new Vector3(500, 500, 500);
        eff.name = "stone";
        DestroyObject(eff, 0.57f);
        yield return new WaitForSeconds(0.25f);
        

        Destroy(gameObject);
    }
}
