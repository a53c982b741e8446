/*
 * Holds a levelData list and declares no other member.
 */
using UnityEngine;
using System.Collections;
public class LevelManager {
	public ArrayList levelData;

}
