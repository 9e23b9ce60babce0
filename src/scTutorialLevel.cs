/*
 * Shows the in-game tutorial for the selected level. Start hides every tutorial and tutorial-map
 * object, then, if the tutorial flag is set, PlayTutorial turns on the object for that level.
 */
using UnityEngine;
using TELLAVEL.Global;

public class scTutorialLevel : MonoBehaviour {

    public GameObject[] goTutorial;
    public GameObject[] goTutorialMap;

    public GameObject goLevel;

    // Use this for initialization
    void Start () {
        for (int i = 0; i < goTutorial.Length; i++)
            goTutorial[i].SetActive(false);
        for (int i = 0; i < goTutorialMap.Length; i++)
            goTutorialMap[i].SetActive(false);

        if (scGlobal.bInGameTutorial)
            PlayTutorial();
    }
	
	// Update is called once per frame
	void Update () {

    }

    public void PlayTutorial()
    {
        // The first tutorial level shows goTutorial[0] and the second shows goTutorial[3]; only
        // these two checks activate anything.
        if (scGlobal.iSelectLevel == scDefine.INGAME_TUTORIAL_LEVEL[0] && scGlobal.bInGameTutorial)
        {
            goTutorial[0].SetActive(true);
        }
        if (scGlobal.iSelectLevel == scDefine.INGAME_TUTORIAL_LEVEL[1] && scGlobal.bInGameTutorial)
        {
            goTutorial[3].SetActive(true);
        }
        // Item-unlock levels only return here, and nothing follows, so this method shows nothing
        // for them.
        if( scGlobal.iSelectLevel == scDefine.INGAME_ITEM_UNLOCK_LEVEL[0] && scGlobal.bInGameTutorial)
        {
            return;
        }
        else if (scGlobal.iSelectLevel == scDefine.INGAME_ITEM_UNLOCK_LEVEL[1] && scGlobal.bInGameTutorial )
        {
            return;

        }
    }
}
