/*
 * Turns its object on or off, then runs the given callback, if there is one.
 */
using UnityEngine;
using System;

public class Show_Hide : MonoBehaviour {
	public void show(Action callback){
		gameObject.SetActive(true);
		if(callback != null){
			callback();
		}
	}
	public void hide(Action callback){
		gameObject.SetActive(false);
		if(callback != null){
			callback();
		}
	}
}
