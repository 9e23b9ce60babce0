using UnityEngine;
using System.Collections.Generic;

public class scTutorial : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	    // A fresh dictionary resets keys 1, 3, 5 and 6 and keeps Add from throwing on repeats.
	    TELLAVEL.Global.scGlobal.bShow_Tutorial = new Dictionary<int,bool>();
        TELLAVEL.Global.scGlobal.bShow_Tutorial.Add(1, false);
        TELLAVEL.Global.scGlobal.bShow_Tutorial.Add(3, false);
        TELLAVEL.Global.scGlobal.bShow_Tutorial.Add(5, false);
        TELLAVEL.Global.scGlobal.bShow_Tutorial.Add(6, false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
