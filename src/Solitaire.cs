using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// The scene's root: loads the levels into the menu, starts the chosen level and goes back to the menu when
/// it ends.
/// </summary>
public class Solitaire : MonoBehaviour {
	public static Solitaire instance;

	public Player player;
	public LevelButton selectedLevel;
	public LevelManager levelManager;
	public LevelMenu levelMenu;
	public Transform gamePrefab;
	public Transform busyOverlay;

	public AudioSource audioSource;
	public AudioClip[] sounds;

	public int wildPrice = 500;

	void Start () {
		instance = this;
		player = new Player();
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(Resources.Load<TextAsset>("levels").text);
		XmlNodeList levels = xml.SelectNodes("levels/level");
		levelManager = new LevelManager();
		levelManager.levelData = new ArrayList();
		foreach(XmlNode level in levels){
			levelManager.levelData.Add(level);
		}
		levelMenu.createButtons(levels);
	}
	public void getLevel(LevelButton b){
		selectedLevel = b;
		levelMenu.gameObject.SetActive(false);
		Transform game = Instantiate(gamePrefab);
		// Level ids run from 1 in file order.
		StartCoroutine(buildLevel(game.GetComponent<Game>(), levelManager.levelData[b.id - 1] as XmlNode));
	}
	IEnumerator buildLevel(Game game, XmlNode level){
		// Game.Start runs on the next frame.
		yield return null;
		game.buildTable(level.SelectNodes("card"), level.SelectNodes("settings"));
	}
	public void closeLevel(){
		Destroy(Game.instance.gameObject);
		levelMenu.gameObject.SetActive(true);
		levelMenu.updateButtons();
	}
	public void playSound(int id, float volume){
		audioSource.PlayOneShot(sounds[id], volume);
	}
	public void buy_wild(){
		if(player.spend(wildPrice)){
			Game.instance.buy_wild();
		} else {
			popup_container.instance.openPopup(0);
		}
	}
	/// <summary>
	/// The ordinal ending of a number: 1st, 2nd, 3rd, 4th, 11th, 12th, 13th, 21st, 101st, 111th.
	/// </summary>
	public string wordifyNumber(string number){
		int n = int.Parse(number);
		if(n % 100 / 10 == 1){
			return "th";
		}
		switch(n % 10){
			case 1: return "st";
			case 2: return "nd";
			case 3: return "rd";
		}
		return "th";
	}
}
