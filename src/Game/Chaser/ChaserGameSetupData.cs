/*
 * Keeps the chosen level id across scene loads and turns it into a level instance by loading the
 * matching prefab from the current zone's stage folder under Resources.
 */
using UnityEngine;

namespace Game.Chaser
{
    public class ChaserGameSetupData : MonoBehaviour
    {
        /// <summary>
        /// Created on first access. DontDestroyOnLoad is applied in Awake, at once, so it keeps the
        /// loaded level id across scene loads.
        /// </summary>
        public static ChaserGameSetupData Instance
        {
            get
            {
                if(_instance == null)
                {
                    GameObject _obj = new GameObject();
                    _obj.name = "ChaserGameSetupData";
                    _instance = _obj.AddComponent<ChaserGameSetupData>();
                }
                return _instance;
            }
            // The setter ignores any value; only the getter sets _instance.
            private set
            { }
        }

        private static ChaserGameSetupData _instance;
        private string _resourceID;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void setResource(string _id)
        {
            _resourceID = _id;
        }

        /// <summary>
        /// The zone number in the folder is 1-based. The result is null when nothing exists at that
        /// path, and the controller then ends the game.
        /// </summary>
        public GameObject getResource(Transform _into)
        {
            string _folderName = "KG_Levels/Stage" + Util.Utils.formatNumber5(BO.Global.GLOBAL.iSelectLevelZone2 + 1) + "/";
            Debug.Log("sFolderName:" + _folderName + _resourceID);
            Object _obj = Resources.Load(_folderName + _resourceID);
            if (_obj != null)
            {
                return Instantiate(_obj, _into) as GameObject;
            }
            return null;
        }
    }
}
