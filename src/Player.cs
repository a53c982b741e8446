using UnityEngine;

/// <summary>
/// The player's coins and best level results, kept with PlayerPrefs.
/// </summary>
public class Player {
	public int coins {
		get { return PlayerPrefs.GetInt("coins", 0); }
	}
	public bool spend(int n){
		int c = coins;
		if(c < n){
			return false;
		}
		PlayerPrefs.SetInt("coins", c - n);
		return true;
	}
	public void addCoins(int n){
		PlayerPrefs.SetInt("coins", coins + n);
	}
	public LevelInfo getLevelInfo(int id){
		return new LevelInfo(PlayerPrefs.GetInt("stars" + id, 0), PlayerPrefs.GetInt("score" + id, 0), id);
	}
	/// <summary>
	/// Keeps the best stars and the best score of the level, each on its own.
	/// </summary>
	public void saveLevel(int level, int stars, int score){
		LevelInfo li = getLevelInfo(level);
		if(stars > li.stars){
			PlayerPrefs.SetInt("totalStars", countStars() + stars - li.stars);
			PlayerPrefs.SetInt("stars" + level, stars);
		}
		if(score > li.score){
			PlayerPrefs.SetInt("score" + level, score);
		}
	}
	public int countStars(){
		return PlayerPrefs.GetInt("totalStars", 0);
	}
}
