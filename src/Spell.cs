using UnityEngine;

/// <summary>
/// A bought booster: when it starts it calls its Game method, then goes away.
/// </summary>
public class Spell : MonoBehaviour {
	// The index in Game.Spells: 0 show moves, 1 double streak, 2 clear ropes, 3 clear bombs, 4 black hole.
	public int type;
	void Start () {
		Game g = Game.instance;
		switch(type){
			case 0: g.enableShowMoves(); break;
			case 1: g.enableDouble(); break;
			case 2: g.clearRopes(); break;
			case 3: g.clearBombs(); break;
			case 4: g.blackHole(); break;
		}
		// blackHole checks the table itself; the others have it checked so the matches and buttons follow.
		if(type < 4){
			g.flipTable();
		}
		Destroy(gameObject);
	}
}
