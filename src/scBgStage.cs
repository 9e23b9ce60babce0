using UnityEngine;
using TELLAVEL.Global;

public class scBgStage : MonoBehaviour {

	GameObject gobgStage;	
	
	void Awake()
	{
		// Stage number follows "bg_stage00", so stage 3 loads "bg_stage003".
		gobgStage = Util.Utils.LoadPrefabTA("ingame/UI/bg_stage00" + scGlobal.iSelectStage );
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
