/*
 * Serves as the startup scene. It sets a 60 fps target, waits until the end of the first frame,
 * initializes GameDataStatus, then replaces itself with the lobby scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Data;

namespace Loader {

public class LoaderSceneControl : MonoBehaviour {

    void Start() {
        StartCoroutine(initLoader());
        Application.targetFrameRate = 60;
        Debug.unityLogger.logEnabled = true;
    }

    IEnumerator initLoader() {
        yield return new WaitForEndOfFrame();

        Debug.Log("initLoader 0");
        GameDataStatus.Instance.init();

        Debug.Log("initLoader 1");
        Global.SceneControl.load(Global.SceneControl.LOBBY_SCENE, LoadSceneMode.Single);
    }
}

}
