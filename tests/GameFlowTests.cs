/*
 * Drives the game end to end as a user would. Each test starts from the fresh player that GameTest
 * builds, feeds text commands such as swipes, taps, waits, key presses and quit to Program.Run,
 * and checks the drawn screen text, PlayerPrefs, object positions and what was printed. Log()
 * empties the printed text as it returns it, so a bare Log() call before an action discards
 * earlier output and the next call holds only that action's lines. Three right swipes win level
 * one, which several tests rely on through WinLevelOne; SolveAndShareTests covers the paid solve
 * and the picture share.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using DORDAVIO.Draw;
using Xunit;

/// <summary>The jobs as a user does them, through the example's scenes and commands.</summary>
public class GameFlowTests : GameTest
{
	static string BoardRow()
	{
		// Takes the first screen row holding an '@', so the columns of '@' and '$' in it can be
		// compared between swipes; First throws if no row has one.
		return Host.Screen().Split('\n').First(row => row.Contains('@'));
	}

	static GameManager Manager()
	{
		return Find<GameManager>("GameManager");
	}

	/// <summary>
	/// Level one's board row is #@ $ .#: the first swipe walks the player up to the box, and the
	/// next two push the box two cells onto the target.
	/// </summary>
	static void WinLevelOne()
	{
		Play();
		Program.Run("swipe right");
		Program.Run("swipe right");
		Program.Run("swipe right");
	}

	[Fact]
	public void EscapeAtHomeQuits()
	{
		Host.LoadScene("Home");
		Host.Run(1);
		Program.Run("key escape");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void PlayOpensLevelOneWithItsButtonsAndNumber()
	{
		Play();
		Assert.Equal(1, Manager().Level);
		string screen = Host.Screen();
		Assert.Contains("###@@@   $$$$   ...###", screen);
		Assert.Contains("11", screen);
		foreach (string name in new[] { "ResetBtn", "UndoBtn", "PrevBtn", "NextBtn" })
			Assert.Equal(ButtonStatus.Disable, Find<ButtonUV>(name).State);
		Assert.Contains("rrrr", screen);

		// A left-aligned number keeps its place when it is drawn again.
		StringUV number = Find<StringUV>(Constant.LEVEL_OBJECT_NAME);
		number.TextAlign = Alignment.Left;
		number.Active = true;
		Host.Frame();
		Vector3 drawn = number.transform.position;
		number.Active = true;
		Host.Frame();
		// Assert.Equal compares the Vector3 fields exactly, since the stub struct has no Equals
		// override, so this passes only if a redraw leaves the position unchanged, not merely
		// within the 1e-5 of ==.
		Assert.Equal(drawn, number.transform.position);
	}

	[Fact]
	public void SwipesWalkAndPushAndABlockedSwipeChangesNothing()
	{
		Play();
		string start = Host.Screen();
		// A wall lies above the player on level one, so the swipe is refused and the screen stays
		// identical.
		Program.Run("swipe up");
		Assert.Equal(start, Host.Screen());

		string row = BoardRow();
		Program.Run("swipe right");
		string walked = BoardRow();
		// The first right swipe only walks: '@' moves right while the box keeps its column.
		Assert.True(walked.IndexOf('@') > row.IndexOf('@'));
		Assert.Equal(row.IndexOf('$'), walked.IndexOf('$'));

		// The second right swipe reaches the box and pushes it, which also enables the undo
		// button.
		Program.Run("swipe right");
		Assert.True(BoardRow().IndexOf('$') > walked.IndexOf('$'));
		Assert.Equal(ButtonStatus.Normal, Find<ButtonUV>("UndoBtn").State);
	}

	[Fact]
	public void PushingTheLastBoxWins()
	{
		WinLevelOne();
		// Winning level one stores 2 as both the saved and the solved level.
		Assert.Equal(2, PlayerPrefs.GetInt(Constant.PREFS_SAVED_LEVEL));
		Assert.Equal(2, PlayerPrefs.GetInt(Constant.PREFS_SOLVE_LEVEL));
		// The win dialog's state is read from its z: -2 after a win and 18 once b_play closes it;
		// the 3 is the decimal precision.
		Assert.Equal(-2, GameObject.Find("WinDlg").transform.position.z, 3);
		Assert.Equal("2", Find<StringUV>("t_level").Text);
		Assert.True(Find<ToggleUV>("t_title").Toggle);
		Assert.Contains("Sound: au_winner", Log());
		// At least one cell object carries a ToggleUV that is switched on after the win.
		Assert.Contains(GameObject.FindGameObjectsWithTag(Constant.CELL_TAG), cell => cell.GetComponent<ToggleUV>() != null && cell.GetComponent<ToggleUV>().Toggle);
		Assert.Contains("2222", Host.Screen());
	}

	[Fact]
	public void WinDialogVotesAndPlaysOn()
	{
		WinLevelOne();
		Program.Run("tap b_vote");
		Assert.Contains("Open URL: " + Constant.MARKET_LINK_PLAY, Log());
		Program.Run("tap b_play");
		Assert.Equal(2, Manager().Level);
		Assert.Equal(18, GameObject.Find("WinDlg").transform.position.z, 3);
		Assert.Contains("22", Host.Screen());
	}

	[Fact]
	public void UndoPutsTheBoardBackWithAnInterstitialEverySecondTime()
	{
		Play();
		string start = Host.Screen();
		Program.Run("swipe right");
		string walked = Host.Screen();
		Program.Run("swipe right");
		// Empties the log so that the undo checks see only their own output.
		Log();

		Program.Run("tap UndoBtn");
		Assert.Equal(walked, Host.Screen());
		string log = Log();
		Assert.Contains("Sound: au_tap", log);
		// The first undo plays the tap sound without an interstitial; the second one below shows
		// it.
		Assert.DoesNotContain("interstitial", log);

		Program.Run("tap UndoBtn");
		Assert.Equal(start, Host.Screen());
		Assert.Contains("interstitial shown", Log());

		// An undo tapped while the push still slides leaves the push to finish.
		Program.Run("swipe right");
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		// The drag of 100 pixels right from the screen centre pushes the box again. The first
		// undo, tapped during that slide, is dropped and the second takes back the push, leaving
		// the walked board; a third returns to the start.
		Program.Press(centre, centre + new Vector2(100, 0));
		Program.Run("tap UndoBtn");
		Program.Run("tap UndoBtn");
		Assert.Equal(walked, Host.Screen());
		Program.Run("tap UndoBtn");
		Assert.Equal(start, Host.Screen());
	}

	[Fact]
	public void ResetStartsTheLevelAgainWithAnInterstitial()
	{
		Play();
		string start = Host.Screen();
		Program.Run("swipe right");
		Program.Run("swipe right");
		Log();
		Program.Run("tap ResetBtn");
		Assert.Equal(start, Host.Screen());
		Assert.Contains("interstitial shown", Log());
	}

	[Fact]
	public void PrevAndNextStayWithinTheSolvedLevels()
	{
		WinLevelOne();
		Program.Run("tap b_play");
		// Level two is the highest solved, so Next stays at 2; two Prevs stop at 1 and two Nexts
		// at 2.
		Program.Run("tap NextBtn");
		Assert.Equal(2, Manager().Level);
		Program.Run("tap PrevBtn");
		Program.Run("tap PrevBtn");
		Assert.Equal(1, Manager().Level);
		Program.Run("tap NextBtn");
		Program.Run("tap NextBtn");
		Assert.Equal(2, Manager().Level);
		Assert.Contains("22", Host.Screen());
	}

	[Fact]
	public void HomeAndQuitKeepTheBoardAndItsUndoHistory()
	{
		Play();
		string start = Host.Screen();
		Program.Run("swipe right");
		string walked = Host.Screen();
		Program.Run("tap HomeBtn");
		Assert.NotNull(GameObject.Find("PlayBtn"));
		Program.Run("tap PlayBtn");
		Assert.Equal(walked, Host.Screen());
		Program.Run("tap UndoBtn");
		Assert.Equal(start, Host.Screen());

		Program.Run("swipe right");
		// The moved board and its history outlive quit and a fresh Host start, as the undo after
		// Play shows.
		Program.Run("quit");
		Host.Reset();
		Play();
		Assert.Equal(walked, Host.Screen());
		Program.Run("tap UndoBtn");
		Assert.Equal(start, Host.Screen());
	}

	[Fact]
	public void HomeOrQuitAtTheWinDialogOpensTheNextLevelFresh()
	{
		WinLevelOne();
		Program.Run("tap HomeBtn");
		Program.Run("tap PlayBtn");
		string fresh = Host.Screen();
		Assert.Equal(2, Manager().Level);
		Assert.Contains("####@@@           ####", fresh);
		Assert.Equal(ButtonStatus.Disable, Find<ButtonUV>("UndoBtn").State);

		// Prev returns to level one and three right swipes win it again, so the quit happens with
		// the win dialog up; the restart must still show level two fresh.
		Program.Run("tap PrevBtn");
		Program.Run("swipe right");
		Program.Run("swipe right");
		Program.Run("swipe right");
		Program.Run("quit");
		Host.Reset();
		Play();
		Assert.Equal(fresh, Host.Screen());
	}

	[Fact]
	public void EscapeTwiceWithinASecondQuitsAfterTheBackAd()
	{
		Play();
		Program.Run("wait 1");
		Log();
		// The first escape only shows the StartApp back ad; the second, within a second, quits.
		Program.Run("key escape");
		Assert.False(Host.HasQuit);
		Assert.Contains("StartApp", Log());
		Program.Run("key escape");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void GeneratorWritesTheLevelFilesThatTheGameLoads()
	{
		// Generate(0, null) reproduces every file under Resources/Data in the player's data folder
		// byte for byte, screen.1 among them.
		Program.Generate(0, null);
		string data = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Data");
		foreach (string shipped in Directory.GetFiles(data))
			Assert.Equal(File.ReadAllBytes(shipped), File.ReadAllBytes(Path.Combine(Application.persistentDataPath, Path.GetFileName(shipped))));
		Assert.Equal("#######\n#@ $ .#\n#######\n", File.ReadAllText(Path.Combine(Application.persistentDataPath, "screen.1")));

		// With a level number and a spec string it writes that level's screen file.
		Program.Generate(7, "3,1,N1,H1,D,R");
		Assert.Equal("@$.\n", File.ReadAllText(Path.Combine(Application.persistentDataPath, "screen.7")));
	}

	[Fact]
	public void BannersSwapAfterThirtyAndThenNinetySeconds()
	{
		Play();
		Log();
		// Thirty seconds in, the StartApp banner gives way to AdMob, and ninety seconds after that
		// StartApp returns.
		Program.Run("wait 30");
		string log = Log();
		Assert.Contains("StartApp banner removed", log);
		Assert.Contains("AdMob banner shown", log);
		Program.Run("wait 90");
		Assert.Contains("StartApp banner shown", Log());
	}
}

public class SolveAndShareTests : GameTest
{
	[Fact]
	public void SolveNeedsTheLevelPaidForThenPlaysTheSolutionToTheWin()
	{
		Play();
		Program.Run("swipe right");
		string walked = Host.Screen();
		Program.Run("tap SolveBtn");
		Program.Run("wait 2");
		// Without the paid entry, Solve leaves the board where the user left it, even two seconds
		// later.
		Assert.Equal(walked, Host.Screen());

		// Marks level 1 as paid: the key is Md5Encoder's encoding of level 1 with
		// Constant.MD5_BILL, and a stored 1 lets Solve play through to the win.
		PlayerPrefs.SetInt(DORDAVIO.Utils.Md5Encoder.Instance.Encode(1, Constant.MD5_BILL), 1);
		Log();
		Program.Run("tap SolveBtn");
		Program.Run("wait 2");
		Assert.Contains("Sound: au_winner", Log());
		Assert.Equal(2, PlayerPrefs.GetInt(Constant.PREFS_SOLVE_LEVEL));
		Assert.Equal(-2, GameObject.Find("WinDlg").transform.position.z, 3);
	}

	[Fact]
	public void ShareButtonsPostAPictureOfTheScreen()
	{
		Play();
		string screen = Host.Screen();
		Log();
		Program.Run("tap ShareBtn");
		string log = Log();
		Assert.Contains("Facebook: POST me/photos", log);
		// The posted picture shows up in the log as the full screen text.
		Assert.Contains(screen, log);

		Program.Run("swipe right");
		Program.Run("swipe right");
		Program.Run("swipe right");
		screen = Host.Screen();
		Log();
		// After the win, the dialog's share button posts the winning screen.
		Program.Run("tap b_share");
		Assert.Contains(screen, Log());
	}
}
