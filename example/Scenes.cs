// The host's part of the Unity player: engine scenes are not written, so this builds the Home and
// Game scenes' objects, names, prefabs and field values as the inspector would hold them.
// Materials are blank placeholders named by what the text screen paints for them.
using UnityEngine;
using DORDAVIO.Draw;
using DORDAVIO.Entity;
using Framework.Util;

public static class Scenes
{
	/// <summary>
	/// The layer of every tappable object; each TouchManager gets it as the mask 1 &lt;&lt; 8 =
	/// 256, and Physics.Raycast skips any object whose layer bit is not in that mask.
	/// </summary>
	public const int ACTION_LAYER = 8;
	const string FONT_CONFIG = "FontDigits";

	/// <summary>
	/// Host.LoadScene looks builders up by name, so this must run before any scene loads;
	/// Program.Generate's builder also calls BuildGame.
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Home", BuildHome);
		Host.AddScene("Game", BuildGame);
	}

	static void BuildHome()
	{
		MakeCamera("Main Camera");
		new GameObject("AudioManager").AddComponent<APP.AudioManager>();
		GameObject play = Make("PlayBtn", 0, -1, Constant.LAYER_CTRL_Z, 2, 1, ACTION_LAYER);
		Toggle<ToggleUV>(play, "Pp");
		play.AddComponent<PlayBtnCtrl>();
		GameObject touch = new GameObject("TouchManager");
		TouchManager tm = touch.AddComponent<TouchManager>();
		tm.mainCamera = Camera.main;
		tm.actionLayer = 1 << ACTION_LAYER;
		tm.inputProcess = touch;
	}

	public static void BuildGame()
	{
		// MakeCamera tags it MainCamera, which is how Camera.main finds it.
		Camera cam = MakeCamera(Constant.CAMERA_OBJECT_NAME);

		GameObject gmObject = new GameObject("GameManager");
		GameManager gm = gmObject.AddComponent<GameManager>();
		// Host.Prefab takes each prefab out of Host.scene, so it is neither drawn nor hit until
		// cloned; pFloor has no mesh or material, so the text screen paints nothing for it.
		gm.pWall = Host.Prefab(Sprite(Make("pWall", 0, 0, 0, 1, 1, 0), "#"));
		gm.pFloor = Host.Prefab(Make("pFloor", 0, 0, 0, 1, 1, 0));
		gm.pBox = Host.Prefab(Toggle<ToggleUV>(Make("pBox", 0, 0, 0, 1, 1, 0), "$*"));
		gm.pPlayer = Host.Prefab(Sprite(Make("pPlayer", 0, 0, 0, 1, 1, 0), "@"));
		gm.pTarget = Host.Prefab(Sprite(Make("pTarget", 0, 0, 0, 1, 1, 0), "."));

		new GameObject("AudioManager").AddComponent<APP.AudioManager>();
		new GameObject("AdsManager").AddComponent<AdsManager>();
		new GameObject("FacebookManager").AddComponent<FacebookManager>();

		TouchManager tm = new GameObject("TouchManager").AddComponent<TouchManager>();
		tm.mainCamera = cam;
		tm.actionLayer = 1 << ACTION_LAYER;
		tm.inputProcess = gmObject;

		float z = Constant.LAYER_CTRL_Z;
		Toggle<ButtonUV>(Make(Constant.PREV_OBJECT_NAME, -2.4f, 4.4f, z, 1, 1, ACTION_LAYER), "Pp").AddComponent<PrevBtnCtrl>();
		Toggle<ButtonUV>(Make(Constant.NEXT_OBJECT_NAME, 2.4f, 4.4f, z, 1, 1, ACTION_LAYER), "Nn").AddComponent<NextBtnCtrl>();
		Text(Make(Constant.LEVEL_OBJECT_NAME, 0, 4.4f, z, 1, 1, 0), 0.6f);
		Sprite(Make(Constant.SOLVE_OBJECT_NAME, 0, -3.2f, z, 1, 0.8f, ACTION_LAYER), "?").AddComponent<SolveBtnCtrl>();
		// Home, Share, Reset and Undo share one position, size and z; on an equal z,
		// Physics.Raycast and Host.Screen both keep the first object they meet in Host.scene.
		Sprite(Make(Constant.HOME_OBJECT_NAME, 0, -4.3f, z, 1, 1, ACTION_LAYER), "H").AddComponent<HomeBtnCtrl>();
		Sprite(Make("ShareBtn", 0, -4.3f, z, 1, 1, ACTION_LAYER), "S").AddComponent<ShareBtnCtrl>();
		Toggle<ButtonUV>(Make(Constant.RESET_OBJECT_NAME, 0, -4.3f, z, 1, 1, ACTION_LAYER), "Rr").AddComponent<ResetBtnCtrl>();
		Toggle<ButtonUV>(Make(Constant.UNDO_OBJECT_NAME, 0, -4.3f, z, 1, 1, ACTION_LAYER), "Uu").AddComponent<UndoBtnCtrl>();

		// The win dialog waits behind the far clip plane; DialogCtrl brings it 20 nearer.
		GameObject dlg = Make("WinDlg", 0, 0.5f, 18, 1, 1, ACTION_LAYER);
		// Traced: with the camera at z −10, depth 18 + 10 = 28 is past farClipPlane 20; 20 nearer,
		// z −2 gives depth 8, inside the 0.3 to 20 range.
		dlg.AddComponent<DialogCtrl>();
		Transform t = dlg.transform;
		// The children sit at local z −0.1, nearer the camera than bg, so ray casts and the text
		// screen take the buttons and title over the backdrop where they overlap.
		Sprite(Make("bg", 0, 0, 0, 5, 4.4f, ACTION_LAYER, t), "=");
		Toggle<ToggleUV>(Make("t_title", 0, 1.3f, -0.1f, 3, 0.6f, 0, t), "WN");
		Text(Make("t_level", 0, 0.4f, -0.1f, 1, 1, 0, t), 0.8f);
		Sprite(Make("b_play", -1.5f, -1.1f, -0.1f, 1, 1, ACTION_LAYER, t), ">").AddComponent<b_playCtrl>();
		Sprite(Make("b_share", 0, -1.1f, -0.1f, 1, 1, ACTION_LAYER, t), "S").AddComponent<b_shareCtrl>();
		Sprite(Make("b_vote", 1.5f, -1.1f, -0.1f, 1, 1, ACTION_LAYER, t), "V").AddComponent<b_voteCtrl>();

		new GameObject("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
	}

	/// <summary>
	/// At z −10 with nearClipPlane 0.3 and farClipPlane 20, only objects with world z from −9.7 to
	/// 10 are drawn.
	/// </summary>
	static Camera MakeCamera(string name)
	{
		GameObject go = Make(name, 0, 0, -10, 1, 1, 0);
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.farClipPlane = 20;
		return cam;
	}

	/// <summary>
	/// Every object gets a MeshFilter and MeshRenderer for Sprite and Toggle to fill; w and h set
	/// the scale, which is also Physics.Raycast's hit box, and SetParent with false keeps x, y, z
	/// local to the parent.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, float w, float h, int layer, Transform parent = null)
	{
		GameObject go = new GameObject(name) { layer = layer };
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(w, h, 1);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>A placeholder texture, 64 pixels a frame, one frame for each character of the name.</summary>
	static Material Look(string frames)
	{
		// For example, "Pp" gives a 128 by 64 texture, frame P at pixels 0 to 64 and frame p at 64
		// to 128.
		return new Material { name = frames, mainTexture = new Texture2D(64 * frames.Length, 64) };
	}

	static GameObject Sprite(GameObject go, string frames)
	{
		// The quad's first UV is (0, 0), so Host.Screen paints the first character of the name,
		// and its corners at ±0.5 make it fill the object's scale.
		go.GetComponent<MeshFilter>().sharedMesh = new Mesh {
			vertices = new[] { new Vector3(-.5f, -.5f), new Vector3(.5f, .5f), new Vector3(.5f, -.5f), new Vector3(-.5f, .5f) },
			uv = new[] { Vector2.zero, Vector2.one, new Vector2(1, 0), new Vector2(0, 1) } };
		go.GetComponent<Renderer>().material = Look(frames);
		return go;
	}

	/// <summary>A ToggleUV or ButtonUV with the first two frames of its material, not toggled.</summary>
	static GameObject Toggle<T>(GameObject go, string frames) where T : ToggleUV, new()
	{
		T toggle = go.AddComponent<T>();
		toggle.material = Look(frames);
		toggle.Toggle = false;
		// The normal frame is the first 64 pixels, the first character, and the toggled frame is
		// the next 64, the second.
		toggle.normalTexture = new ImageZone(0, 0, 64, 64);
		toggle.toggledTexture = new ImageZone(64, 0, 64, 64);
		return go;
	}

	static void Text(GameObject go, float height)
	{
		StringUV text = go.AddComponent<StringUV>();
		// StringUV keeps glyph proportions only on a square texture.
		text.TextureMaterial = new Material { name = "0123456789", mainTexture = new Texture2D(640, 640) };
		text.Height = height;
		text.FontDbConfig = FONT_CONFIG;
	}
}
