using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
public class HelpOverlay : MonoBehaviour {
	public RectTransform window;
	public Transform leaderEntry;
	public Scrollbar scroller;
	public float baseY;
	// Use this for initialization
	void Start () {
		baseY = window.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void scroll(){
		float val = scroller.value;
		Vector3 p = new Vector3(window.localPosition.x, 0, 0);
		// The scrollbar range 0 to 1 moves the window up to 1492 units above its start.
		p.y = baseY + val * 1492;
		window.localPosition = p;
	}
}
