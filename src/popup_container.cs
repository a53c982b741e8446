using UnityEngine;

/// <summary>
/// Holds the popups: 0 says the player has too few coins, 2 shows the level result.
/// </summary>
public class popup_container : MonoBehaviour {
	public static popup_container instance;
	public Transform[] popups;
	void Start () {
		instance = this;
	}
	public void openPopup(int id){
		popups[id].GetComponent<Show_Hide>().show(null);
	}
}
