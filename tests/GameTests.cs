/*
 * xUnit tests that drive the game through Program's text commands and screen text instead of touch
 * input. Each test starts from a rebuilt scene with cleared PlayerPrefs. The play helper seeds
 * progress and coins, then opens a level. Tests then overwrite card values to force matches or
 * dead ends, and check score, coins, booster buttons and result text. Parallel runs are disabled
 * because the tests share static instances, PlayerPrefs and the leaderboard file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the scene that the start program builds, from a fresh scene and cleared PlayerPrefs.
public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test; prefs are deleted
	/// before the build so the scene loads no earlier progress.
	/// </summary>
	public GameTests() {
		PlayerPrefs.DeleteAll();
		Program.build(1);
	}
	/// <summary>
	/// Returns only the last command's output, or null when no command is given.
	/// </summary>
	static string run(params string[] commands) {
		string s = null;
		foreach (string c in commands) s = Program.command(c);
		return s;
	}
	// Opens a level with the levels before it won and the given coins saved.
	static string play(int level, int coins) {
		// Marks every earlier level won with one star so the requested level is unlocked.
		for (int i = 1; i < level; i++) PlayerPrefs.SetInt("stars" + i, 1);
		PlayerPrefs.SetInt("coins", coins);
		// Rebuilds after writing the prefs so the new scene starts from them.
		Program.build(1);
		return run("level " + level);
	}
	static Game game { get { return Game.instance; } }
	/// <summary>
	/// Card components in game.table order; tests tap cards by their index in this array.
	/// </summary>
	static card[] table { get { return game.table.Cast<GameObject>().Select(g => g.GetComponent<card>()).ToArray(); } }
	static card top { get { return (game.waste[game.waste.Count - 1] as GameObject).GetComponent<card>(); } }
	static int coins { get { return Solitaire.instance.player.coins; } }
	/// <summary>
	/// One word per booster icon, on when its button is interactable.
	/// </summary>
	static string boosters { get { return string.Join(" ", game.boosterIcons.Select(b => b.GetComponent<Button>().interactable ? "on" : "off")); } }

	[Fact]
	public void menuShowsStarsLocksAndPages() {
		Assert.Contains("stars 0/60", Program.screen());
		Assert.Contains("levels 1 ? ?", Program.screen());
		run("left", "left");
		Assert.Equal(-1, LevelMenu.instance.page);
		run("right");
		Assert.Equal(0, LevelMenu.instance.page);
		Assert.StartsWith("commands:", Program.command("tap x"));
	}

	[Fact]
	public void levelButtonDealsTheLayoutAndTurnsTheFirstStockCard() {
		run("level 2");
		// Level 2 is still locked, so no game exists; Unity's bool conversion of the object is
		// false.
		Assert.False(game);
		play(1, 0);
		// In level 1 the first five cards are free and face up, the last three blocked and face
		// down.
		Assert.Equal(new[] { true, true, true, true, true, false, false, false }, table.Select(c => c.Blocked));
		Assert.All(table, c => Assert.Equal(!c.Blocked, c.faceUp));
		// Nineteen cards stay in stock after one is turned onto the waste.
		Assert.Equal(19, game.stock.Count);
		Assert.Single(game.waste);
	}

	[Fact]
	public void onlyAFreeMatchingCardWithoutRopePlays() {
		play(2, 0);
		top.value = 5;
		foreach (card c in table) c.value = 6;
		table[2].value = 9;
		// None of these taps plays, including the free 9, which does not match the 5.
		run("tap 0", "tap 3", "tap 2");
		Assert.Equal(5, game.table.Count);
		table[2].value = 6;
		run("tap 2");
		Assert.Equal((4, 100, 6), (game.table.Count, game.score, top.value));
		card a = table[0], b = table[1];
		// Values one apart match in either order, 1 and 13 wrap around, and 53 matched 9 here.
		foreach (var (x, y, match) in new[] { (6, 7, true), (7, 6, true), (6, 8, false), (1, 13, true), (13, 1, true), (12, 1, false), (53, 9, true) }) {
			a.value = x;
			b.value = y;
			Assert.Equal(match, game.matchCards(a, b));
		}
	}

	[Fact]
	public void clearedTableWinsStarsCoinsAndOpensTheNextLevel() {
		play(1, 0);
		// Setting every card to 53 lets each free card match the waste.
		foreach (card c in table) c.value = 53;
		int[] scores = new int[8];
		// Taps the first free card until the table is empty; each play scores 100 more than the
		// one before.
		for (int i = 0; game.table.Count > 0; i++) {
			run("tap " + Array.FindIndex(table, c => !c.Blocked));
			scores[i] = game.score;
		}
		Assert.Equal(new[] { 100, 300, 600 }, scores.Take(3));
		// 3600 reaches 3 but not 5 times the 800 of eight cards: two stars; then 50 for each of 19 stock cards.
		Assert.Contains("result: score 4,550, stars 2, reward 628", Program.screen());
		string menu = run("ok");
		Assert.Contains("stars 2/60  coins 628", menu);
		Assert.Contains("levels 1 2 ?", menu);
	}

	[Fact]
	public void noMoveLeftOpensMoreCardsAndExitLosesButPays() {
		play(1, 0);
		// Only table[5] matches the 1 on top; once it is played, the 7s cannot match the 1s turned
		// from stock.
		foreach (card c in table) c.value = 7;
		top.value = 1;
		table[5].value = 2;
		run("tap 5");
		foreach (GameObject g in game.stock) g.GetComponent<card>().value = 1;
		for (int i = 0; i < 19; i++) run("stock");
		Assert.Contains("more cards: more (500 coins)", run("more"));
		PlayerPrefs.SetInt("coins", 500);
		// After paying 500 the stock gets five cards, the price doubles to 1000 and the overlay
		// closes.
		run("more");
		Assert.Equal((5, 1000, 0, false), (game.stock.Count, game.moreCardsPrice, coins, game.moreCardsOverlay.gameObject.activeSelf));
		foreach (GameObject g in game.stock) g.GetComponent<card>().value = 1;
		for (int i = 0; i < 5; i++) run("stock");
		Assert.Contains("result: score 100, stars 0, reward 2", run("exit"));
		// A lost level leaves level 2 locked.
		Assert.Contains("levels 1 ? ?", run("ok"));
	}

	[Fact]
	public void bombAtZeroLosesTheLevel() {
		play(2, 0);
		// In level 2, five stock turns bring the bomb counter to 1; the sixth ends the level with
		// score 0.
		for (int i = 0; i < 5; i++) run("stock");
		Assert.Contains("bomb 1", Program.screen());
		Assert.DoesNotContain("result", Program.screen());
		Assert.Contains("result: score 0, stars 0", run("stock"));
	}

	[Fact]
	public void starsFollowTheThresholdsAndTheBestResultIsKept() {
		play(1, 0);
		game.score = 4000;
		game.LevelComplete(true);
		// Three new stars earn 200 coins each.
		Assert.Equal((3, 4950, 848), (game.lco.stars, game.lco.score, game.lco.reward));
		Player p = Solitaire.instance.player;
		// Saving a lower result afterwards keeps the best stars and score.
		p.saveLevel(1, 1, 100);
		LevelInfo li = p.getLevelInfo(1);
		Assert.Equal((3, 4950, 3), (li.stars, li.score, p.countStars()));
	}

	[Fact]
	public void progressIsKeptAcrossRestarts() {
		Solitaire.instance.player.saveLevel(1, 2, 3000);
		Solitaire.instance.player.addCoins(300);
		Program.build(2);
		Assert.Contains("stars 2/60  coins 300", Program.screen());
		Assert.Contains("levels 1 2 ?", Program.screen());
	}

	[Fact]
	public void boostersTakeTheirPriceOrOpenPopupZero() {
		play(2, 1200);
		Assert.Equal("off on on on on", boosters);
		run("booster 1");
		// Booster 1 costs 400 and clears table[3]'s mod; booster 3 costs 800.
		Assert.Equal((800, "", "off off on on on"), (coins, table[3].mod, boosters));
		run("booster 3");
		Assert.Equal((0, "off off on off on"), (coins, boosters));
		// With no coins left, booster 2 opens popup 0 instead, and table[4] keeps its bomb.
		run("booster 2");
		Assert.True(Program.popups[0].gameObject.activeSelf);
		Assert.Equal("bomb", table[4].mod);
		run("ok");
		top.value = 5;
		table[2].value = 6;
		run("tap 2");
		Assert.Equal(200, game.score);
	}

	[Fact]
	public void showMovesAndBlackHoleClearTheTable() {
		play(6, 10200);
		run("booster 0");
		// Booster 0 costs 200, turns on move hints and disables its button.
		Assert.Equal((10000, true, "off"), (coins, game.bShowMoves, boosters.Substring(0, 3)));
		run("booster 4");
		Assert.Equal((1, 100), (game.table.Count, game.score));
		Assert.Contains("result: score 750, stars 1", run("booster 4"));
	}

	[Fact]
	public void undoPutsTheCardBackAtADoublingPrice() {
		play(1, 1000);
		table[5].value = 53;
		run("tap 5");
		Assert.False(table[3].Blocked);
		// The first undo costs 200 and shows the next price, 400; the played card returns and
		// table[3] is blocked and face down again.
		Assert.Contains("undo 400", run("undo"));
		Assert.Equal((800, 8, true, false), (coins, game.table.Count, table[3].Blocked, table[3].faceUp));
		Assert.Contains("undo 800", run("stock", "undo"));
		Assert.Equal((400, 19), (coins, game.stock.Count));
	}

	[Fact]
	public void wildCardLandsOnTheWasteAndTakesAnyFreeCard() {
		play(1, 500);
		run("wild");
		// The wild card takes all 500 coins and puts a 53 on the waste.
		Assert.Equal((53, 0), (top.value, coins));
		run("tap 6");
		Assert.Equal(100, game.score);
		run("wild");
		Assert.True(Program.popups[0].gameObject.activeSelf);
	}

	[Fact]
	public void leaderboardListsRanksOrdinalsScoresAndAwards() {
		// Awards go 0, 1 and 2 for the top three ranks and 3 below them.
		Assert.Contains("1st Ola 2,345 award 0\n2nd Marta 1,204 award 1\n3rd Guest 57 award 2\n4th Guest 48 award 3\n5th Jan 12 award 3", run("leaders"));
		Assert.Contains("window y 0", run("scroll 0.5"));
		foreach (var (n, ending) in new[] { (1, "st"), (2, "nd"), (3, "rd"), (4, "th"), (11, "th"), (12, "th"), (13, "th"), (21, "st"), (22, "nd"), (101, "st"), (111, "th") }) {
			// 11 to 13 and 111 take "th", although their last digits would give st, nd or rd.
			Assert.Equal(ending, Solitaire.instance.wordifyNumber("" + n));
		}
	}

	[Fact]
	public void leaderboardErrorAddsNoRowAndHidesBusy() {
		string f = Path.Combine(AppContext.BaseDirectory, "leaderboard.txt");
		// Moving the file aside makes the leaderboard load fail; finally moves it back so later
		// tests still find it.
		File.Move(f, f + ".away");
		try {
			run("leaders");
			Assert.Equal(0, Program.leaders.window.childCount);
			Assert.False(Solitaire.instance.busyOverlay.gameObject.activeSelf);
		} finally {
			File.Move(f + ".away", f);
		}
	}

	[Fact]
	public void helpScrolls() {
		Assert.Contains("help, window y 746", run("help", "scroll 0.5"));
		Assert.DoesNotContain("help", run("close"));
	}
}
