/*
 * Exposes its single instance and a once-only flag: Init sets bInit on the first call and returns
 * at once on every later call.
 */
using UnityEngine;

namespace ELNOVO.Manager
{
    public class CloudSaveMgr : MonoBehaviour
    {
        public static CloudSaveMgr Inst;
        private void Awake()
        {
            Inst = this;
            bInit = false;
        }
        private bool bInit;


        public void Init()
        {
            if (bInit) return;

            bInit = true;
        }

        public void SaveData()
        {
        }

        public void LoadData()
        {
        }
    }
}
