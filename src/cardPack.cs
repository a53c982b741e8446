/*
 * Builds card lists for dealing: getCards draws distinct random cards from a fresh 52-card pack,
 * and getWild returns a one-card list holding the wild card.
 */
using UnityEngine;
using System.Collections;

public class cardPack {
	/// <summary>
	/// n different cards drawn at random from one 52-card pack.
	/// </summary>
	public static ArrayList getCards(int n){
		ArrayList pack = new ArrayList();
		for(int s = 0; s < 4; s++){
			for(int v = 1; v <= 13; v++){
				pack.Add(new cardDefinition(s, v));
			}
		}
		ArrayList list = new ArrayList();
		// Asking for more than 52 returns all 52, and n of 0 or less returns an empty list.
		while(list.Count < n && pack.Count > 0){
			int id = Random.Range(0, pack.Count);
			list.Add(pack[id]);
			// Removing each drawn card keeps the drawn cards distinct.
			pack.RemoveAt(id);
		}
		return list;
	}
	public static ArrayList getWild(){
		ArrayList list = new ArrayList();
		list.Add(new cardDefinition(4, 53));
		return list;
	}
}
