/*
 * Runs one round of a card-clearing game. buildTable reads card positions and settings from XML,
 * draws a shuffled set from cardPack, and lays the first cards on the table and the rest in the
 * stock; coroutines then deal and flip them. A table card matches the top waste card when their
 * values differ by one, with 1 and 13 wrapping, or when either is 53 or at least 54. Each cleared
 * card raises streak and score, and clearStreak ends the run and fills the streak bar. After each
 * flip, flipCards recounts matches, updates the booster buttons and fails the round when the stock
 * is empty, cards remain and nothing matches; an empty table instead ends it through
 * LevelComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

using DG.Tweening;

public class Game : MonoBehaviour {
	public ArrayList  table;
	public ArrayList  stock;
	public ArrayList  waste;
	public XmlDocument xml;

	public Transform card_prefab;
	
	/// <summary>
	/// Set in Start; flipCards reads the stock through it.
	/// </summary>
	public static Game instance;
	
	/// <summary>
	/// Cards cleared since the last clearStreak; each clear adds 1, or 2 with bDoubleStreak.
	/// </summary>
	public int streak = 0;
	/// <summary>
	/// Running sum of the points clearCard awards. It is not reset here, so clearStreak's bar shows
	/// progress over the whole round.
	/// </summary>
	public int totalStreak;

	/// <summary>
	/// buildTable sets these from the table card count: st1 is 1x, st2 is 3x and streakMax is 5x
	/// count*pntsPerCard. For 20 cards at 100 points that gives 2000, 6000 and 10000.
	/// </summary>
	public int streakMax;
	public int st1;
	public int st2;
	
	public bool bDoubleStreak;
	public bool bShowMoves;
	
	/// <summary>
	/// buildTable overwrites _stock, _bombtime and _starStreak from the level settings.
	/// </summary>
	public int _stock = 20;
	public int _seconds = 90;
	public int _bombtime = 10;
	public int _starStreak = 100;
	public int pntsPerCard = 100;
	

	public int score = 0;
	public Transform[] boosterIcons;
	public Transform undoButton;
	public Transform buyWildButton;

	public Transform streakBar;
	public Transform[] StreakStars;


	public Transform background;

	public Sprite[] backgroundList;
	public Text scoreText;
	public Text streakText;
	public Text stockText;

	public Transform[] Spells;
	public LevelCompleteObject lco;

	public Transform[] effects; 

	/// <summary>
	/// Start replaces moreCardsPrice with 500 times the level mod. Each paid use doubles this
	/// price, and undoPrice likewise.
	/// </summary>
	public int moreCardsPrice = 500;
	public int undoPrice = 200;
	
	public int backId;
	public int backGroundId;

	public Transform moreCardsOverlay;

	/// <summary>
	/// Makes LevelComplete run once per round even if both the timed end and Exit call it.
	/// </summary>
	public bool complete;

	/// <summary>
	/// Rebuilt by each countMatches call; holds card components, not GameObjects.
	/// </summary>
	public ArrayList possible_matches;

	public Text undoText;
    // Use this for initialization
    void Start() {
        instance = this;
        // The int overload of Random.Range excludes the top, so both ids fall in 0..4 and
        // backgroundList needs five sprites.
        backId = Random.Range(0, 5);
        backGroundId = Random.Range(0, 5);
        GetComponentInChildren<Canvas>().worldCamera = Camera.main;

        background.GetComponent<SpriteRenderer>().sprite = backgroundList[backGroundId];
        moreCardsPrice = 500 * Solitaire.instance.selectedLevel.mod;
    }
    public void enableDouble() {
		bDoubleStreak = true;
	}
	public void enableShowMoves() {
		bShowMoves = true;
		countMatches();
	}
	/// <summary>
	/// Each wild card is put in the stock with sortingOrder 10 so it draws above the stock pile,
	/// and is moved to the waste 0.2 s later.
	/// </summary>
	public void give_wild(){
		ArrayList arraylist = cardPack.getWild();
		
		while (arraylist.Count>0 ){
			// Taking a random index and removing it uses each drawn card once, in shuffled order.
			int id = Random.Range(0, arraylist.Count);
			cardDefinition _cd = arraylist[id] as cardDefinition;
			arraylist.RemoveAt(id);
			
			Transform c = Instantiate(card_prefab, new Vector3(-3, -4f, 0f), Quaternion.identity);
			c.parent = this.transform;
			c.DOLocalRotate(new Vector3(0, 180, 0) , 0.1f, RotateMode.LocalAxisAdd);
			stock.Add(c.gameObject);
			c.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
			card myCard = c.gameObject.GetComponent<card>();
			myCard.suite = _cd.suite;
			myCard.value = _cd.value;
			myCard.inStock = true;
			
			StartCoroutine(dealWild(myCard));
		}
	}
	IEnumerator dealWild(card c){
		yield return new WaitForSeconds(0.2f);
		c.moveToWaste();
	}
	public void buy_wild(){

		give_wild();
	}
	/// <summary>
	/// Nothing happens unless the player can pay. Five new cards join the stock, stacked by z and
	/// sortingOrder, and dealStock then moves the whole stock to the pile.
	/// </summary>
	public void moreCards(){
		if(Solitaire.instance.player.spend(moreCardsPrice)){
			moreCardsOverlay.gameObject.SetActive(false);
			moreCardsPrice*=2;
		
			ArrayList arraylist = cardPack.getCards(5);
			int j =0;
			while (arraylist.Count>0 ){
				int id = Random.Range(0, arraylist.Count);
				cardDefinition _cd = arraylist[id] as cardDefinition;
				arraylist.RemoveAt(id);

				Transform c = Instantiate(card_prefab, new Vector3(-3, -4f, -j*0.01f), Quaternion.identity);
				c.parent = this.transform;
				c.DOLocalRotate(new Vector3(0, 180, 0) , 0.1f, RotateMode.LocalAxisAdd);
				stock.Add(c.gameObject);
				c.gameObject.GetComponent<SpriteRenderer>().sortingOrder = j+1;
				card myCard = c.gameObject.GetComponent<card>();
				myCard.suite = _cd.suite;
				myCard.value = _cd.value;
				myCard.inStock = true;
				j++;
			}
			StartCoroutine(dealStock());
		}
	}
	/// <summary>
	/// Keeps each card's own z so the stacking order survives the move. The count text is set only
	/// after every card has started moving.
	/// </summary>
	private IEnumerator dealStock(){
		foreach(GameObject c in stock){
			float x = -0.9f;
			float y = -2.35f;
			Vector3 stockPosition = new Vector3(x, y, c.transform.position.z);
			c.transform.DOMove(stockPosition, 0.4f,false).SetEase(Ease.OutBack);
			yield return new WaitForSeconds(0.02f);
		}
		stockText.text = ""+stock.Count;
	}
	/// <summary>
	/// LevelComplete(false) gives zero stars and the lower 0.2 gold multiplier.
	/// </summary>
	public void Exit(){
		moreCardsOverlay.gameObject.SetActive(false);
		LevelComplete(false);
	}
	public void failOverlay(){
		moreCardsOverlay.gameObject.SetActive(true);
	}
	/// <summary>
	/// Ticks every bomb on the table, blocked or not.
	/// </summary>
	public void countDown(){
		foreach(GameObject c in table){
			card card = c.GetComponent<card>();
			if (card.mod == "bomb"){
				
				card.modAsset.GetComponent<CardBomb>().count();
			}
		}
	}
	/// <summary>
	/// Points grow with the streak. Without doubling, the third clear in a row gives 3*100 = 300;
	/// with doubling the streak runs 2, 4, 6, giving 200, 400, 600.
	/// </summary>
	public void clearCard(bool snd){
		this.streak++;
		if(bDoubleStreak){
			this.streak++;
		}
		score += pntsPerCard * this.streak;

		scoreText.text = formatNumber(score);
		totalStreak += pntsPerCard * this.streak;
		if(snd){
			// The streak is capped at 7, so sound indices stay in 0..6; a doubled first clear
			// starts at index 1.
			int id = this.streak;
			if(id > 7){
				id = 7;
			}
			Solitaire.instance.playSound(id-1, 1);
		} 
	}
	/// <summary>
	/// Does nothing when no card was cleared since the last reset. With totalStreak 4000 and
	/// streakMax 10000 the bar scales to 0.4 and the text reads "40%"; the ratio is capped at 1.
	/// </summary>
	public void clearStreak(){


		if(this.streak>0){
			this.streak = 0;
			float r = (float)totalStreak / streakMax;
			if(r > 1){r = 1;}
			if(streakBar){
				
				streakBar.DOScaleX(r, 0.5f);
			}
			streakText.text = "" + (int)(r * 100) + "%";
			Instantiate(effects[1], new Vector3(0,-2,0),Quaternion.identity);



			Solitaire.instance.playSound(7, 1);
		}

	}
    // Update is called once per frame
    void Update () {
	}
	/// <summary>
	/// A table card counts as touching when one of g's shrunk corners lies in its collider or one
	/// of its corners lies in g's. bTouching lets each card be added once and is reset before the
	/// next card.
	/// </summary>
	public ArrayList getTouching(GameObject g){
		ArrayList list = new ArrayList();
		card cs = g.GetComponent<card>();

        Vector3[]  v1 = GetSpriteCorners(cs.sprite);
		bool bTouching = false;
		foreach(GameObject c in table){
			if(c!=g){
				card c2 = c.GetComponent<card>();
                 Vector3[] v2 = GetSpriteCorners(c2.sprite);
                if (c2) {



                    foreach (Vector3 v in v1) {
                        if (c2.mycollider.OverlapPoint(new Vector2(v.x, v.y)) && !bTouching) {
                            bTouching = true;
                            list.Add(c);
                        }
                    }
                    foreach (Vector3 v in v2) {
                        if (cs.mycollider.OverlapPoint(new Vector2(v.x, v.y)) && !bTouching) {
                            bTouching = true;
                            list.Add(c);
                        }
                    }
                    
                }
                bTouching = false;
            }
        }
		return list;
	}
	public void removeTableCard(GameObject c){
		table.Remove(c);
	}
	/// <summary>
	/// An empty table ends the round as a success after 1 s. flipCards still runs, so countMatches
	/// and the button update happen as well.
	/// </summary>
	public void flipTable(){
		if(table.Count<=0){
			this.clearStreak();
			StartCoroutine(endRound(1, true));
		} 
		stockText.text = ""+stock.Count;
		StartCoroutine( flipCards(0) );
	}
	/// <summary>
	/// Stars on success: 1, plus 1 if score &gt;= st2, plus 1 if score &gt;= streakMax, checked
	/// before the 50-per-stock-card bonus. Take score 7000, st2 6000, streakMax 10000, 4 stock
	/// cards and a saved best of 1 star: this gives 2 stars, extra 1, score 7200 and gold 360+200 =
	/// 560.
	/// </summary>
	public void LevelComplete(bool success){
		if(complete){ return;}
		complete = true;

		int stars = 0;
		int extra = 0;
		float multi = 0.2f;
		LevelInfo li = Solitaire.instance.player.getLevelInfo(Solitaire.instance.selectedLevel.id);
		if(success){
			multi = 0.5f;
			stars++;

			if (score >= st2){
				stars++;
			}

			if (score >= streakMax){
				stars++;
			}

			extra = stars - li.stars;
			if(extra<0){
				extra = 0;
			}
			score += stock.Count * 50;
		} 

		// Saves only when the stars beat the saved best or the score beats the saved score.
		if(extra > 0 || score > li.score){
			Solitaire.instance.player.saveLevel(li.level, stars, score);
		}
		int gold = Mathf.RoundToInt(score * 0.1f * multi) + extra * 200;
		

		lco = new LevelCompleteObject(Solitaire.instance.selectedLevel.id, score, stars, gold);
		popup_container.instance.openPopup(2);

	}
    /// <summary>
    /// Shrinks the sprite's local bounds by 5% toward its local origin, then converts the corners
    /// to world space, so cards that only share an edge do not count as overlapping.
    /// </summary>
    public static Vector3[] GetSpriteCorners(SpriteRenderer aSprite) {
        Bounds bounds = aSprite.sprite.bounds;
        Vector3[] corners = new Vector3[4] {
           new Vector3(bounds.min.x * 0.95f, bounds.min.y * 0.95f), // bottom left
           new Vector3(bounds.min.x * 0.95f, bounds.max.y * 0.95f), // top left
           new Vector3(bounds.max.x * 0.95f, bounds.max.y * 0.95f), // top right
           new Vector3(bounds.max.x * 0.95f, bounds.min.y * 0.95f)  // bottom right
        };

        Transform tr = aSprite.transform;
        for (int i = 0; i < corners.Length; i++) {
            corners[i] = tr.TransformPoint(corners[i]);
        }
        return corners;
    }
    /// <summary>
    /// Plays the sound once, and only if at least one unblocked bomb is cleared.
    /// </summary>
    public void clearBombs(){
		ArrayList list = new ArrayList();
		foreach(GameObject c in table){
			card card = c.GetComponent<card>();
			if (card.mod == "bomb" && !card.Blocked){
				list.Add(card);
			}
		}
		if (list.Count >0){
			Solitaire.instance.playSound(12,1);
		}
		foreach(card c in list){
			c.clearMod();
		}
	}
	/// <summary>
	/// Sends every unblocked table card into fallIn, then reflips. The shake moves this transform,
	/// and restorToZero puts it back at the origin.
	/// </summary>
	public void blackHole(){
		ArrayList list = new ArrayList();
		foreach(GameObject c in table){
			card card = c.GetComponent<card>();
			if (!card.Blocked){
				list.Add(card);
			}
		}
		foreach(card c in list){
			c.fallIn();
		}
		flipTable();
		transform.DOShakePosition(0.2f, 0.2f, 10, 90, false).OnComplete(restorToZero);
	}
	public void restorToZero(){
		transform.position = Vector3.zero;
	}
	public void clearRopes(){
		
		foreach(GameObject c in table){
			card card = c.GetComponent<card>();
			if (card.mod == "rope" && !card.Blocked){
				card.clearMod();
			}
		}
		
	}
	/// <summary>
	/// If several settings nodes exist, the last one wins. The draw holds one card per layout slot
	/// plus _stock.
	/// </summary>
	public void buildTable(XmlNodeList clist, XmlNodeList settings){
		foreach(XmlNode xn in settings) {
			_stock = int.Parse(xn.SelectSingleNode("stock").InnerText);
			_bombtime = int.Parse(xn.SelectSingleNode("bombTime").InnerText);
			_starStreak = int.Parse(xn.SelectSingleNode("starStreak").InnerText);
		}
		table = new ArrayList();
		stock = new ArrayList();
		waste = new ArrayList();
		int count = clist.Count + _stock;
		

		ArrayList arraylist = cardPack.getCards(count);
		
		int j =1;
		
		// Levels with id below 6 show playable cards for free.
		if(Solitaire.instance.selectedLevel.id<6){
			bShowMoves = true;
		}
		foreach(XmlNode xn in clist) {
			int id = Random.Range(0, arraylist.Count);
			cardDefinition _cd = arraylist[id] as cardDefinition;
			arraylist.RemoveAt(id);
			string x = xn.SelectSingleNode("x").InnerText;
			string y = xn.SelectSingleNode("y").InnerText;
			string rot = xn.SelectSingleNode("rotation").InnerText;
			XmlNode n = xn.SelectSingleNode("mod");
			string m = string.Empty;
			if(n != null){
				m = n.InnerText;
			}
			
			
			// XML uses pixel-like coordinates with y pointing down. For example, x=500, y=200
			// becomes (1, 1) after centering on (400, 300), flipping y and scaling by 0.01.
			float _x = float.Parse(x)-400;
			float _y = -float.Parse(y)+300;
			float r = float.Parse(rot);
			// j starts at 1, and later layout nodes get a more negative z and a higher
			// sortingOrder, so they draw on top.
			cardPosition cp = new cardPosition(_x*0.01f, _y*0.01f, -j*0.01f, j, r);
			
			Transform c = Instantiate(card_prefab, new Vector3(-3, -3f, -j*0.01f), Quaternion.identity);
			c.parent = this.transform;
			c.DOLocalRotate(new Vector3(0, 180, r) , 0.1f, RotateMode.LocalAxisAdd);
			table.Add(c.gameObject);
			c.gameObject.GetComponent<SpriteRenderer>().sortingOrder = j;
			card myCard = c.gameObject.GetComponent<card>();
			myCard.cposition = cp;
			myCard.suite = _cd.suite;
			myCard.value = _cd.value;
			myCard.inTable = true;
			myCard.setMod(m);
			
			j++;
		}
		int k = 0;
		
		// Every stock card shares sortingOrder j, one above the last table card, and is ordered
		// only by z through k.
		while (arraylist.Count>0 ){
			int id = Random.Range(0, arraylist.Count);
			cardDefinition _cd = arraylist[id] as cardDefinition;
			arraylist.RemoveAt(id);

			Transform c = Instantiate(card_prefab, new Vector3(-3, -4f, -k*0.01f), Quaternion.identity);
			c.parent = this.transform;
			c.DOLocalRotate(new Vector3(0, 180, 0) , 0.1f, RotateMode.LocalAxisAdd);
			stock.Add(c.gameObject);
			c.gameObject.GetComponent<SpriteRenderer>().sortingOrder = j;
			card myCard = c.gameObject.GetComponent<card>();
			myCard.suite = _cd.suite;
			myCard.value = _cd.value;
			myCard.inStock = true;
			k++;
		}
		
		// These thresholds depend on the table count, so they must be computed after the layout
		// loop.
		st1 = table.Count * pntsPerCard;
		st2 = table.Count * pntsPerCard * 3; 
		streakMax = table.Count * pntsPerCard * 5;
		setupButtons();
		streakBar.DOScaleX(0.01f, 0.1f);
		StartCoroutine( dealCards() );
		StartCoroutine( dealStock() );

	}
	/// <summary>
	/// Booster index to price and spell: 0 costs 200 (Spells[0]), 1 costs 400 (Spells[2]), 2 costs
	/// 600 (Spells[3]), 3 costs 800 (Spells[1]), 4 costs 5000 (Spells[4]).
	/// </summary>
	private void setupButtons(){
		undoButton.GetComponent<Button>().onClick.AddListener(() => {undoMove();});
		buyWildButton.GetComponent<Button>().onClick.AddListener(() => {buyWild();});

		boosterIcons[0].GetComponent<Button>().onClick.AddListener(() => {buyBooster(0);});
		boosterIcons[1].GetComponent<Button>().onClick.AddListener(() => {buyBooster(1);});
		boosterIcons[2].GetComponent<Button>().onClick.AddListener(() => {buyBooster(2);});
		boosterIcons[3].GetComponent<Button>().onClick.AddListener(() => {buyBooster(3);});
		boosterIcons[4].GetComponent<Button>().onClick.AddListener(() => {buyBooster(4);});

	}
	/// <summary>
	/// Undoes the top waste card, which is the list's last element. After each paid undo the price
	/// doubles: 200, 400, 800.
	/// </summary>
	public void undoMove(){
		if(Solitaire.instance.player.spend(undoPrice)){
			GameObject c = waste[waste.Count-1] as GameObject;
			card cc = c.GetComponent<card>();
			cc.undoMove();
			undoPrice *= 2;
			undoText.text = ""+undoPrice;
		}
	}
	public void buyWild(){

		Solitaire.instance.buy_wild();
	}
	public void buyBooster(int t){
		Vector3 pos = new Vector3(-6, -4, 0);
		bool success = false;
		switch(t){
			case 0: {
				// Booster 0 returns silently when show-moves is already on, with no sound and no
				// popup.
				if(bShowMoves){return;}
				if(Solitaire.instance.player.spend(200)){
					Instantiate(Spells[0],pos, Quaternion.identity);
					success = true;
				}
				break;}
			case 1:  {
				
				if(Solitaire.instance.player.spend(400)){
					Instantiate(Spells[2],pos, Quaternion.identity);
					success = true;
				}
				break;}
			case 2:{
				if(Solitaire.instance.player.spend(600)){
					Instantiate(Spells[3],pos, Quaternion.identity);
					success = true;
				}
				break;}
			case 3:{
				if(Solitaire.instance.player.spend(800)){
					Instantiate(Spells[1],pos, Quaternion.identity);
					success = true;
				}
				break;}
			case 4:{
				if(Solitaire.instance.player.spend(5000)){
					Instantiate(Spells[4],pos, Quaternion.identity);
					success = true;
				}
				break;}
		}
		if(success){
			Solitaire.instance.playSound(12,1);
		} else {
			// A failed payment opens popup 0.
			popup_container.instance.openPopup(0);
		}

	}
	/// <summary>
	/// Deals table cards 0.03 s apart, then waits 1 s before the first flip pass with a 0.3 s pace.
	/// </summary>
	IEnumerator dealCards(){
		yield return new WaitForSeconds(0.3f);
		foreach(GameObject c in table){
			yield return new WaitForSeconds(0.03f);
			card crd = c.GetComponent<card>();
			crd.deal();
		}
		yield return new WaitForSeconds(1.0f);
		StartCoroutine( flipCards(0.3f) );
	}

	IEnumerator endRound(float wait, bool success){
		yield return new WaitForSeconds(wait);
		if(success){
			LevelComplete(success);
		} else {
			failOverlay();
		}
	}
	/// <summary>
	/// Flip checks are spaced by wait*0.05, which is 0.015 s when wait is 0.3. If the waste is
	/// empty, the stock's last element is moved there first, because countMatches reads the top
	/// waste card.
	/// </summary>
	IEnumerator flipCards(float wait){
		yield return new WaitForSeconds(wait);
		foreach(GameObject c in table){
			yield return new WaitForSeconds(wait * 0.05f);
			card crd = c.GetComponent<card>();
			crd.checkFlip();
			
		}
		if(waste.Count<1 && stock.Count>0){
			GameObject c = instance.stock[instance.stock.Count-1] as GameObject;
			card cc = c.GetComponent<card>();
			cc.moveToWaste();

		}
		 
		yield return new WaitForSeconds(0.3f);
		int matches = countMatches();
		checkButtonState();
		// Failure needs all three: no stock left, cards still on the table, and no playable match.
		if(stock.Count<=0 && table.Count>0 && matches<=0){
			StartCoroutine(endRound(1, false));
		}
	}
	/// <summary>
	/// Skips cards that have already left the table since the last count.
	/// </summary>
	public void shakeMatches(){
		if(possible_matches==null){return;}
		if(possible_matches.Count>0){
			foreach(card c in possible_matches){
				if(c.inTable){
					c.shake();
				}
			}
		}
	}
	public int countBombs(){
		int r = 0;
		foreach(GameObject c in table){
			card card = c.GetComponent<card>();
			if (card.mod == "bomb" && !card.Blocked){
				r++;
			}
		}
		return r;
	}
	public int countLocks(){
		int r = 0;
		foreach(GameObject c in table){
			card card = c.GetComponent<card>();
			if (card.mod == "rope" && !card.Blocked){
				r++;
			}
		}
		return r;
	}
	/// <summary>
	/// Booster 0 is disabled once show-moves is on and booster 3 once doubling is on. Boosters 1
	/// and 2 are disabled when no unblocked rope or bomb card remains.
	/// </summary>
	private void checkButtonState(){
		if(bShowMoves){
			boosterIcons[0].GetComponent<Button>().interactable = false;
		} else {
			boosterIcons[0].GetComponent<Button>().interactable = true;
		}

		if(bDoubleStreak){
			boosterIcons[3].GetComponent<Button>().interactable = false;
		} else {
			boosterIcons[3].GetComponent<Button>().interactable = true;
		}

		if(countLocks()<1){
			boosterIcons[1].GetComponent<Button>().interactable = false;
		} else {
			boosterIcons[1].GetComponent<Button>().interactable = true;
		}
		if(countBombs()<1){
			boosterIcons[2].GetComponent<Button>().interactable = false;
		} else {
			boosterIcons[2].GetComponent<Button>().interactable = true;
		}
	}
	public int countMatches(){
		possible_matches = new ArrayList();
		int r = 0;

		// The top waste card is the last element of waste.
		GameObject last_card_go = waste[waste.Count-1] as GameObject;
		card crd2 = last_card_go.GetComponent<card>();
		foreach(GameObject c in table){
			card c2 = c.GetComponent<card>();
			// Playable marks are cleared on every table card before recounting, so stale
			// highlights vanish even when show-moves is off.
			c2.clearPlayable();
			if(!c2.Blocked && matchCards(crd2, c2)){
				possible_matches.Add(c2);
				r++;
				if(bShowMoves){
					c2.showPlayable();
				}
			}
		}
		return r;
	}
	/// <summary>
	/// Examples: 12 and 13 match, 1 and 13 match, and 5 and 7 do not.
	/// </summary>
	public bool matchCards(card a, card b){
		if(a.value == 53 || b.value == 53){return true;}
		if(a.value >= 54 || b.value >= 54){return true;}
		if(a.value+1 == b.value || a.value-1 == b.value){return true;}
		if(a.value == 1 && b.value == 13){return true;}
		if(a.value == 13 && b.value == 1){return true;}
		
		return false;
	}
	/// <summary>
	/// Inserts a comma every three digits counted from the right. For 1234567, m is 0 and commas
	/// follow x = 0 and 3, giving "1,234,567"; for 12345, m is 1, giving "12,345".
	/// </summary>
	public static string formatNumber(int value){
		string s = "" + value;
		int length = s.Length-1;
		int m = length%3;
		string ret = "";
		for(int x = 0; x < s.Length; x++){
			ret+= s.Substring(x,1);
			if((x-m)%3 == 0 && (x+1) != s.Length){
				ret+=",";
			}
		}
		return ret;
	}
}
