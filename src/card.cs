using UnityEngine;
using DG.Tweening;

/// <summary>
/// One card on the table, in the stock or on the waste. A click plays it when it can.
/// </summary>
public class card : MonoBehaviour {
	public int suite;
	public int value;
	public bool inStock;
	public bool inTable;
	public bool faceUp;
	public bool Blocked;
	public string mod = "";
	public cardPosition cposition;

	public SpriteRenderer sprite;
	public BoxCollider2D mycollider;
	public Transform highlight;
	public Transform bombAsset;
	public Transform ropeAsset;
	public Transform modAsset;

	public void deal(){
		transform.DOMove(new Vector3(cposition.x, cposition.y, cposition.z), 0.5f);
	}
	/// <summary>
	/// A card that a later table card covers is blocked and lies face down; a free one turns face up.
	/// </summary>
	public void checkFlip(){
		Blocked = false;
		foreach(GameObject c in Game.instance.getTouching(gameObject)){
			if(c.GetComponent<SpriteRenderer>().sortingOrder > sprite.sortingOrder){
				Blocked = true;
			}
		}
		if(faceUp == Blocked){
			flip();
		}
	}
	void flip(){
		faceUp = !faceUp;
		transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f, RotateMode.LocalAxisAdd);
	}
	void OnMouseDown(){
		Game g = Game.instance;
		if(inTable){
			if(faceUp && !Blocked && mod != "rope" && g.matchCards((g.waste[g.waste.Count-1] as GameObject).GetComponent<card>(), this)){
				g.removeTableCard(gameObject);
				inTable = false;
				moveToWaste();
				g.clearCard(true);
				g.countDown();
				g.flipTable();
			} else {
				g.shakeMatches();
			}
		} else if(inStock && g.stock.IndexOf(gameObject) == g.stock.Count-1){
			g.clearStreak();
			moveToWaste();
			g.countDown();
			g.flipTable();
		}
	}
	/// <summary>
	/// Puts the card on top of the waste at once, face up; it moves there over 0.3 s.
	/// </summary>
	public void moveToWaste(){
		Game g = Game.instance;
		if(inStock){
			g.stock.Remove(gameObject);
			inStock = false;
		}
		if(!faceUp){
			flip();
		}
		g.waste.Add(gameObject);
		sprite.sortingOrder = 100 + g.waste.Count;
		transform.DOMove(new Vector3(0, -2.35f, -1 - g.waste.Count*0.01f), 0.3f);
	}
	/// <summary>
	/// Takes the top waste card back to its table place, or face down onto the stock.
	/// </summary>
	public void undoMove(){
		Game g = Game.instance;
		g.waste.Remove(gameObject);
		Vector3 target = new Vector3(-0.9f, -2.35f, 0);
		if(cposition != null){
			g.table.Add(gameObject);
			inTable = true;
			sprite.sortingOrder = cposition.order;
			target = new Vector3(cposition.x, cposition.y, cposition.z);
		} else {
			g.stock.Add(gameObject);
			inStock = true;
			flip();
		}
		transform.DOMove(target, 0.3f).OnComplete(g.flipTable);
	}
	/// <summary>
	/// The black hole: the card leaves the table, scores without a sound and shrinks away.
	/// </summary>
	public void fallIn(){
		Game.instance.removeTableCard(gameObject);
		inTable = false;
		Game.instance.clearCard(false);
		transform.DOScaleX(0, 0.3f).OnComplete(() => Destroy(gameObject));
	}
	public void setMod(string m){
		mod = m;
		if(m == "bomb"){
			modAsset = Instantiate(bombAsset);
			modAsset.GetComponent<CardBomb>().time = Game.instance._bombtime;
		} else if(m == "rope"){
			modAsset = Instantiate(ropeAsset);
		}
		if(modAsset){
			modAsset.SetParent(transform, false);
		}
	}
	public void clearMod(){
		if(modAsset){
			Destroy(modAsset.gameObject);
		}
		mod = "";
	}
	public void showPlayable(){
		highlight.gameObject.SetActive(true);
	}
	public void clearPlayable(){
		highlight.gameObject.SetActive(false);
	}
	public void shake(){
		transform.DOShakePosition(0.3f, 0.05f);
	}
}
