/*
 * Button handler that starts a level once. It builds the field, starts the session with the
 * level's target and limit, then initializes the goal panel found by a platform-specific path.
 */
using UnityEngine;
using UnityEngine.UI;

using TELLAVEL.Global;

[RequireComponent(typeof(Button))]
public class StarLevelButton : MonoBehaviour {

    public bool _bClick = false;

    public void OnClick()
    {

        // Clicks during a UI animation, or after a first completed click, are ignored.
        if (CPanel.uiAnimation > 0)
            return;

        if (_bClick)
            return;

        // The field is built before scGoals.init runs, since init counts Jelly and Slot objects in
        // the scene.
        FieldAssistant.main.CreateField();

        SessionAssistant.main.StartSession(LevelProfile.main.target, LevelProfile.main.limitation);

        if (scDefine.PLATFORM == scDefine.VERSION.MOBILE)
            GameObject.Find("ui_top/4goals").GetComponent<scGoals>().init();
        else
        if(scDefine.PLATFORM == scDefine.VERSION.PAD)
            GameObject.Find("ui_left/goals/4goals").GetComponent<scGoals>().init();
        _bClick = true;
    }
}
