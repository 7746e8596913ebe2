// Does the engine's part: it builds in code the table scene that the editor would hold,
// then sends each command-line argument to the table as a message, followed by one frame; an
// argument that is a number runs that many seconds of frames. After each it prints one line.
using System;
using System.Globalization;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Seconds per frame. Each Frame call adds this to Time.time, so Run(1) steps 50 frames.
	/// </summary>
	public const float FrameTime = 0.02f;
	/// <summary>
	/// The camera's first position. CameraScript's Start stores it as firstView, and the tests
	/// expect the camera back here after a new game.
	/// </summary>
	public static readonly Vector3 CameraView = new Vector3(-20, 12, 0);
	/// <summary>
	/// Assigned in Build before any Set call, since Set writes its fields and Print reads them.
	/// </summary>
	public static changedfps table;
	public static stick cueStick;

	static void Main (string[] args)
	{
		Build();
		Print("start");
		foreach (string arg in args)
		{
			float seconds;
			// The invariant culture reads "0.5" as half a second under any locale. The number is
			// tried first, so a numeric argument is never sent as a message.
			if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Run(seconds);
			}
			else
			{
				table.SendMessage(arg);
				// One frame after the message lets Update and any Invoke that has come due run
				// before Print reads the table.
				MonoBehaviour.Frame(FrameTime);
			}
			Print(arg);
		}
	}

	/// <summary>
	/// Builds the scene and runs its first frame, in which every script starts.
	/// </summary>
	public static changedfps Build ()
	{
		// Sixteen bones, one per Billiard value 0 to 15, each named by that value and laid at x
		// -20, with z equal to its index. The tag is how FindGameObjectWithTag finds the manager.
		GameObject boneObject = new GameObject("BoneManager");
		boneObject.tag = "BoneManager";
		BoneManager boneManager = boneObject.AddComponent<BoneManager>();
		boneManager.bones = new Transform[16];
		for (int i = 0; i < 16; i++)
		{
			boneManager.bones[i] = Make(((Billiard)i).ToString(), -20, i, true).transform;
		}
		// AddComponent runs Awake at once, so GameManager.instance is set from here on.
		new GameObject("GameManager").AddComponent<GameManager>();

		GameObject tableObject = new GameObject("Table");
		// Added before changedfps, so the AudioSource already exists when the table's Awake runs
		// inside AddComponent.
		tableObject.AddComponent<AudioSource>();
		table = tableObject.AddComponent<changedfps>();
		table.MenuMusic = new AudioClip();
		table.hiscore = Make("Timed score panel", 0, 0, false);
		table.nmscore = Make("Normal score panel", 0, 0, false);
		table.inGame = Make("In-game panel", 0, 0, false);
		table.timemode = Make("Timer", 0, 0, false);
		// The Timer object is inactive, so Frame skips TimerMode's Start and Update, and Print
		// shows its rest seconds unchanged until the object is activated.
		table.timemode.AddComponent<TimerMode>();

		table.cueBall = Make("Cue ball", -12, 0, true);
		table.cueBall.AddComponent<Rigidbody>();
		table.cueBall.AddComponent<Collider>();
		// Frame skips disabled scripts, so the ball does not follow the mouse until something sets
		// enabled.
		table.cueBall.AddComponent<DragCue>().enabled = false;
		table.cueBall.AddComponent<Ball>().ballId = Billiard.CUE;
		table.CueRepos = Make("Cue spot", -12, 0, true).transform;
		table.BaulkD = Make("Baulk D", -11, 0, false);

		string[] colours = { "Yellow", "Green", "Brown", "Blue", "Pink", "Black" };
		// Entries pair by index with colours: Yellow spots at (-11, 0, -2), Blue at (0, 0, 0) and
		// Black at (16, 0, 0).
		float[] spotsX = { -11, -11, -11, 0, 8, 16 };
		float[] spotsZ = { -2, 2, 0, 0, 0, 0 };
		for (int i = 0; i < colours.Length; i++)
		{
			GameObject ball = Make(colours[i], spotsX[i], spotsZ[i], true);
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<LineRenderer>();
			// GetField finds public fields by exact name and returns null for a name that
			// changedfps lacks. So each lower-case colour, and each colour plus R, must be a field
			// of the table.
			Set(colours[i].ToLower(), ball.transform);
			Set(colours[i] + "R", Make(colours[i] + " spot", spotsX[i], spotsZ[i], true).transform);
		}

		table.RBrepos = Make("Rack", 9, 0, true);
		table.hideitof = Make("Reds parked", 0, -10, true).transform;
		table.RBalls = Make("Reds", 9, 0, true);
		// Rows 0 to 4 hold 1 to 5 reds, 15 in all. i runs from 1 and reaches 16 at the end of row
		// 4, which stops the outer loop.
		for (int i = 1, row = 0; i <= 15; row++)
		{
			for (int place = 0; place <= row; place++, i++)
			{
				GameObject red = new GameObject("Red " + i);
				red.transform.parent = table.RBalls.transform;
				// Positions are local to Reds at x 9. Row 2, for example, puts its three reds at x
				// 10.8 and z -1, 0 and 1.
				red.transform.localPosition = new Vector3(row * 0.9f, 0, place - row * 0.5f);
				red.AddComponent<LineRenderer>();
				red.AddComponent<Ball>().ballId = (Billiard)i;
				Set("r" + i, red.transform);
			}
		}

		GameObject cameraObject = new GameObject("Main Camera");
		// Camera.main finds the camera by this tag.
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = CameraView;
		cameraObject.AddComponent<Camera>();
		CameraScript follow = cameraObject.AddComponent<CameraScript>();
		follow.cueBall = table.cueBall.transform;
		follow.offset = new Vector3(-6, 4, 0);

		cueStick = new GameObject("Cue stick").AddComponent<stick>();
		cueStick.cueball = table.cueBall;
		cueStick.offset = new Vector3(-1, 0, 0);

		// The first frame starts and updates each enabled script on an active object. The timer is
		// inactive and does not start here.
		MonoBehaviour.Frame(FrameTime);
		return table;
	}

	public static void Run (float seconds)
	{
		// The frame count is seconds over FrameTime, rounded to nearest with ties to even. So 4.9
		// gives 245 frames, 0.01 gives 0.5 and so 0 frames, and zero or negative seconds run none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
		{
			MonoBehaviour.Frame(FrameTime);
		}
	}

	static GameObject Make (string name, float x, float z, bool active)
	{
		GameObject made = new GameObject(name);
		// Every made object sits at y 0. SetActive only sets the flag that Frame and Print read.
		made.transform.position = new Vector3(x, 0, z);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Sets the table's field by its name, as the editor fills a scene's fields.
	/// </summary>
	static void Set (string field, Transform value)
	{
		typeof(changedfps).GetField(field).SetValue(table, value);
	}

	static void Print (string step)
	{
		// Each active panel adds its name after a space, so a game in play prints "panels:
		// inGame".
		string panels = (table.hiscore.activeSelf ? " hiscore" : "") + (table.nmscore.activeSelf ? " nmscore" : "") + (table.inGame.activeSelf ? " inGame" : "");
		// The bests come from PlayerPrefs, so they show what has been saved rather than the
		// table's own fields.
		Console.WriteLine("{0}: score {1}, normal best {2}, timed best {3}, timed seconds left {4}, panels:{5}", step, table.Counter, PlayerPrefs.GetInt("Normal Score"), PlayerPrefs.GetInt("High Score"), table.timemode.GetComponent<TimerMode>().roundedRestSeconds, panels);
	}
}
