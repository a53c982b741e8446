/*
 * Holds a level's saved stars and score, as returned by getLevelInfo.
 */
using UnityEngine;

public class LevelInfo {
	public int stars = 0;
	public int score = 0;
	public int level;
	public LevelInfo(int _stars, int _score, int _level){
		stars = _stars;
		score = _score;
		level = _level;
	}
}
