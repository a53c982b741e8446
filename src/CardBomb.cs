using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The countdown on a bomb card: each move takes one off, and at 0 the level is lost.
/// </summary>
public class CardBomb : MonoBehaviour {
	public int time;
	public Text label;
	void Start () {
		label.text = "" + time;
	}
	public void count(){
		time--;
		label.text = "" + time;
		if(time <= 0){
			Game.instance.LevelComplete(false);
		}
	}
}
