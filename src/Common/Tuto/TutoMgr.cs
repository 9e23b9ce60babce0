using UnityEngine;
using BO.Global;
using ELNOVO.Manager;

namespace Common.Tuto
{
    /// <summary>
    /// First-play tutorial over GLOBAL.iTutoIdx (steps in GLOBAL.TUTO). gTuto[i] is the guide
    /// shown at step i; a scene fills only the steps that happen in it.
    /// </summary>
    public class TutoMgr : MonoBehaviour
    {
        public static TutoMgr Inst = null;

        public GameObject[] gTuto;

        void Awake()
        {
            Inst = this;
        }

        void Start()
        {
            // A new game starts at step 0 and goes straight to the first guide.
            if (GLOBAL.bTuto && GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.NONE)
                NextTuto();
            else
                ActiveTuto();
        }

        /// <summary>
        /// Moves to the next step and saves it; past the last step the tutorial is over.
        /// </summary>
        public void NextTuto()
        {
            GLOBAL.iTutoIdx++;
            if (GLOBAL.iTutoIdx >= (int)GLOBAL.TUTO.END)
                GLOBAL.bTuto = false;

            DataMgr.Inst.SaveTuto();
            ActiveTuto();
        }

        /// <summary>
        /// Shows only the guide of the current step, none once the tutorial is over.
        /// </summary>
        public void ActiveTuto()
        {
            for (int i = 0; i < gTuto.Length; i++)
            {
                if (gTuto[i] != null)
                    gTuto[i].SetActive(GLOBAL.bTuto && i == GLOBAL.iTutoIdx);
            }
        }
    }
}
