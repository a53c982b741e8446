using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup 2: shows the level result, pays its reward and goes back to the menu when closed.
/// </summary>
public class LevelCompletePopup : MonoBehaviour {
	public Text scoreText;
	public Text starsText;
	public Text rewardText;
	void OnEnable () {
		LevelCompleteObject lco = Game.instance.lco;
		scoreText.text = Game.formatNumber(lco.score);
		starsText.text = "" + lco.stars;
		rewardText.text = "" + lco.reward;
		Solitaire.instance.player.addCoins(lco.reward);
	}
	public void close(){
		GetComponent<Show_Hide>().hide(Solitaire.instance.closeLevel);
	}
}
