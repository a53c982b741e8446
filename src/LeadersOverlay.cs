using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using PlayFab;
using PlayFab.ClientModels;
public class LeadersOverlay : MonoBehaviour {
	public RectTransform window;
	public Transform leaderEntry;
	public Scrollbar scroller;
	public float baseY;
	public int numChildren;
	// Use this for initialization
	void Start () {
		Solitaire.instance.busyOverlay.GetComponent<Show_Hide>().show(null);
		baseY = window.localPosition.y;
		// Asks for the top 100 totalStars entries. The busy overlay shown above is hidden in onData or
		// onError.
		PlayFabClientAPI.GetLeaderboard(
			new GetLeaderboardRequest() {
				MaxResultsCount = 100, StartPosition = 0, StatisticName = "totalStars"
			},
			onData, onError, null);
	}
	void onError(PlayFabError e){
		Debug.Log(e.ErrorMessage);
		Solitaire.instance.busyOverlay.GetComponent<Show_Hide>().hide(null);
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void onData(GetLeaderboardResult r){
		numChildren = 0;
		foreach(PlayerLeaderboardEntry e in r.Leaderboard){
			// Rows are placed 57 units apart in the order PlayFab returns them.
			Transform t = Instantiate(leaderEntry, new Vector3(0,-numChildren*57,0), Quaternion.identity);
			LeaderPanel lp = t.GetComponent<LeaderPanel>();
			string n = "Guest";
			if(e.DisplayName != null){
				// Names that are missing or shorter than two characters show as "Guest".
				n = e.DisplayName.Length < 2 ? "Guest" : e.DisplayName;
			}
			// PlayFab positions start at 0, so one is added for display.
			lp.setInfo(n, e.StatValue, e.Position +1);
			t.SetParent(window, false);
			numChildren++;
		}
		Solitaire.instance.busyOverlay.GetComponent<Show_Hide>().hide(null);
	}
	public void scroll(){
		float val = scroller.value;
		Vector3 p = new Vector3(window.localPosition.x, 0, 0);
		// Only the rows past the first six scroll. With 20 rows the range is 14*57 = 798 units.
		p.y = baseY + val * (Mathf.Max(numChildren - 6, 0) * 57);
		window.localPosition = p;
	}
}
