using UnityEngine;
using UnityEngine.UI;

public class LeaderPanel : MonoBehaviour {
	public Image award;
	public Text _name;
	public Text _position;
	public Text _stars;
	public Sprite[] awards;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void setInfo(string name, int score, int position){
		this._name.text = name;
		this._stars.text = Game.formatNumber(score);
		this._position.text = "" + position + Solitaire.instance.wordifyNumber("" + position);
		// Places 1 to 3 have their own award, awards[0] to awards[2]. Every later place uses awards[3],
		// so the array needs four entries.
		int x = position - 1;
		if(x > 3){
			x = 3;
		}
		award.sprite = awards[x];
	}
}
