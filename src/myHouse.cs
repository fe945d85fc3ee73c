/*
 * On Start, builds a second instance, runs MyFunc on it, and logs this component's inherited
 * comparison value plus three.
 */
using UnityEngine;

public class myHouse : Building {
	

	// Use this for initialization
	void Start () {

        myHouse MyTestInt=new myHouse();

        MyTestInt.MyFunc();


        Debug.Log(CompareFunc().ToString());

        
	}

    public override int CompareFunc()
    {
        return base.CompareFunc() + 3;
    }



}
