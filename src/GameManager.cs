/*
 * Runs a box-pushing puzzle level from load to win. Start reads the current and highest unlocked
 * level from PlayerPrefs, has BoardCtrl build the board, spawns one object per cell, then starts a
 * coroutine that plays moves. Swipes, solution playback, undo and reset all share the single
 * `_mov` field as a lock: a non-null `_mov` means a move is waiting or animating. The step loop
 * animates that move, commits it to the board, pushes it on `_history`, checks for a win and
 * clears `_mov`. On quit, an unsolved board and its history are saved so prepareGame can resume
 * them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using DORDAVIO.Draw;
using DORDAVIO.Utils;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Prefabs that initPrefab spawns for each cell type.
	/// </summary>
	public GameObject pWall;
	public GameObject pFloor;
	public GameObject pBox;
	public GameObject pPlayer;
	public GameObject pTarget;

	/// <summary>
	/// Set by initPrefab for Player and PlayerInTarget cells, and moved by the step loop and Undo.
	/// </summary>
	GameObject player;

	BoardCtrl board;

	/// <summary>
	/// The one pending move; it stays set from OnMoving or ieSlide until the step loop has finished
	/// and committed it.
	/// </summary>
	Move _mov;
	/// <summary>
	/// Holds each move as the char from Move.ToChar, with the newest on top.
	/// </summary>
	public Stack _history = new Stack();

	public int Level = 1;
	/// <summary>
	/// Highest level unlocked; Next is enabled only while Level is below it.
	/// </summary>
	public int SolveLevel = 1;

	void Awake()
	{
	}

	void Start()
	{
		// The salt must be set before prepareGame encodes the level number into an asset name.
		Md5Encoder.Instance.setSalt(Constant.MD5_SALT);

		// GetInt returns 0 for a missing key, so a first run starts on level 1.
		Level = (PlayerPrefs.GetInt(Constant.PREFS_SAVED_LEVEL) == 0) ? 1 : PlayerPrefs.GetInt(Constant.PREFS_SAVED_LEVEL);
		SolveLevel = (PlayerPrefs.GetInt(Constant.PREFS_SOLVE_LEVEL) == 0) ? 1 : PlayerPrefs.GetInt(Constant.PREFS_SOLVE_LEVEL);

		board = new BoardCtrl();
		// The board and player must exist before the step loop starts reading them.
		prepareGame();
		StartCoroutine(ieStepUI());
	}

	void OnApplicationQuit()
	{
		saveData();
	}

    public void PlaySound(string clipName) {
        GameObject.Find("AudioManager").SendMessage("PlaySound", clipName, SendMessageOptions.DontRequireReceiver);
    }

	public void saveData()
	{
		// A solved board is not written back: the win has already saved the progress and cleared
		// the board.
		if (board.isSolved())
			return;

		board.saveData();

		PlayerPrefs.SetInt(Constant.PREFS_SAVED_LEVEL, Level);

		// ToArray lists newest first; reversing stores oldest first, so prepareGame, which pushes
		// in string order, rebuilds the same stack. For moves a, b, c the array is c,b,a, the
		// saved string is "abc", and reloading pushes a, b, then c, leaving c on top.
		object[] histories = _history.ToArray();
		Array.Reverse(histories);
		char[] chsArr = new char[histories.Length];
		for (int i = 0; i < histories.Length; i++)
			chsArr[i] = (char)histories[i];

		PlayerPrefs.SetString(Constant.PREFS_HISTORY_KEY, new string(chsArr));

		PlayerPrefs.Save();
	}

	/// <summary>
	/// With resetAll the saved board and history are ignored and the level starts from its bundled
	/// asset; reset and solve use this.
	/// </summary>
	public void prepareGame(bool resetAll = false)
	{
		try
		{
			BoardConfig boardConfig = null;

			// History starts empty and is filled only when a saved board is resumed.
			_history = new Stack();

			string savedConfig = PlayerPrefs.GetString(Constant.PREFS_CONFIG_KEY);

			// An empty saved config means there is nothing to resume, so the level asset is
			// loaded.
			if (savedConfig == null || savedConfig == string.Empty || resetAll)
			{
				TextAsset binAsset = Resources.Load("Data/" + Md5Encoder.Instance.Encode(Level), typeof(TextAsset)) as TextAsset;

				MemoryStream ms = new MemoryStream(binAsset.bytes);
				BinaryFormatter bf = new BinaryFormatter();
				boardConfig = (BoardConfig)bf.Deserialize(ms);
			}
			else
			{
				// A resumed board is stored as XML; its history string is pushed back one char per
				// move.
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(BoardConfig));

				StringReader sr = new StringReader(savedConfig);
				boardConfig = xmlSerializer.Deserialize(sr) as BoardConfig;

				string history = PlayerPrefs.GetString(Constant.PREFS_HISTORY_KEY);
				for (int i = 0; i < history.Length; i++)
					_history.Push(history[i]);
			}
			
			board.prepareBoard(boardConfig);
			// Cells from the previous board are destroyed so a reset or level change does not
			// leave duplicates.
			GameObject[] oldObjects = GameObject.FindGameObjectsWithTag(Constant.CELL_TAG);
			foreach (GameObject oldObject in oldObjects)
				Destroy(oldObject);

			for (int i = 0; i < board.BoardSize; i++)
				initPrefab(i);

			// Reset and Undo are enabled only when a resumed history has moves.
			changeButtonState(Constant.RESET_OBJECT_NAME, (_history.Count > 0) ? ButtonStatus.Normal : ButtonStatus.Disable);
			changeButtonState(Constant.UNDO_OBJECT_NAME, (_history.Count > 0) ? ButtonStatus.Normal : ButtonStatus.Disable);
			changeButtonState(Constant.PREV_OBJECT_NAME, (Level == 1) ? ButtonStatus.Disable : ButtonStatus.Normal);
			changeButtonState(Constant.NEXT_OBJECT_NAME, (Level < SolveLevel) ? ButtonStatus.Normal : ButtonStatus.Disable);

			showLevel();
		} catch (System.Exception ex) {
			Debug.Log("ERR: " + ex.ToString());
		}

	}

	/// <summary>
	/// Floor cells spawn nothing, and combined types spawn a target with the mover on top; types
	/// not listed spawn nothing. Every path returns true.
	/// </summary>
	public bool initPrefab(int cellIdx)
	{
		Vector2 prefabPos = board.getCellPositionAt(cellIdx);
		ECellType prefabType = board.getPrefabType(prefabPos);

		switch (prefabType)
		{
			case ECellType.Wall:
				makeInstantiate(prefabPos, pWall, false);
				return true;

			case ECellType.Floor:
				return true;

			case ECellType.Target:
				makeInstantiate(prefabPos, pTarget, false);
				return true;

			case ECellType.Box:
				makeInstantiate(prefabPos, pBox, true);
				return true;

			case ECellType.Player:
				player = makeInstantiate(prefabPos, pPlayer, true);
				return true;

			case ECellType.BoxInTarget:
				makeInstantiate(prefabPos, pTarget, false);
				GameObject box = makeInstantiate(prefabPos, pBox, true);
				ToggleUV boxCtrl = box.GetComponent<ToggleUV>();
				// Toggle set to true shows the box as resting on a target.
				boxCtrl.Toggle = true;
				return true;

			case ECellType.PlayerInTarget:
				makeInstantiate(prefabPos, pTarget, false);
				player = makeInstantiate(prefabPos, pPlayer, true);
				return true;
		}
		return true;
	}

	/// <summary>
	/// Movers and fixed cells get different depths. Each object is named after its instance ID, and
	/// movers have that name recorded on the board so GameObject.Find can fetch them later.
	/// </summary>
	GameObject makeInstantiate(Vector2 prefabPos, GameObject prefab, bool isMover)
	{
		float layerZ = (isMover) ? Constant.LAYER_CELL_MOVE_Z : Constant.LAYER_CELL_FIX_Z;
		GameObject prefabInstance;

		prefabInstance = Instantiate(prefab, board.getPrefabPosition(prefabPos, layerZ), Quaternion.identity) as GameObject;
		prefabInstance.tag = Constant.CELL_TAG;
		prefabInstance.transform.localScale = board.PrefabSize;

		string cellName = prefabInstance.GetInstanceID().ToString();
		prefabInstance.name = cellName;

		if (isMover)
		{
			board.setPrefabID(prefabPos, cellName);
		}

		return prefabInstance;
	}

	/// <summary>
	/// Polls every frame. When a move is pending and the game is not stopped, it slides the player,
	/// and any pushed box, to the next cells at SLIDE_SPEED, then commits the move.
	/// </summary>
	IEnumerator ieStepUI()
	{
		while (true)
		{
			if (_mov == null || GameState.Instance.Stop) {
				yield return null;
				continue;
			}

			// Computed before doMove, so offsets are from the player's current cell: 1 for the
			// player, 2 for a pushed box.
			Vector2 pNext = board.getNextPositionBy(_mov.Direction, 1);
			Vector2 pBoxNext = board.getNextPositionBy(_mov.Direction, 2);

			Vector3 pNextObj = board.getPrefabPosition(pNext);
			Vector3 pBoxNextObj = board.getPrefabPosition(pBoxNext);

			if (player == null)
			{
				// Clearing `_mov` makes the next pass yield at the top, so this continue does not
				// spin.
				_mov = null;
				continue;
			}

			if (_mov.Pushed)
			{
				GameObject box = GameObject.Find(board.getPrefabID(pNext));
				if (box == null)
				{
					_mov = null;
					continue;
				}

				// MoveTowards lands exactly on its target once within one frame's step, so both
				// conditions end.
				while (box.transform.position != pBoxNextObj || player.transform.position != pNextObj)
				{
					if (box.transform.position != pBoxNextObj)
						box.transform.position = Vector3.MoveTowards(box.transform.position, pBoxNextObj, Constant.SLIDE_SPEED * Time.deltaTime);
					if (player.transform.position != pNextObj)
						player.transform.position = Vector3.MoveTowards(player.transform.position, pNextObj, Constant.SLIDE_SPEED * Time.deltaTime);
					yield return null;
				}

				ToggleUV boxCtrl = box.GetComponent<ToggleUV>();
				// The cell type is read before doMove, so it describes the box's destination cell.
				boxCtrl.Toggle = (board.getPrefabType(pBoxNext) == ECellType.Target);
			}
			else
			{
				while (player.transform.position != pNextObj)
				{
					player.transform.position = Vector3.MoveTowards(player.transform.position, pNextObj, Constant.SLIDE_SPEED * Time.deltaTime);
					yield return null;
				}
			}

			// The board changes only after the animation.
			board.doMove(_mov);
			_history.Push(_mov.ToChar());
			// A count of 1 means the stack was empty, so the buttons are still disabled.
			if (_history.Count == 1)
			{
				changeButtonState(Constant.RESET_OBJECT_NAME, ButtonStatus.Normal);
				changeButtonState(Constant.UNDO_OBJECT_NAME, ButtonStatus.Normal);
			}

			if (board.isSolved())
			{
				// Captured before Level changes, for the win dialog.
				Dictionary<string, int> pStatus = new Dictionary<string, int>();
				pStatus.Add("LEVEL", Level);
				pStatus.Add("SOLVE", SolveLevel);

				// Level 3 with SolveLevel 3 becomes 4 and 4, and the new SolveLevel is stored;
				// replaying level 2 with SolveLevel 5 gives Level 3 and leaves SolveLevel alone.
				Level++;
				if (Level > SolveLevel)
				{
					SolveLevel = Level;
					PlayerPrefs.SetInt(Constant.PREFS_SOLVE_LEVEL, SolveLevel);
				}
				PlayerPrefs.SetInt(Constant.PREFS_SAVED_LEVEL, Level);
				// Blanks the saved board so the next prepareGame loads the new level's asset;
				// saveData skips solved boards, so this stays blank.
				PlayerPrefs.SetString(Constant.PREFS_CONFIG_KEY, null);

				GameObject dlg = GameObject.Find("WinDlg");
				if (dlg != null)
				{
					dlg.SendMessage("PrepareShow", pStatus, SendMessageOptions.DontRequireReceiver);
				}
			}

			// Releases the lock for the next move.
			_mov = null;
		}
	}

	public void OnMoving(EDirection direction)
	{
		// A null move is not allowed in that direction; swipes made while a move is pending are
		// dropped, not queued.
		Move mov = board.getMove(direction);

		if (_mov != null || mov == null)
			return;

		_mov = mov;
	}

	/// <summary>
	/// Hands one move to the step loop once it is free, so it plays with the same animation,
	/// history and win flow as a swipe; with animation set it waits until the move has played.
	/// </summary>
	IEnumerator ieSlide(Move mov, bool animation)
	{
		while (_mov != null)
			yield return null;

		_mov = mov;
		while (animation && _mov != null)
			yield return null;
	}

	/// <summary>
	/// Sent by SolveBtnCtrl once the level is paid for: the level starts again from its beginning
	/// and its stored solution is played move after move.
	/// </summary>
	public void doSolve()
	{
		StartCoroutine(ieSolve());
	}

	/// <summary>
	/// Waits out any running move, restarts the level, then plays each solution char in turn, each
	/// waiting until the step loop clears `_mov`.
	/// </summary>
	IEnumerator ieSolve()
	{
		while (_mov != null)
			yield return null;

		prepareGame(true);
		foreach (char code in board.Solution)
			yield return StartCoroutine(ieSlide(new Move(code), true));
	}

	public void Undo()
	{
		// Ignored while a move is animating, like a swipe, so the step loop finishes that move first.
		if (_history.Count < 1 || _mov != null)
			return;

		// Positions are taken while the board still holds the player's post-move cell. If the
		// player went right from x=2 to x=3 pushing a box to x=4, pPrev is 2 and pNext is 4. The
		// player jumps back to 2 and the box to 3, with no animation.
		Move mov = new Move((char)_history.Pop());

		Vector2 pNext = board.getNextPositionBy(mov.Direction, 1);
		Vector2 pPrev = board.getNextPositionBy(mov.Direction, -1);

		player.transform.position = board.getPrefabPosition(pPrev);

		if (mov.Pushed)
		{
			string cellName = board.getPrefabID(pNext);
			GameObject box = GameObject.Find(cellName);
			box.transform.position = board.getPrefabPosition(board.PlayerPos);
			ToggleUV boxCtrl = box.GetComponent<ToggleUV>();
			boxCtrl.Toggle = (board.getPrefabType(board.PlayerPos) == ECellType.PlayerInTarget);
		}
		// Called after the objects are placed, because their positions were computed from the
		// post-move board.
		board.undoMove(mov);

		if (_history.Count == 0)
		{
			changeButtonState(Constant.RESET_OBJECT_NAME, ButtonStatus.Disable);
			changeButtonState(Constant.UNDO_OBJECT_NAME, ButtonStatus.Disable);
		}
	}

	IEnumerator ieReset()
	{
		while (_mov != null)
			yield return null;

		prepareGame(true);
	}

	public void doReset()
	{
		StartCoroutine("ieReset");
	}

	/// <summary>
	/// Does nothing if the object or its ButtonUV is missing.
	/// </summary>
	private void changeButtonState(string btnGameObjectName, ButtonStatus state)
	{
		GameObject selObject = GameObject.Find(btnGameObjectName);
		if (selObject != null)
		{
			ButtonUV selBtn = selObject.GetComponent<ButtonUV>();
			if (selBtn != null)
			{
				selBtn.State = state;
			}
		}
	}

	/// <summary>
	/// Same lookup pattern as changeButtonState, for ToggleUV.
	/// </summary>
	private void changeToggleState(string objName, bool state)
	{
		GameObject selObject = GameObject.Find(objName);
		if (selObject != null)
		{
			ToggleUV toggle = selObject.GetComponent<ToggleUV>();
			if (toggle != null)
			{
				toggle.Toggle = state;
			}
		}
	}

	private void showLevel()
	{
		GameObject selObject = GameObject.Find(Constant.LEVEL_OBJECT_NAME);
		StringUV strTextUV = selObject.GetComponent<StringUV>();
		// Shows the current level number as text.
		strTextUV.Text = Level + string.Empty;
		strTextUV.Active = true;
	}
}
