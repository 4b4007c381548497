/*
 * Runs an Action after a delay by starting a coroutine by name, passing the action and the delay
 * packed into one object array.
 */
using System;
using System.Collections;
using UnityEngine;

// Class to add timer helper
public class AdvBehaviour : MonoBehaviour {

    public void AdvInvoke(Action action, float time) {
	    StartCoroutine("_InvokeCorAction", new object[] {action, time});	
	}
	
	IEnumerator _InvokeCorAction(object args){
	    object[] arr = (object[])args;
		float time = (float)arr[1];
		Action action = (Action)arr[0];
	    yield return new WaitForSeconds(time);
	    action();
	}
}
