/*
 * Global tuning values and string keys shared across the game: board sizes and z layers for
 * BoardCtrl, message and object names, PlayerPrefs keys and ad thresholds. The fields are static
 * but neither const nor readonly, so any code can reassign them at runtime and every reader sees
 * the new value.
 */
using UnityEngine;

[System.Serializable]
public static class Constant {

	public static string MARKET_LINK_HTTP = "https://play.google.com/store/apps/details?id=com.zenmefen.pushbox";
	public static string MARKET_LINK_PLAY = "market://details?id=com.zenmefen.pushbox";
	
	public static float DEFAULT_SIZE_Z = 0.01f;
	/// <summary>
	/// These two values bound BoardCtrl.PrefabUnit: board height over rows, and an absolute cap on
	/// the cell size.
	/// </summary>
	public static float MAX_SCREEN_BOARD_HEIGHT = 11;
	public static float MAX_UNIT_SIZE = 1.5f;
	public static float SLIDE_SPEED = 6;
	public static float SHIFT_VECTOR_X = 0;
	/// <summary>
	/// Added to every cell position in getPrefabPosition, so a value of 0.75 lifts the whole board
	/// above the centre.
	/// </summary>
	public static float SHIFT_VECTOR_Y = 0.75f;
	
	public static float LAYER_CELL_FIX_Z = 0.5f;
	/// <summary>
	/// The z value getPrefabPosition uses when the caller gives none.
	/// </summary>
	public static float LAYER_CELL_MOVE_Z = -0.5f;
	public static float LAYER_CTRL_Z = -1.0f;
	
	public static string CELL_TAG = "CELL";
	public static string CTRL_TAG = "CTRL";
	
	public static float MIN_TOUCH_SPEED = 0;
	public static float MIN_TOUCH_DISTANCE = 0;

	/// <summary>
	/// These products work out to 18000 and 300.
	/// </summary>
	public static float MIN_TIME_PLAYED_ADS = 5 * 60 * 60;
	public static int MIN_SOLVE_LEVEL_ADS = 5;
	public static float MIN_TIME_RELOAD_ADS = 5 * 60;
	public static float DOUBLE_TOUCH_SPEED = 1.0f;
	
	public static string ADMOB_ID = string.Empty;
	public static string STARTAPP_ID = string.Empty;
	
	public static string MD5_SALT = "N/A";
	public static string MD5_BILL = "T/D";
	public static string DEVICE_HASH_ID = "YOUR_DEVICE_HASH_ID";
	
	public static string MOVE_ACTION_TRIGGER = "OnMoving";
	public static string TOUCH_DOWN_TRIGGER = "OnTouchDown";
	public static string TOUCH_UP_TRIGGER = "OnTouchUp";
	public static string TOUCH_STAY_TRIGGER = "OnTouchStay";
	public static string TOUCH_EXIT_TRIGGER = "OnTouchExit";

	public static string RESET_OBJECT_NAME = "ResetBtn";
	public static string SOLVE_OBJECT_NAME = "SolveBtn";
	public static string UNDO_OBJECT_NAME = "UndoBtn";
	public static string HOME_OBJECT_NAME = "HomeBtn";
	public static string PREV_OBJECT_NAME = "PrevBtn";
	public static string NEXT_OBJECT_NAME = "NextBtn";
	public static string LEVEL_OBJECT_NAME = "LevelTxt";
	public static string CAMERA_OBJECT_NAME = "Camera";
	
	/// <summary>
	/// PREFS_CONFIG_KEY holds the XML written by saveData; the Next and Prev buttons set it to null
	/// when they change level.
	/// </summary>
	public static string PREFS_SAVED_LEVEL = "SavedLevel";
	public static string PREFS_PURCHASE_LEVEL = "PurchaseLevel";
	public static string PREFS_SOLVE_LEVEL = "SolveLevel";
	public static string PREFS_CONFIG_KEY = "Config";
	public static string PREFS_HISTORY_KEY = "History";
	public static string PREFS_TIME_PLAYED = "TimePlayed";
}
