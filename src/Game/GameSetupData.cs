/*
 * Holds a resource id for the next game and turns it into an instantiated prefab. Instance creates
 * a new GameObject with this component the first time it is read. Start keeps that object alive
 * across scene loads, so an id set in one scene can be read in a later one. Call setResource
 * before getResource.
 */
using UnityEngine;

namespace Game
{
    public class GameSetupData : MonoBehaviour
    {
        static GameSetupData _instance;
        public static GameSetupData Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject obj = new GameObject();
                    obj.name = "GameSetupData";
                    _instance = obj.AddComponent<GameSetupData>();
                }
                return _instance;
            }
            private set { }
        }

        string _resourceID = null;

        // Start is called before the first frame update
        void Start()
        {
            // 삭제 되지 않도록... ??
            DontDestroyOnLoad(this.gameObject);
        }

        public void setResource(string _id)
        {
            _resourceID = _id;
        }

        public GameObject getResource(Transform _2dParent, Transform _uiParent)
        {
            Debug.Log("getResource");
            string strLoadPath = string.Empty;

            // _resourceID must hold an integer string; int.Parse throws on null or non-numeric
            // text.
            strLoadPath = "RTM_MAP/r" + Util.Utils.formatNumber5(int.Parse(_resourceID));

            Debug.Log("getResource :" + strLoadPath);
            Object resource = Resources.Load(strLoadPath);
            if (resource != null)
            {
                return Instantiate(resource, _2dParent) as GameObject;
            }

            return null;
        }
    }
}
