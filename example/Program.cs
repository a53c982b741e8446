// The start: builds in code the scene that Unity's editor would hold (objects, prefabs, inspector fields,
// blank art and sounds), runs it on the stand-in's frame clock and turns typed commands into a player's clicks.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Any line that is not one well-formed command gets this back.
	/// </summary>
	const string usage = "commands: level N, left, right, tap N, stock, booster N, undo, wild, more, exit, ok, leaders, help, scroll F, close, quit";
	public static Solitaire solitaire;
	public static LevelMenu menu;
	public static Transform[] popups;
	public static LeadersOverlay leaders;
	public static HelpOverlay help;

	public static void Main(string[] args) {
		// The first argument, if given, seeds UnityEngine.Random so a run can be repeated;
		// otherwise the tick count makes each run differ.
		build(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
		Console.WriteLine(screen());
		string line;
		// A line that trims to quit ends the loop and never reaches command.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.WriteLine(command(line));
		}
	}

	/// <summary>
	/// With worldPositionStays false the object sits at its parent's origin. Activity is set after
	/// parenting, so an object hidden here gets no Start until it is shown.
	/// </summary>
	static GameObject make(string name, Component parent, bool active = true, Type type = null) {
		GameObject g = type == null ? new GameObject(name) : new GameObject(name, type);
		if (parent) g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}
	static T add<T>(string name, Component parent, bool active = true) where T : Component {
		return make(name, parent, active).AddComponent<T>();
	}
	static Text text(string name, Component parent, string value) {
		Text t = add<Text>(name, parent);
		t.text = value;
		return t;
	}
	/// <summary>
	/// Each sprite is its own object, so screen can tell by reference which one of an array is
	/// shown.
	/// </summary>
	static Sprite[] blank(int n) {
		return Enumerable.Range(0, n).Select(i => new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(0.7f, 1)) }).ToArray();
	}

	/// <summary>A fresh scene, as Unity loads it, after its first frames.</summary>
	public static void build(int seed) {
		// Clearing first lets build run again on a fresh scene.
		Scene.clear();
		UnityEngine.Random.InitState(seed);
		// Prefabs sit under an inactive holder, so only their copies run.
		Transform prefabs = make("prefabs", null, false).transform;
		Camera.main = add<Camera>("camera", null);

		// Solitaire's Start loads the levels and calls levelMenu.createButtons in the first frame
		// of the run at the end, so levelMenu must be set before then.
		solitaire = add<Solitaire>("solitaire", null);
		solitaire.audioSource = solitaire.gameObject.AddComponent<AudioSource>();
		solitaire.sounds = Enumerable.Range(0, 13).Select(i => new AudioClip()).ToArray();
		solitaire.busyOverlay = add<Show_Hide>("busy", null, false).transform;

		menu = solitaire.levelMenu = add<LevelMenu>("menu", null);
		menu.starsText = add<Text>("stars", null);
		LevelButton level = add<LevelButton>("level", prefabs);
		level.gameObject.AddComponent<Image>();
		level.gameObject.AddComponent<Button>();
		level.levelText = add<Text>("label", level).transform;
		level.sprites = blank(4);
		menu.buttonAsset = level.transform;

		card c = add<card>("card", prefabs);
		// The collider matches the 0.7 by 1 sprite bounds. Highlight starts off, and screen prints
		// it as playable when it is on.
		c.sprite = c.gameObject.AddComponent<SpriteRenderer>();
		c.sprite.sprite = blank(1)[0];
		c.mycollider = c.gameObject.AddComponent<BoxCollider2D>();
		c.mycollider.size = new Vector2(0.7f, 1);
		c.highlight = make("highlight", c, false).transform;
		CardBomb bomb = add<CardBomb>("bomb", prefabs);
		bomb.label = add<Text>("time", bomb);
		c.bombAsset = bomb.transform;
		c.ropeAsset = make("rope", prefabs).transform;

		// getLevel copies this tree. References into it, such as the texts and buttons, point at
		// the copy's own parts, while card_prefab lies outside the tree and stays shared.
		Game game = add<Game>("game", prefabs);
		solitaire.gamePrefab = game.transform;
		game.card_prefab = c.transform;
		Canvas canvas = add<Canvas>("canvas", game);
		game.scoreText = text("score", canvas, "0");
		game.streakText = text("streak", canvas, "0%");
		game.stockText = text("stock", canvas, "");
		game.undoText = text("undo price", canvas, "200");
		// Five booster buttons, matching the 0 to 4 range that booster N accepts.
		game.boosterIcons = Enumerable.Range(0, 5).Select(i => add<Button>("booster" + i, canvas).transform).ToArray();
		game.undoButton = add<Button>("undo", canvas).transform;
		game.buyWildButton = add<Button>("wild", canvas).transform;
		game.streakBar = make("streak bar", game).transform;
		game.background = add<SpriteRenderer>("background", game).transform;
		game.backgroundList = blank(5);
		// Its first child must be more and its second exit, because command clicks them by index.
		game.moreCardsOverlay = make("more cards", canvas, false).transform;
		// The inspector would point these at the Game of the copy: the running Game.
		add<Button>("more", game.moreCardsOverlay).onClick.AddListener(() => Game.instance.moreCards());
		add<Button>("exit", game.moreCardsOverlay).onClick.AddListener(() => Game.instance.Exit());
		game.Spells = Enumerable.Range(0, 5).Select(i => {
			Spell s = add<Spell>("spell" + i, prefabs);
			s.type = i;
			return s.transform;
		}).ToArray();
		game.effects = new[] { make("effect0", prefabs).transform, make("effect1", prefabs).transform };

		popup_container container = add<popup_container>("popups", null);
		// Each popup's ok button is added last, since the ok command clicks the last child of
		// every shown popup.
		Show_Hide coins = add<Show_Hide>("too few coins", container, false);
		add<Button>("ok", coins).onClick.AddListener(() => coins.hide(null));
		// Hidden at first, because its OnEnable reads Game.instance.lco and pays the reward.
		LevelCompletePopup result = add<LevelCompletePopup>("result", container, false);
		result.gameObject.AddComponent<Show_Hide>();
		result.scoreText = add<Text>("score", result);
		result.starsText = add<Text>("stars", result);
		result.rewardText = add<Text>("reward", result);
		add<Button>("ok", result).onClick.AddListener(result.close);
		// Popup 1 is not one that these scripts open.
		popups = container.popups = new[] { coins.transform, null, result.transform };

		leaders = add<LeadersOverlay>("leaders", null, false);
		leaders.window = (RectTransform)make("window", leaders, true, typeof(RectTransform)).transform;
		leaders.scroller = add<Scrollbar>("scrollbar", leaders);
		LeaderPanel row = add<LeaderPanel>("row", prefabs);
		row.award = add<Image>("award", row);
		row._position = add<Text>("position", row);
		row._name = add<Text>("name", row);
		row._stars = add<Text>("stars", row);
		row.awards = blank(4);
		leaders.leaderEntry = row.transform;
		help = add<HelpOverlay>("help", null, false);
		help.window = (RectTransform)make("window", help, true, typeof(RectTransform)).transform;
		help.scroller = add<Scrollbar>("scrollbar", help);
		// 0.1 s is five frames of 0.02 s. Active scripts start in the first, so Solitaire.Start
		// has called createButtons before the first screen.
		Scene.run(0.1f);
	}

	/// <summary>One typed command as the player's click, then three seconds of play; returns the screen.</summary>
	public static string command(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int n = 0;
		float f = 0;
		// Valid input is one listed word, scroll with an invariant-culture float, or level, tap or
		// booster with an int. For example, level 3 and scroll 0.5 pass, while tap x gives usage
		// without running any frames.
		bool valid = w.Length == 1 && "left right stock undo wild more exit ok leaders help close".Split(' ').Contains(w[0])
			|| w.Length == 2 && (w[0] == "scroll" ? float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out f)
				: (w[0] == "level" || w[0] == "tap" || w[0] == "booster") && int.TryParse(w[1], out n));
		if (!valid) return usage;
		Game g = game();
		switch (w[0]) {
			// Level N is 1-based. Out of range it clicks nothing, yet the three seconds still run.
			case "level": if (n >= 1 && n <= menu.buttons.Count) click(menu.buttons[n - 1] as LevelButton); break;
			case "left": if (menu.gameObject.activeInHierarchy) menu.scrollLeft(); break;
			case "right": if (menu.gameObject.activeInHierarchy) menu.scrollRight(); break;
			// N is the index that screen prints before each table card; OnMouseDown decides
			// whether the card plays.
			case "tap": if (g && n >= 0 && n < g.table.Count) (g.table[n] as GameObject).SendMessage("OnMouseDown"); break;
			// The top stock card is the last one, the only stock card that card.OnMouseDown acts
			// on.
			case "stock": if (g && g.stock.Count > 0) (g.stock[g.stock.Count - 1] as GameObject).SendMessage("OnMouseDown"); break;
			case "booster": if (g && n >= 0 && n < 5) click(g.boosterIcons[n]); break;
			case "undo": if (g) click(g.undoButton); break;
			case "wild": if (g) click(g.buyWildButton); break;
			case "more": if (g) click(g.moreCardsOverlay.GetChild(0)); break;
			case "exit": if (g) click(g.moreCardsOverlay.GetChild(1)); break;
			case "ok":
				// The null slot 1 fails the p test and is skipped.
				foreach (Transform p in popups) if (p && p.gameObject.activeSelf) click(p.GetChild(p.childCount - 1));
				break;
			case "leaders": leaders.gameObject.SetActive(true); break;
			case "help": help.gameObject.SetActive(true); break;
			case "scroll":
				// As the scrollbar's change event would.
				if (leaders.gameObject.activeSelf) {
					leaders.scroller.value = f;
					leaders.scroll();
				} else if (help.gameObject.activeSelf) {
					help.scroller.value = f;
					help.scroll();
				}
				break;
			case "close":
				leaders.gameObject.SetActive(false);
				help.gameObject.SetActive(false);
				break;
		}
		// Three seconds are 150 frames, enough for the 0.2 to 0.5 s tweens to finish.
		Scene.run(3);
		return screen();
	}
	static Game game() {
		// A Game whose table is still null is not built yet, since buildTable runs a frame after
		// the copy, so it counts as none.
		return Game.instance && Game.instance.table != null ? Game.instance : null;
	}
	// A click counts only where a player could make it.
	static void click(Component c) {
		// activeInHierarchy checks the parents too, so a button in a hidden overlay or popup is
		// not clicked.
		Button b = c.GetComponent<Button>();
		if (b.gameObject.activeInHierarchy && b.interactable) b.onClick.Invoke();
	}
	static string name(card c) {
		// 53 is the wild card's value.
		return c.value == 53 ? "wild" : "" + c.value;
	}

	public static string screen() {
		StringBuilder s = new StringBuilder();
		Game g = game();
		if (g) {
			// The figures come from the UI texts, so the screen shows what the player would read.
			s.AppendLine($"level {solitaire.selectedLevel.id}  score {g.scoreText.text}  streak {g.streakText.text}  stock {g.stockText.text}  undo {g.undoText.text}  coins {solitaire.player.coins}");
			s.AppendLine("boosters " + string.Join(" ", g.boosterIcons.Select(b => b.GetComponent<Button>().interactable ? "on" : "off"))
				+ "  waste " + (g.waste.Count > 0 ? name((g.waste[g.waste.Count - 1] as GameObject).GetComponent<card>()) : "-"));
			for (int i = 0; i < g.table.Count; i++) {
				card c = (g.table[i] as GameObject).GetComponent<card>();
				// A bomb shows its remaining moves from its label; other mods print by name.
				string mod = c.mod == "bomb" ? "bomb " + c.modAsset.GetComponent<CardBomb>().label.text : c.mod;
				s.AppendLine($"{i}: {name(c)} {(c.faceUp ? "up" : "down")} {(c.Blocked ? "blocked" : "free")}{(mod == "" ? "" : " " + mod)}{(c.highlight.gameObject.activeSelf ? " playable" : "")}");
			}
			if (g.moreCardsOverlay.gameObject.activeSelf) s.AppendLine($"more cards: more ({g.moreCardsPrice} coins) or exit");
		} else {
			s.AppendLine($"menu page {menu.page}  stars {menu.starsText.text}  coins {solitaire.player.coins}");
			s.AppendLine("levels " + string.Join(" ", menu.buttons.Cast<LevelButton>().Select(b => b.levelText.gameObject.activeSelf ? b.levelText.GetComponent<Text>().text : "_")));
		}
		if (popups[0].gameObject.activeSelf) s.AppendLine("popup: too few coins (ok)");
		LevelCompletePopup r = popups[2].GetComponent<LevelCompletePopup>();
		if (r.gameObject.activeSelf) s.AppendLine($"result: score {r.scoreText.text}, stars {r.starsText.text}, reward {r.rewardText.text} (ok)");
		if (solitaire.busyOverlay.gameObject.activeSelf) s.AppendLine("busy");
		if (leaders.gameObject.activeSelf) {
			s.AppendLine($"leaderboard, window y {leaders.window.localPosition.y}");
			for (int i = 0; i < leaders.window.childCount; i++) {
				LeaderPanel p = leaders.window.GetChild(i).GetComponent<LeaderPanel>();
				// The award is found by reference in awards, and a sprite outside that array
				// prints -1.
				s.AppendLine($"{p._position.text} {p._name.text} {p._stars.text} award {Array.IndexOf(p.awards, p.award.sprite)}");
			}
		}
		if (help.gameObject.activeSelf) s.AppendLine($"help, window y {help.window.localPosition.y}");
		// The last newline is trimmed because WriteLine adds one.
		return s.ToString().TrimEnd();
	}
}
