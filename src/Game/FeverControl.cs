/*
 * Keeps a fever value that rises by multiplier times feverIncrement and falls by feverDecrement on
 * each onFixedUpdate call, never dropping below zero.
 */
using UnityEngine;
using Util;

namespace Game {
public class FeverControl : MonoBehaviour{
  private int _currentFever = 0;
  
  public int feverLevelOne = 1000;
  public int feverLevelTwo = 2000;
  public int feverLevelThree = 3000;
  public int feverDecrement = 2;
  public int feverIncrement = 150;
  
  public void onFixedUpdate() {
    _currentFever -=feverDecrement;
    if(_currentFever < 0) {
      _currentFever = 0;
    }
  }
  
  public void increaseFever(int _multiplier) {
   // With the default increment, a multiplier of 3 adds 450.
   _currentFever += _multiplier * feverIncrement;
  }
}
}
