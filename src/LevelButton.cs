/*
 * Shows one level's menu button. updateState reads saved stars from the player and unlocks level
 * 1, any level with stars, or a level whose predecessor has stars; locked buttons show "?" and
 * ignore clicks. UpdateVisible hides the label when the id lies more than 20 from ten times the
 * negated menu page.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
	public Image sr;
	public Transform levelText;
	public bool locked = true;
	public int id;
	public int mod;
	public int price;
	public Sprite[] sprites;
	public void init (){
		levelText.gameObject.GetComponent<Text>().text = "?";
	}
    void Start () {
		sr = gameObject.GetComponent<Image>();
		Button btn = gameObject.GetComponent<Button>();
		btn.onClick.AddListener(() => {PointerDown();});
		updateState();
	}
	public void updateState(){
		if(id<1){
			return;
		}
		LevelInfo li = Solitaire.instance.player.getLevelInfo(id);
		
		if(li.stars>0 || id == 1){
			locked=false;
			// sprites is indexed by star count, so it needs one entry per possible count.
			sr.sprite = sprites[li.stars];
		} else if(id>1){
			LevelInfo li1 = Solitaire.instance.player.getLevelInfo(id-1);
			if(li1.stars>0){
				locked=false;
			} else {
				locked = true;
			}
		} else {
			locked = false;
		}
		if(locked){
			levelText.gameObject.GetComponent<Text>().text = "?";
		} else {
			levelText.gameObject.GetComponent<Text>().text = ""+id;
		}
	}
    public void UpdateVisible() {
        int currentPage = -LevelMenu.instance.page;
        int p = currentPage * 10 - id;
        
        if (p > 20 || p < -20) {
            levelText.gameObject.SetActive(false);
        } else {
            levelText.gameObject.SetActive(true);
        }
    }
    public void PointerDown() {
		if(!locked){
			Solitaire.instance.getLevel(this);
		}
	}
}
