/*
 * Runs xUnit facts against the one scene that Scene.Build makes. They send messages and step
 * frames as a player and the engine would, then check the table's score, flags and panels, the
 * saved bests, and where the balls, camera and stick are. Time, the scene and PlayerPrefs are
 * static, so state carries from one test to the next, and every test but the first opens with
 * NormalGame. Flag, Line and Field reach changedfps's fields by name through reflection.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One scene for all tests, as the engine's state is static; each test begins as a player would.
/// </summary>
public class TableTests
{
	/// <summary>
	/// Index order for Flag and Line: 0 to 5 are these colours, and 6 to 20 are reds 1 to 15.
	/// </summary>
	static readonly string[] Colours = { "Black", "Blue", "Pink", "Brown", "Yellow", "Green" };
	static changedfps table = Build();

	static changedfps Build ()
	{
		// Deletes saved bests so that a later first load finds no file and every best reads 0.
		File.Delete("PlayerPrefs.txt");
		return Scene.Build();
	}

	static void Send (params string[] messages)
	{
		foreach (string message in messages)
		{
			table.SendMessage(message);
			// A frame after each message lets Updates and due Invoke calls act before the next
			// message.
			MonoBehaviour.Frame(Scene.FrameTime);
		}
	}

	static void NormalGame ()
	{
		// Earlier tests can leave reverseScore and the shot Timer set, so both are cleared before
		// the new game. Timer 0 means aiming.
		table.reverseScore = false;
		GameManager.instance.Timer = 0;
		Send("ResetNormalMode");
	}

	[Fact]
	public void StartLoadsBothBestsAndPlaysMenuMusicAfterFiveSeconds ()
	{
		PlayerPrefs.SetInt("Normal Score", 40);
		PlayerPrefs.SetInt("High Score", 50);
		// Cleared so that the asserts below show the clip being set anew.
		table.audio.clip = null;
		// As a reload of the scene would, runs the table's Start again.
		table.SendMessage("Start");
		Assert.Equal(40, table.normalscore);
		Assert.Equal(50, table.highscore);
		// 245 frames, then 10 more: the test expects the menu clip to be set between 4.9 and 5.1
		// seconds after Start.
		Scene.Run(4.9f);
		Assert.Null(table.audio.clip);
		Scene.Run(0.2f);
		Assert.Same(table.MenuMusic, table.audio.clip);
	}

	[Fact]
	public void EachBallScoresItsValueAndFoulsTakeTheirsBack ()
	{
		NormalGame();
		// Red scores 1 and Black 7, giving 8.
		Send("Red", "Black");
		Assert.Equal(8, table.Counter);
		string[] messages = { "Yellow", "Green", "Brown", "Blue", "Pink", "LessBlue", "LessPink", "LessBlack", "CueBall", "CueBall", "CueBall" };
		// Traced: 8 plus Yellow 2, Green 3, Brown 4, Blue 5 and Pink 6 gives 28. The Less messages
		// take off 5, 6 and 7, reaching 10, and each CueBall takes 4, giving 6, 2 and -2, so the
		// score can go below zero.
		int[] scores = { 10, 13, 17, 22, 28, 23, 17, 10, 6, 2, -2 };
		for (int i = 0; i < messages.Length; i++)
		{
			Send(messages[i]);
			Assert.Equal(scores[i], table.Counter);
		}
	}

	[Fact]
	public void NewBestIsSavedUnderItsModeAndALowerScoreKeepsIt ()
	{
		NormalGame();
		// Rounds the saved best down to a multiple of 7 and adds 7, so enough blacks pass it: 40
		// gives 42, and 0 gives 7.
		int normalBest = PlayerPrefs.GetInt("Normal Score") / 7 * 7 + 7;
		int timedBest = PlayerPrefs.GetInt("High Score");
		for (int i = 0; i < normalBest; i += 7)
		{
			Send("Black");
		}
		Assert.Equal(normalBest, PlayerPrefs.GetInt("Normal Score"));
		Assert.Equal(timedBest, PlayerPrefs.GetInt("High Score"));
		// From here timed mode is on; its best is expected under High Score while Normal Score
		// stays.
		Send("TimerModeOn");
		timedBest = timedBest / 7 * 7 + 7;
		for (int i = 0; i < timedBest; i += 7)
		{
			Send("Black");
		}
		Assert.Equal(timedBest, PlayerPrefs.GetInt("High Score"));
		Assert.Equal(normalBest, PlayerPrefs.GetInt("Normal Score"));
		// A score of 1 in either mode is below both bests, so both are expected to be kept.
		Send("TimerModeOn", "Red");
		NormalGame();
		Send("Red");
		Assert.Equal(timedBest, PlayerPrefs.GetInt("High Score"));
		Assert.Equal(normalBest, PlayerPrefs.GetInt("Normal Score"));
	}

	[Fact]
	public void NewNormalGameResetsTheTable ()
	{
		NormalGame();
		Send("Red", "WhiteBallOn", "DragCueball");
		table.cueBall.transform.position = new Vector3(3, 0, 3);
		// Freeing the constraints and scattering the balls gives the reset something to undo.
		table.cueBall.rigidbody.constraints = 0;
		foreach (string colour in Colours)
		{
			Field(colour.ToLower()).position = new Vector3(1, 0, 1);
		}
		// ColorCount 7 is where the test expects a normal game to end, showing the normal score
		// panel after one frame.
		table.ColorCount = 7;
		Scene.Run(Scene.FrameTime);
		Assert.True(table.nmscore.activeSelf);

		Send("ResetNormalMode");
		Assert.Equal(0, table.Counter);
		Assert.Equal(table.CueRepos.position, table.cueBall.transform.position);
		Assert.Equal(RigidbodyConstraints.FreezeAll, table.cueBall.rigidbody.constraints);
		Assert.True(table.cueBall.GetComponent<DragCue>().enabled);
		Assert.True(table.BaulkD.activeSelf);
		foreach (string colour in Colours)
		{
			Assert.Equal(Field(colour + "R").position, Field(colour.ToLower()).position);
		}
		Assert.Equal(table.RBrepos.transform.position, table.RBalls.transform.position);
		Assert.True(table.inGame.activeSelf);
		Assert.False(table.nmscore.activeSelf);
		// The camera is expected back at its first view rather than following the cue ball.
		Assert.Equal(Scene.CameraView, Camera.main.transform.position);
	}

	[Fact]
	public void ColoursRespotWhileRedsRemainAndCountUpToTheEndWhenNoneDo ()
	{
		NormalGame();
		table.black.position = new Vector3(1, 0, 1);
		Send("Blackpos");
		Assert.Equal(table.BlackR.position, table.black.position);
		// While reds remain, a respot is expected to leave ColorCount at 1 and AnyColor false.
		Assert.Equal(1, table.ColorCount);
		Assert.False(table.AnyColor);

		table.RedCount = 0;
		Send("Pinkpos");
		// With no reds left, the next colour message is expected to take RedCount to -1 and turn
		// AnyColor on.
		Assert.Equal(-1, table.RedCount);
		Assert.True(table.AnyColor);
		Send("Yellowpos", "Greenpos", "Brownpos", "Bluepos", "Pinkpos");
		// Five more respots take ColorCount from 1 to 6, and the game is not over yet.
		Assert.Equal(6, table.ColorCount);
		Assert.False(table.nmscore.activeSelf);
		table.black.position = new Vector3(1, 0, 1);
		Send("Blackpos");
		// At 6 the black is not respotted and the normal score panel shows, so the game is over.
		Assert.NotEqual(table.BlackR.position, table.black.position);
		Assert.True(table.nmscore.activeSelf);
		Assert.False(table.inGame.activeSelf);
	}

	[Fact]
	public void TimedModeCountsDownAndEndsTheRoundAtOneSecond ()
	{
		NormalGame();
		Send("Red", "TimerModeOn");
		Scene.Run(10f);
		// As a finished normal game leaves them: no reds and ColorCount at 7.
		table.RedCount = -1;
		table.ColorCount = 7;
		table.black.position = new Vector3(1, 0, 1);
		Scene.Run(Scene.FrameTime);
		// A second TimerModeOn restarts the timed round from the finished-game state set above.
		// The test expects the black respotted, the score at 0, the countdown full and the reds
		// parked at hideitof.
		Send("TimerModeOn", "Blackpos");
		Assert.Equal(table.BlackR.position, table.black.position);
		Assert.False(table.nmscore.activeSelf);
		TimerMode timer = table.timemode.GetComponent<TimerMode>();
		Assert.Equal(0, table.Counter);
		// countDownSeconds of 120 gives 120 rest seconds.
		Assert.Equal((int)timer.countDownSeconds, timer.roundedRestSeconds);
		Assert.Equal(table.hideitof.position, table.RBalls.transform.position);
		Assert.True(table.AnyColor);
		// 118.5 seconds leave 1.5, which rounds up to 2. One more second leaves 0.5, which rounds
		// up to 1, where the round is expected to end.
		Scene.Run(timer.countDownSeconds - 1.5f);
		Assert.Equal(2, timer.roundedRestSeconds);
		Assert.True(table.inGame.activeSelf);
		Assert.False(table.hiscore.activeSelf);
		Scene.Run(1f);
		Assert.True(table.hiscore.activeSelf);
		Assert.False(table.inGame.activeSelf);
		// TimerModeOn starts a new round and is expected to hide the timed score panel.
		Send("TimerModeOn");
		Assert.False(table.hiscore.activeSelf);
	}

	[Fact]
	public void CueBallInHandFollowsTheMouseUntilPlaced ()
	{
		NormalGame();
		table.HaltScore = false;
		// Black scores 7; after WhiteBallOn the test expects 3, with the cue ball on its spot and
		// the camera following it.
		Send("Black", "DragCueball");
		table.cueBall.transform.position = new Vector3(3, 0, 3);
		Send("WhiteBallOn");
		Assert.Equal(3, table.Counter);
		Assert.Equal(table.CueRepos.position, table.cueBall.transform.position);
		Assert.Equal(table.CueRepos.position + Camera.main.GetComponent<CameraScript>().offset, Camera.main.transform.position);
		MoveMouse();
		Assert.Equal(table.CueRepos.position + new Vector3(1, 0, 0.5f), table.cueBall.transform.position);

		Send("DragCueball");
		MoveMouse();
		// After the second DragCueball the mouse no longer moves the ball, BaulkD is hidden and
		// BallInHand is off.
		Assert.Equal(table.CueRepos.position + new Vector3(1, 0, 0.5f), table.cueBall.transform.position);
		Assert.False(table.BaulkD.activeSelf);
		Assert.False(table.BallInHand);

		// With HaltScore set, WhiteBallOn is expected to leave the score at 3.
		table.HaltScore = true;
		Send("WhiteBallOn");
		table.HaltScore = false;
		Assert.Equal(3, table.Counter);
		// In timed mode, WhiteBallOn is expected to end the round.
		Send("TimerModeOn", "WhiteBallOn");
		Assert.True(table.hiscore.activeSelf);
		Assert.False(table.inGame.activeSelf);
	}

	static void MoveMouse ()
	{
		Input.mouseButton = true;
		Input.mouseX = 1;
		Input.mouseY = 0.5f;
		// One frame with the button held moves an enabled DragCue by (1, 0, 0.5), Mouse X going to
		// x and Mouse Y to z. The button is then released so that later frames leave the ball
		// still.
		MonoBehaviour.Frame(Scene.FrameTime);
		Input.mouseButton = false;
	}

	[Fact]
	public void MissAtAShotsEndTakesFourOnceAndEndsATimedRound ()
	{
		NormalGame();
		Send("Black");
		table.OnFirstHit = true;
		table.OtherHit = true;
		// 459 marks a shot's end. Five frames pass, yet the miss is expected to take 4 only once:
		// 7 to 3, not 7 to -13.
		GameManager.instance.Timer = 459;
		Scene.Run(0.1f);
		Assert.Equal(3, table.Counter);
		Assert.False(table.OtherHit);

		Send("TimerModeOn", "Black");
		table.OnFirstHit = true;
		Scene.Run(0.1f);
		// Timer goes back to 0 so that later tests start while aiming.
		GameManager.instance.Timer = 0;
		Assert.Equal(3, table.Counter);
		Assert.True(table.hiscore.activeSelf);
		Assert.False(table.inGame.activeSelf);
	}

	[Fact]
	public void AimingLinesFollowTheirFlagsOnlyWhileAiming ()
	{
		NormalGame();
		for (int pass = 0; pass < 2; pass++)
		{
			for (int i = 0; i < 21; i++)
			{
				// Flags alternate and swap on the second pass, so each line is seen both on and
				// off.
				Flag(i, (i + pass) % 2 == 0);
			}
			Scene.Run(Scene.FrameTime);
			for (int i = 0; i < 21; i++)
			{
				Assert.Equal((i + pass) % 2 == 0, Line(i).enabled);
			}
		}

		for (int i = 0; i < 21; i++)
		{
			Flag(i, true);
		}
		Scene.Run(Scene.FrameTime);
		// A nonzero Timer means a shot is running, and every line is expected off.
		GameManager.instance.Timer = 1;
		Scene.Run(Scene.FrameTime);
		GameManager.instance.Timer = 0;
		for (int i = 0; i < 21; i++)
		{
			Assert.False(Line(i).enabled);
		}
		Send("ResetBooleans");
		for (int i = 0; i < 21; i++)
		{
			// ResetBooleans is expected to leave the six colour lines off and the 15 red lines on.
			Assert.Equal(i >= 6, Line(i).enabled);
		}
	}

	static void Flag (int i, bool value)
	{
		// i 0 gives BlackBall, 6 gives RB1 and 20 gives RB15.
		typeof(changedfps).GetField(i < 6 ? Colours[i] + "Ball" : "RB" + (i - 5)).SetValue(table, value);
	}

	static LineRenderer Line (int i)
	{
		// i 2 gives pink, and 6 gives r1.
		return Field(i < 6 ? Colours[i].ToLower() : "r" + (i - 5)).GetComponent<LineRenderer>();
	}

	static Transform Field (string name)
	{
		return (Transform)typeof(changedfps).GetField(name).GetValue(table);
	}

	[Fact]
	public void ForceChangeCountsWhileOtherHitAndIsHeldWhileInHand ()
	{
		NormalGame();
		Send("DragCueball");
		table.OtherHit = true;
		Scene.Run(1f);
		float counted = table.forcechange;
		// 50 frames of 0.02 count about one second; the range allows for float rounding.
		Assert.InRange(counted, 0.99f, 1.01f);
		Send("WhiteBallOn");
		Scene.Run(1f);
		// With the ball placed, forcechange is expected to hold still, and a new DragCueball is
		// expected to zero it.
		Assert.Equal(counted, table.forcechange);
		Send("DragCueball");
		Assert.Equal(0f, table.forcechange);
	}

	[Fact]
	public void NormalClockRestartsPastEightySecondsAndTimedClockDoesNot ()
	{
		NormalGame();
		int most = 0;
		// 82 / 0.02 is 4100 frames. The most seen is 81, after which the normal clock starts
		// again.
		for (int i = 0; i < 82 / Scene.FrameTime; i++)
		{
			MonoBehaviour.Frame(Scene.FrameTime);
			most = Math.Max(most, table.updatetimer);
		}
		Assert.Equal(81, most);
		Send("TimerModeOn");
		Scene.Run(82f);
		// In timed mode the clock keeps counting past 81.
		Assert.True(table.updatetimer > 81);
	}

	[Fact]
	public void BallsTakeTheirBonesAndTheStickFollowsTheCueBall ()
	{
		NormalGame();
		Transform[] bones = GameObject.FindGameObjectWithTag("BoneManager").GetComponent<BoneManager>().bones;
		// After NormalGame each ball is expected to hold its bone, checked here for the cue ball
		// and r15.
		Assert.Same(table.cueBall.transform, bones[(int)Billiard.CUE].parent);
		Assert.Same(table.r15, bones[(int)Billiard.BALL15].parent);
		table.cueBall.transform.position = new Vector3(2, 0, 1);
		Scene.Run(Scene.FrameTime);
		// Bone 0 sits at the cue ball, since a child's position is its parent's plus a zero
		// localPosition. After one frame the stick is expected at the cue ball plus its offset.
		Assert.Equal(table.cueBall.transform.position, bones[0].position);
		Assert.Equal(table.cueBall.transform.position + Scene.cueStick.offset, Scene.cueStick.transform.position);
	}
}
