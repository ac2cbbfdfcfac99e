/*
 * Holds the current level's BoardConfig and applies box-pushing rules to it. Cells are addressed
 * by 1-based (x, y) positions that map onto the row-major Board and Prefab arrays. getMove decides
 * whether a step or a push is legal, and doMove and undoMove rewrite cell types, object ids and
 * the Target counter while tracking the player position. prepareBoard must run before any other
 * member, because every method reads config and prepareBoard also finds the player. saveData
 * stores the whole config in PlayerPrefs as XML.
 */
using UnityEngine;
using System.Xml.Serialization;

using DORDAVIO.Utils;

public class BoardCtrl {

	/// <summary>
	/// This is the caller's BoardConfig object itself, so every move edits it in place.
	/// </summary>
	private BoardConfig config;
	/// <summary>
	/// 1-based board coordinates; it stays zero when no player cell is found.
	/// </summary>
	private Vector2 playerPos = Vector2.zero;

	public int BoardSize {
		get { return config.Width * config.Height; }
	}

	public string Solution {
		get { return config.Solve; }
	}

	public float PrefabUnit {
		get { 
			// The cell size is the smaller of the camera width minus 0.5 split over the columns
			// and MAX_SCREEN_BOARD_HEIGHT split over the rows, then capped at MAX_UNIT_SIZE. For
			// example, a camera width of 8.5 on a 10x8 board gives min(0.8, 1.375) = 0.8.
			float unit = Mathf.Min ((CameraUtils.Instance.getCameraWidth () - 0.5f) / config.Width, Constant.MAX_SCREEN_BOARD_HEIGHT / config.Height);
			unit = Mathf.Min (unit, Constant.MAX_UNIT_SIZE);
			return unit;
		}
	}

	public Vector3 PrefabSize {
		get { return new Vector3 (PrefabUnit, PrefabUnit, Constant.DEFAULT_SIZE_Z); }
	}

	public Vector2 PlayerPos {
		get { return playerPos; }
	}

	public void prepareBoard(BoardConfig config) {
		this.config = config;
		// Cells are scanned in index order, and the first Player or PlayerInTarget cell becomes
		// the player position.
		for (int index = 0; index < BoardSize; ++index) {
			Vector2 prefabPos = getCellPositionAt(index);
			ECellType type = getPrefabType (prefabPos);
			if (type == ECellType.Player || type == ECellType.PlayerInTarget) {
				playerPos = prefabPos;
				break;
			}
		}
	}

	public void saveData() {
		XmlSerializer serializer = new XmlSerializer (config.GetType());
		using (System.IO.StringWriter writer = new System.IO.StringWriter()) {
			serializer.Serialize (writer, config);
			PlayerPrefs.SetString (Constant.PREFS_CONFIG_KEY, writer.ToString());
		}
	}

	public EDirection getOpposite(EDirection direction) {
		switch(direction) {
		case EDirection.Up:
			return EDirection.Down;
		case EDirection.Down:
			return EDirection.Up;
		case EDirection.Left:
			return EDirection.Right;
		default:
			return EDirection.Left;
		}
	}

	public Vector2 getCellPositionAt(int cellIndex) {
		// Returning here avoids a modulo by zero, and the zero vector it gives reads as Null in
		// getPrefabType.
		if (config.Width == 0 || config.Height == 0) {
			return Vector2.zero;
		}
		// For example, with Width 5, index 7 gives x = 2 and y = 1, which comes back as (3, 2).
		int x = cellIndex % config.Width;
		int y = (cellIndex - x) / config.Width;
		return new Vector2(x+1, y+1);
	}

	public ECellType getPrefabType(Vector2 prefabPos) {
		int x = (int)prefabPos.x;
		int y = (int)prefabPos.y;
		// Any position with a coordinate below 1, such as the zero vector, reads as Null, so it
		// never matches a walkable cell.
		if (x < 1 || y < 1 || (x-1+(y-1)*config.Width) > config.Board.Length) {
			return ECellType.Null;
		}
		return (ECellType)config.Board[x-1+(y-1)*config.Width];
	}

