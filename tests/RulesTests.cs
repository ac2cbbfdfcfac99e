/*
 * Checks the game's rules and helpers directly, mostly without the game's scenes. It covers a
 * BoardCtrl built from character rows for moves, pushes, targets and undo, Move's char codes,
 * Md5Encoder digests, UV zone maths and the digit font. The movement and rotation components run
 * in a one-object scene that Mover builds. Board coordinates start at 1: Row reads x from 1 to
 * width, so y 2 of a three-row board is its middle row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DORDAVIO.Effect;
using DORDAVIO.Entity;
using DORDAVIO.Utils;
using Xunit;

public class RulesTests : GameTest
{
	const string CELLS = "x#-@$.+*";

	/// <summary>A board from rows of cell chars, in ECellType order: x # - @ $ . + *.</summary>
	static BoardCtrl Board(params string[] rows)
	{
		BoardConfig config = new BoardConfig(rows[0].Length, rows.Length);
		// Each char becomes its index in CELLS, so "#@-$.-#" gives 1,3,2,4,5,2,1, and a char not
		// in CELLS gives -1; Target counts only the plain boxes, not boxes already on a target.
		config.Board = string.Concat(rows).Select(c => CELLS.IndexOf(c)).ToArray();
		config.Target = config.Board.Count(c => c == (int)ECellType.Box);
		BoardCtrl board = new BoardCtrl();
		board.prepareBoard(config);
		return board;
	}

	static string Row(BoardCtrl board, int y, int width)
	{
		// getPrefabType returns an ECellType, whose int value indexes back into CELLS.
		return string.Concat(Enumerable.Range(1, width).Select(x => CELLS[(int)board.getPrefabType(new Vector2(x, y))]));
	}

	[Fact]
	public void WalkPushOntoAndOffATargetThenUndoPutsEverythingBack()
	{
		BoardCtrl board = Board("#######", "#@-$.-#", "#######");
		// Prefab IDs are set by hand so the test can check that they follow the player and the
		// box.
		board.setPrefabID(new Vector2(2, 2), "player");
		board.setPrefabID(new Vector2(4, 2), "box");

		Move walk = board.getMove(EDirection.Right);
		Assert.False(walk.Pushed);
		board.doMove(walk);
		Assert.Equal("#-@$.-#", Row(board, 2, 7));
		Assert.Equal("player", board.getPrefabID(new Vector2(3, 2)));

		Move push = board.getMove(EDirection.Right);
		Assert.True(push.Pushed);
		board.doMove(push);
		// The box lands on '.', shown as '*', and with the only box on its target the board counts
		// as solved.
		Assert.Equal("#--@*-#", Row(board, 2, 7));
		Assert.True(board.isSolved());
		Assert.Equal("box", board.getPrefabID(new Vector2(5, 2)));

		Move pushOff = board.getMove(EDirection.Right);
		board.doMove(pushOff);
		// Pushing the box off the target leaves the player on it ('+') and the box on plain floor.
		Assert.Equal("#---+$#", Row(board, 2, 7));
		Assert.False(board.isSolved());

		// Undos run in the reverse order of the moves; together they restore the cells, the player
		// position and the prefab IDs, and (5,2) ends with no ID.
		board.undoMove(pushOff);
		Assert.Equal("#--@*-#", Row(board, 2, 7));
		Assert.True(board.isSolved());
		board.undoMove(push);
		board.undoMove(walk);
		Assert.Equal("#@-$.-#", Row(board, 2, 7));
		Assert.False(board.isSolved());
		Assert.Equal(new Vector2(2, 2), board.PlayerPos);
		Assert.Equal("player", board.getPrefabID(new Vector2(2, 2)));
		Assert.Equal("box", board.getPrefabID(new Vector2(4, 2)));
		Assert.Null(board.getPrefabID(new Vector2(5, 2)));
	}

	[Fact]
	public void WallsAndASecondBoxBlockTheMove()
	{
		// getMove gives null when the move is blocked: by a wall ahead, a box against a wall, or a
		// box with a second box behind it, plain or on a target.
		Assert.Null(Board("####", "#@-#", "####").getMove(EDirection.Up));
		Assert.Null(Board("####", "#@$#", "####").getMove(EDirection.Right));
		Assert.Null(Board("######", "#@$$-#", "######").getMove(EDirection.Right));
		Assert.Null(Board("######", "#@$*-#", "######").getMove(EDirection.Right));
	}

	[Fact]
	public void MoveCharsReadBackToTheSameChar()
	{
		// Lowercase letters are walks and capitals are pushes, as the pushed Right move reads back
		// as 'R'.
		foreach (char code in "uUrRdDlL")
			Assert.Equal(code, new Move(code).ToChar());
		Assert.Equal('R', new Move(EDirection.Right, true).ToChar());
	}

	[Fact]
	public void Md5EncoderDigestsWithAndWithoutSalt()
	{
		// Md5Encoder is a single shared instance, so each salt set here holds for every later
		// Encode in the process.
		Md5Encoder.Instance.setSalt(string.Empty);
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Encoder.Instance.Encode("abc"));
		Md5Encoder.Instance.setSalt("N/A");
		Assert.Equal("04101828fd51b8e918b54fe94edfaf27", Md5Encoder.Instance.Encode("abc"));
		Assert.Equal("86d0a1e308a05d6678fcc31bd04643f2", Md5Encoder.Instance.Encode(1));
		Assert.Equal("f4c38b7845f9f20fcb50ea15fb78f56c", Md5Encoder.Instance.Encode(1, "T/D"));
	}

	[Fact]
	public void UvZonesFlipYAndClipAtTheTextureEdges()
	{
		// 64/256 gives 0.25 across. Y is flipped from the top, so the bottom is 1 - (32 + 64)/128
		// = 0.25, and the width 128/256 and height 64/128 are both 0.5.
		UVZone zone = UvUtils.Instance.getUvZone(new ImageZone(64, 32, 128, 64), new Vector2(256, 128));
		Assert.Equal(new Vector2(0.25f, 0.25f), zone.bottomLeftPoint);
		Assert.Equal(0.5f, zone.width);
		Assert.Equal(0.5f, zone.height);

		// From x 192, only 64 of the 128 pixels fit in the 256-wide texture, so the width is 0.25;
		// this zone touches the top edge, so its bottom is 1 - 64/128 = 0.5.
		UVZone clipped = UvUtils.Instance.getUvZone(new ImageZone(192, 0, 128, 64), new Vector2(256, 128));
		Assert.Equal(0.25f, clipped.width);
		Assert.Equal(new Vector2(0.75f, 0.5f), clipped.bottomLeftPoint);
		// A zone starting at x 300, past the texture edge, gives null.
		Assert.Null(UvUtils.Instance.getUvZone(new ImageZone(300, 0, 8, 8), new Vector2(256, 128)));

		Vector2[] points = new UVZone(new Vector2(0.75f, 0.5f), 0.5f, 0.25f).getUVPoints();
		// The points run bottom-left, top-right, bottom-right, top-left, and 0.75 + 0.5 is clipped
		// to 1.
		Assert.Equal(new[] { new Vector2(0.75f, 0.5f), new Vector2(1, 0.75f), new Vector2(1, 0.5f), new Vector2(0.75f, 0.75f) }, points);
	}

	[Fact]
	public void FontDbReadsTheDigitConfigAndMeasuresStrings()
	{
		FontDB font = new FontDB("FontDigits");
		Assert.Equal(new Vector2(0.3f, 0.9f), font.GetCharUvZone('3').bottomLeftPoint);
		Assert.Equal(0.1f, font.GetCharUvHeight(), 4);
		Assert.Equal(0.3f, font.GetStringLengthUv("1 2x"), 4);
		Assert.Null(font.GetCharUvZone('x'));
	}

	static T Mover<T>() where T : Component, new()
	{
		T mover = null;
		// The scene's build lambda writes the captured local; the scene is loaded and one frame is
		// run before the component is returned.
		Host.AddScene("Effects", () => mover = new GameObject("mover").AddComponent<T>());
		Host.LoadScene("Effects");
		Host.Frame();
		return mover;
	}

	[Fact]
	public void SlideOnPathEndsOnItsLastPointAndReleasesTheLock()
	{
		MoveController mover = Mover<MoveController>();
		mover.SlideOnPath(new[] { new Vector3(1, 0, 0), new Vector3(1, 1, 0) }, 3, true);
		Host.Frame();
		// The slide holds GameState.Instance.Lock while it moves and releases it once it rests on
		// the last point.
		Assert.True(GameState.Instance.Lock);
		Host.Run(2);
		Assert.Equal(new Vector3(1, 1, 0), mover.transform.position);
		Assert.False(GameState.Instance.Lock);
	}

	[Fact]
	public void SwingLoopGoesThereAndBackUntilStopped()
	{
		MoveController mover = Mover<MoveController>();
		Vector3 a = new Vector3(1, 0, 0), b = new Vector3(2, 0, 0);
		List<Vector3> visited = new List<Vector3> { mover.transform.position };
		mover.JumpLoopOnPath(new[] { a, b }, MoveController.LoopMode.Swing, false, 0.1f);
		for (int i = 0; i < 60; i++)
		{
			// Positions are recorded only when they change, using the stub's approximate !=, so
			// each jump adds one entry; the swing goes start, a, b, back through a to the start,
			// and repeats.
			if (mover.transform.position != visited.Last())
				visited.Add(mover.transform.position);
			Host.Frame();
		}
		Assert.Equal(new[] { Vector3.zero, a, b, a, Vector3.zero, a, b }, visited.Take(7));

		// After Stop and one frame, the mover stays put for a further second.
		mover.Stop = true;
		Host.Frame();
		Vector3 stopped = mover.transform.position;
		Host.Run(1);
		Assert.Equal(stopped, mover.transform.position);
	}

	[Fact]
	public void RotateForALengthStopsThere()
	{
		RotateController rotator = Mover<RotateController>();
		rotator.Rotate(new Vector3(0, 0, 90), 45);
		Host.Run(2);
		float angle = rotator.transform.eulerAngles.z;
		// The z angle ends between 45 and 48 degrees, at the length given rather than the 90 of
		// the vector.
		Assert.InRange(angle, 45, 48);
	}
}
