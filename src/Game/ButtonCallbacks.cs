/*
 * Button handlers: one reloads the scene at build index 1, the other only logs.
 */
using UnityEngine;
using Util;

namespace Game {
public class ButtonCallbacks : MonoBehaviour {
  public void reloadScene() {
    UnityEngine.SceneManagement.SceneManager.LoadScene(1);
  }
  
  public void testFunction(Vector2 _pos) {
    Debug.Log("Move");
  }
}
}