	public void setPrefabType(Vector2 prefabPos, ECellType type) {
		int x = (int)prefabPos.x;
		int y = (int)prefabPos.y;
		if (x < 1 || y < 1 || (x-1+(y-1)*config.Width) > config.Board.Length) {
			return;
		}
		config.Board [x - 1 + (y - 1) * config.Width] = (int)type;
	}

	public string getPrefabID(Vector2 prefabPos) {
		int x = (int)prefabPos.x;
		int y = (int)prefabPos.y;
		if (x < 1 || y < 1 || (x-1+(y-1)*config.Width) > config.Prefab.Length) {
			return null;
		}
		return config.Prefab[(x-1+(y-1)*config.Width)];
	}
	
	public void setPrefabID(Vector2 prefabPos, string objectId) {
		int x = (int)prefabPos.x;
		int y = (int)prefabPos.y;
		if (x < 1 || y < 1 || (x-1+(y-1)*config.Width) > config.Prefab.Length) {
			return;
		}
		config.Prefab [x - 1 + (y - 1) * config.Width] = objectId;
	}

	public Vector3 getPrefabPosition(Vector2 prefabPos) {
		int x = (int)prefabPos.x;
		int y = (int)prefabPos.y;
		
		// Centres the grid on the origin and flips y so that row 1 is at the top. With Width 5,
		// column 1 sits at -2 units and column 5 at +2.
		float inx = (float)(x - (config.Width + 1) / 2.0);
		float iny = (float)((config.Height + 1) / 2.0 - y);
		
		return new Vector3(PrefabUnit * inx + Constant.SHIFT_VECTOR_X, PrefabUnit * iny + Constant.SHIFT_VECTOR_Y, 
		                   Constant.LAYER_CELL_MOVE_Z);
	}
	
	public Vector3 getPrefabPosition(Vector2 prefabPos, float customPosZ) {
		int x = (int)prefabPos.x;
		int y = (int)prefabPos.y;
		
		float inx = (float)(x - (config.Width + 1) / 2.0);
		float iny = (float)((config.Height + 1) / 2.0 - y);
		
		return new Vector3(PrefabUnit * inx + Constant.SHIFT_VECTOR_X, PrefabUnit * iny + Constant.SHIFT_VECTOR_Y, 
		                   customPosZ);
	}

	/// <summary>
	/// Starts from the stored player position; a negative step count moves the opposite way, and
	/// undoMove relies on that.
	/// </summary>
	public Vector2 getNextPositionBy(EDirection direction, int steps) {
		int x = (int)playerPos.x;
		int y = (int)playerPos.y;
		switch (direction) {
		case EDirection.Up:
			y -= steps; break;
		case EDirection.Down:
			y += steps; break;
		case EDirection.Left:
			x -= steps; break;
		case EDirection.Right:
			x += steps; break;
		default:
			return Vector2.zero;
		}
		// Clamps into 1..Width and 1..Height, so a step off the edge lands back on an edge cell.
		// At x = 1, moving Left by 2 still gives x = 1.
		x = (x > 1 ? Mathf.Min (x, config.Width) : 1);
		y = (y > 1 ? Mathf.Min (y, config.Height) : 1);
		return new Vector2(x, y);
	}

	public Vector2 getNextPositionBy(Vector2 fromPos, EDirection direction, int steps) {
		int x = (int)fromPos.x;
		int y = (int)fromPos.y;
		switch (direction) {
		case EDirection.Up:
			y -= steps; break;
		case EDirection.Down:
			y += steps; break;
		case EDirection.Left:
			x -= steps; break;
		case EDirection.Right:
			x += steps; break;
		default:
			return Vector2.zero;
		}
		x = (x > 1 ? Mathf.Min (x, config.Width) : 1);
		y = (y > 1 ? Mathf.Min (y, config.Height) : 1);
		return new Vector2(x, y);
	}

	public bool isSolved() {
		return config.Target <= 0;
	}

	public void pushInTarget() {
		config.Target--;
	}

	public void pullOutTarget() {
		config.Target++;
	}

