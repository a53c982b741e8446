/*
 * Holds the level id, final score, stars and gold reward that LevelComplete computes.
 */
using UnityEngine;

public class LevelCompleteObject {
	public int score = 0;

	public int stars;
	public int reward;
	public int level;

	public LevelCompleteObject(int _level, int _score, int _stars, int _reward){
		this.level = _level;
		this.score = _score;
		this.stars = _stars;
		this.reward = _reward;
	}
}
