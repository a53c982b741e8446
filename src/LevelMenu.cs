/*
 * Builds one level button per XML node under this transform and slides the container sideways with
 * DOTween, one page per step, while showing earned stars against the maximum. createButtons
 * creates the buttons list, so it must run before updateButtons, setVis or scrolling.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Xml;

public class LevelMenu : MonoBehaviour
{

	/// <summary>
	/// Set in Start, so it is null until this component has started.
	/// </summary>
	public static LevelMenu instance;

	public ArrayList buttons;
	public Transform buttonAsset;

	/// <summary>
	/// Zero is the first page; scrolling left moves it negative.
	/// </summary>
	public int page = 0;
	public int count = 0;

	public Text starsText;

	public int pages;

	public float pageWidth = 600;

	void Start ()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void createButtons (XmlNodeList list)
	{
	
		buttons = new ArrayList ();
		foreach (XmlNode item in list) {
			count++;
			string id = item.SelectSingleNode ("id").InnerText;
			string mod = item.SelectSingleNode ("mod").InnerText;
			string price = item.SelectSingleNode ("price").InnerText;


			Transform button = Instantiate (buttonAsset);
			LevelButton but = button.gameObject.GetComponent<LevelButton> ();
			buttons.Add (but);
			but.price = int.Parse (price);
			but.mod = int.Parse (mod);
			but.id = int.Parse (id);
			but.init ();
			button.SetParent (transform, false);
		}
		// Assumes ten buttons per page: 20 buttons give 1, so page stays between -1 and 0.
		pages = (buttons.Count / 10) - 1;

		transform.DOLocalMoveX (page * pageWidth - 310, .3f).SetEase (Ease.OutBack);
		// Each level can give up to three stars.
		starsText.text = Solitaire.instance.player.countStars () + "/" + (buttons.Count * 3);
	}

	public void updateButtons ()
	{

		foreach (LevelButton but in buttons) {
			but.updateState ();
		}

		starsText.text = Solitaire.instance.player.countStars () + "/" + (buttons.Count * 3);

	}

	public void scrollLeft ()
	{
		if (page > -pages) {
			page--;
		}
		// At page -1 the container moves to x = -600 - 310 = -910; button visibility refreshes
		// once the tween ends.
		transform.DOLocalMoveX (page * pageWidth - 300 - 10, .5f).SetEase (Ease.OutBack).OnComplete (setVis);
		Solitaire.instance.playSound (10, 1);
	}

	public void scrollRight ()
	{
		if (page < 0) {
			page++;
		}
		Solitaire.instance.playSound (10, 1);
		transform.DOLocalMoveX (page * pageWidth - 300 - 10, .5f).SetEase (Ease.OutBack).OnComplete (setVis);
	}

	public void setVis ()
	{
		foreach (LevelButton but in buttons) {
			but.UpdateVisible ();
		}
	}

}