	public Move getMove(EDirection direction) {
		// A push needs both the box cell and the cell behind it.
		Vector2 nextSteps1 = getNextPositionBy (direction, 1);
		Vector2 nextSteps2 = getNextPositionBy (direction, 2);

		// A clamped step at the edge returns the player's own cell, whose type is Player, so it
		// falls through to null like a wall.
		if (getPrefabType (nextSteps1) == ECellType.Floor || getPrefabType (nextSteps1) == ECellType.Target) {
			return new Move(direction);
		}
		if (getPrefabType (nextSteps1) == ECellType.Box || getPrefabType (nextSteps1) == ECellType.BoxInTarget) {
			if (getPrefabType (nextSteps2) == ECellType.Floor || getPrefabType (nextSteps2) == ECellType.Target) {
				return new Move(direction, true);
			}
		}
		return null;
	}
	
	public void doMove(Move mov) {
		Vector2 nextSteps1 = getNextPositionBy (mov.Direction, 1);
		Vector2 nextSteps2 = getNextPositionBy (mov.Direction, 2);

		if (mov.Pushed) {
			// A box leaving a target raises Target and a box landing on one lowers it, which keeps
			// isSolved accurate.
			ECellType cell1 = (getPrefabType (nextSteps1) == ECellType.Box ? ECellType.Floor : ECellType.Target);
			if (cell1 == ECellType.Target) {
				config.Target++;
			}
			// The box id is read before its cell is cleared, so it can be carried to the cell
			// ahead.
			string objId = getPrefabID(nextSteps1);
			ECellType cell2 = (getPrefabType (nextSteps2) == ECellType.Floor ? ECellType.Box : ECellType.BoxInTarget);
			if (cell2 == ECellType.BoxInTarget) {
				config.Target--;
			}
			setPrefabID (nextSteps1, null);
			setPrefabType (nextSteps1, cell1);
			setPrefabID (nextSteps2, objId);
			setPrefabType (nextSteps2, cell2);
		}
		
		// This runs after the push block, so the cell ahead already reads as Floor or Target once
		// the box has left it.
		ECellType from = (getPrefabType (playerPos) == ECellType.Player ? ECellType.Floor : ECellType.Target);
		string playerID = getPrefabID (playerPos);
		ECellType to = (getPrefabType (nextSteps1) == ECellType.Floor ? ECellType.Player : ECellType.PlayerInTarget);
		setPrefabID (playerPos, null);
		setPrefabType (playerPos, from);
		setPrefabID (nextSteps1, playerID);
		setPrefabType (nextSteps1, to);

		playerPos = nextSteps1;
	}

	public void undoMove(Move mov) {
		Vector2 nextSteps1 = getNextPositionBy (mov.Direction, 1);
		// A step of -1 gives the cell behind the player, which is where the undo moves it back to.
		Vector2 prevPos = getNextPositionBy (mov.Direction, -1);
		
		// The player is moved back first so that its old cell turns into Floor or Target, which
		// tells cell2 whether the returning box lands on a target.
		ECellType from = (getPrefabType (playerPos) == ECellType.Player ? ECellType.Floor : ECellType.Target);
		string playerID = getPrefabID (playerPos);
		ECellType to = (getPrefabType (prevPos) == ECellType.Floor ? ECellType.Player : ECellType.PlayerInTarget);
		setPrefabID (playerPos, null);
		setPrefabType (playerPos, from);
		setPrefabID (prevPos, playerID);
		setPrefabType (prevPos, to);

		Vector2 oldPos = playerPos;
		playerPos = prevPos;

		if (mov.Pushed) {
			// The box still sits one cell ahead of where the player stood, and it goes back to
			// that vacated cell.
			ECellType cell1 = (getPrefabType (nextSteps1) == ECellType.Box ? ECellType.Floor : ECellType.Target);
			if (cell1 == ECellType.Target) {
				config.Target++;
			}
			string objId = getPrefabID(nextSteps1);
			ECellType cell2 = (getPrefabType (oldPos) == ECellType.Floor ? ECellType.Box : ECellType.BoxInTarget);
			if (cell2 == ECellType.BoxInTarget) {
				config.Target--;
			}
			setPrefabID (nextSteps1, null);
			setPrefabType (nextSteps1, cell1);
			setPrefabID (oldPos, objId);
			setPrefabType (oldPos, cell2);
		}
	}
}
