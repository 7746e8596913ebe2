/*
 * Tracks the score and table state for a snooker game. Update runs every frame: it keeps a
 * repeating timer, reacts to RedCount and ColorCount, saves a new best score to PlayerPrefs for
 * the current mode, moves the block of reds, applies a cue-ball penalty, and shows or hides each
 * ball's LineRenderer based on the GameManager Timer. Counter is the shared score. The per-ball
 * methods raise or lower it, and TimerModeOn and ResetNormalMode reset it and respot the colours
 * through the pos methods.
 */
using UnityEngine;

public class  changedfps  : MonoBehaviour {
	
	public GameObject admob;
	public GameObject hiscore;
	public GameObject nmscore;
		
	
	public int normalscore;
	public int highscore;
	public int Counter;
	public float forcechange;
	public GameObject inGame;
	public GameObject timemode;
	public float adtimer;
	
	public Transform hideitof;
	
	public GameObject RBalls;
	public GameObject RBrepos;
	
	/// <summary>
	/// True in timed mode. Update then saves to the "High Score" key and parks the reds off the
	/// table; when false it saves to "Normal Score".
	/// </summary>
	public bool reverseScore;
	
	public GameObject cueBall;
	public Transform CueRepos;
	public GameObject BaulkD;
	public int updatetimer;
	public float guitimer;
	
		
	
	/// <summary>
	/// Set by WhiteBallOn and ResetNormalMode, and cleared by DragCueball. While it is true, Update
	/// leaves forcechange untouched.
	/// </summary>
	public bool BallInHand;
	public bool AnyColor;
	public bool OnFirstHit;
	public bool HaltScore;
	public bool OtherHit;
	
	
	public AudioClip MenuMusic;
	
	
	#region EventList
	/// <summary>
	/// LineRender reads BlackBall through GreenBall. ResetBooleans clears RedBall through PinkBall
	/// but leaves WhiteBall set.
	/// </summary>
	public bool RedBall;
	
	
	public bool BlackBall;
	public bool BlueBall;
	public bool BrownBall;
	public bool YellowBall;
	public bool GreenBall;
	public bool PinkBall;
	public bool WhiteBall;
	
	#endregion EventList
	
	
	#region renderLine
	/// <summary>
	/// Each RB flag switches the LineRenderer on the matching r transform in LineRender, so RB1
	/// controls r1.
	/// </summary>
	public bool RB1;
	public bool RB2;
	public bool RB3;
	public bool RB4;
	public bool RB5;
	public bool RB6;
	public bool RB7;
	public bool RB8;
	public bool RB9;
	public bool RB10;
	public bool RB11;
	public bool RB12;
	public bool RB13;
	public bool RB14;
	public bool RB15;
	
	#endregion renderLine
	
	#region Core
	public Transform BlackR;
	public Transform PinkR;
	public Transform BlueR;
	public Transform BrownR;
	public Transform GreenR;
	public Transform YellowR;

	public Transform black;
	public Transform pink;
	public Transform blue;
	public Transform brown;
	public Transform green;
	public Transform yellow;

	public Transform r1;
	public Transform r2;
	public Transform r3;
	public Transform r4;
	public Transform r5;
	public Transform r6;
	public Transform r7;
	public Transform r8;
	public Transform r9;
	public Transform r10;
	public Transform r11;
	public Transform r12;
	public Transform r13;
	public Transform r14;
	public Transform r15;
	#endregion

	#region Rules
	
	/// <summary>
	/// Starts at 7, the value Update treats as the end of a normal game, so the normal score panel
	/// shows until ResetNormalMode or TimerModeOn sets this to 1.
	/// </summary>
	public int ColorCount = 7;
	/// <summary>
	/// At zero or below, Update makes AnyColor true every frame. The pos methods push it to -1 once
	/// it reaches zero.
	/// </summary>
	public int RedCount = 15;
	
	#endregion Rules

	
	
	
	void Start()
	{
		// Menu music starts five seconds after Start. Saved scores read as 0 until their
		// PlayerPrefs keys exist.
		Invoke("MenuClip", 5f);
		
		highscore = PlayerPrefs.GetInt ("High Score");
		normalscore = PlayerPrefs.GetInt ("Normal Score");

		Resetime ();

	}

	void Resetime()
	{
		adtimer = Time.time;
	}
	
	void Update ()
	{
		// Seconds since the last Resetime, rounded up. For example, 80.2 s gives updatetimer 81,
		// which AddonTimer treats as over 80, so it restarts the count.
		guitimer = Time.time - adtimer;
		updatetimer = Mathf.CeilToInt(guitimer);
		float Timer = GameManager.instance.Timer;
		
		AddonTimer ();
		
		if (RedCount <= 0) 
		{
			AnyColor = true;
		}
		
		// Checked every frame, so the normal score panel keeps overriding the in-game panel for as
		// long as ColorCount stays at 7.
		if (ColorCount == 7) 
		{
			NGUITools.SetActive(nmscore, true);
			NGUITools.SetActive(inGame, false);
		}
		
		// While another hit is pending and the cue ball is not in hand, forcechange accumulates
		// frame time. Otherwise it drops back to 0.
		if (!BallInHand) 
		{
			if (OtherHit == true) 
			{
				forcechange += Time.deltaTime;
			}
		
			else
			{
				forcechange = 0f;
			}
		}
		
		// Counter can go negative through penalties. A stored best only rises, because it is
		// written only when Counter beats it.
		if (reverseScore == true) 
		{
			if (Counter > highscore) 
			{
				highscore = Counter;
				PlayerPrefs.SetInt ("High Score", highscore);
				Debug.Log("High Score is " + highscore);
			}
			
			// In timed mode the reds are moved to hideitof every frame and any colour may be
			// played. In normal mode they are held at RBrepos.
			RBalls.transform.position = hideitof.transform.position;
			AnyColor = true;
			
			// The high score panel replaces the in-game panel when the timer component reports one
			// second left.
			if (timemode.GetComponent<TimerMode>().roundedRestSeconds == 1)
			{
				NGUITools.SetActive(hiscore, true);
				NGUITools.SetActive(inGame, false);			
			}
		}
		
		else
		{
			if (Counter > normalscore) 
			{
				normalscore = Counter;
				PlayerPrefs.SetInt ("Normal Score", normalscore);
				Debug.Log("High Score is " + normalscore);
			}
			
			RBalls.transform.position = RBrepos.transform.position;
		}
		
		if (reverseScore == false) 
		{
			// The 4-point penalty applies once, when Timer equals 459 exactly and OnFirstHit is
			// set. Clearing OnFirstHit and OtherHit stops the next frame from charging it again.
			if (Timer == 459) 
			{
				if (OnFirstHit == true)
				{
					CueBall();
					OnFirstHit = false;
					OtherHit = false;
				}
			}
		}
		
		else
		{
			if (Timer == 459) 
			{
				if (OnFirstHit == true)
				{
					CueBall();
					NGUITools.SetActive(hiscore, true);
					NGUITools.SetActive(inGame, false);	
					OnFirstHit = false;
					OtherHit = false;				
				}
			}
		}
		
		// Aiming lines follow their flags only while Timer is 0. Any other value switches all 21
		// off.
		if (Timer == 0) 
		{
			LineRender ();
		}
		
		else
		{
			DisableLineRender();
		}
	
	}


	
	void MenuClip()

	{
		audio.clip = MenuMusic;
		audio.Play ();
	}
		
	/// <summary>
	/// Ends ball in hand by hiding BaulkD and disabling the DragCue script on the cue ball.
	/// </summary>
	void DragCueball()
	{
		BaulkD.gameObject.SetActive(false);
		cueBall.GetComponent<DragCue>().enabled = false;
		BallInHand = false;
	}


		
	/// <summary>
	/// Returns the cue ball to CueRepos, frozen and draggable, and gives ball in hand. It charges
	/// the CueBall penalty unless HaltScore is set. In timed mode it also ends play by showing the
	/// high score panel.
	/// </summary>
	void WhiteBallOn()
	{
		cueBall.transform.position = CueRepos.transform.position;
		cueBall.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		Camera.main.GetComponent<CameraScript>().donotfollow = false; 
		cueBall.rigidbody.isKinematic = false;
		cueBall.GetComponent<DragCue>().enabled = true;
		BallInHand = true;
		AnyColor = false;
		OtherHit = false;
		BaulkD.gameObject.SetActive(true);
		
		if (HaltScore == false) 
		{
			CueBall();
		}
		
		if (reverseScore == true)
		{
			NGUITools.SetActive(hiscore, true);
			NGUITools.SetActive(inGame, false);	
		}
	}


	
	void ResetBooleans()
	{
		RedBall = false;
		BlackBall = false;
		BlueBall = false;
		BrownBall = false;
		YellowBall = false;
		GreenBall = false;
		PinkBall = false;
	}

	
	/// <summary>
	/// Only the normal-mode branch acts. Once updatetimer passes 80, Resetime restarts the count,
	/// so updatetimer keeps cycling instead of growing.
	/// </summary>
	void AddonTimer()
	{
		if (reverseScore == true) 
		{
			if (timemode.GetComponent<TimerMode>().roundedRestSeconds == 2)
			{
			}	
		}
		
		if (reverseScore == false) 
		{
			if (updatetimer > 80) 
			{
				Debug.Log("addapreard");
				Resetime();
			}
		}
	}
	
	/// <summary>
	/// Starts timed mode with the score at 0. RedCount is set to 15 and ColorCount to 1, as in a new
	/// normal game, so all six colours return to their spots and the in-game panel stays shown
	/// in place of the normal score panel.
	/// </summary>
	void TimerModeOn()
	{
		GetComponent<AudioSource>().mute = true;
		Camera.main.GetComponent("CameraScript").SendMessage("FirstCam");
		Counter = 0;
		reverseScore = true;
		RedCount = 15;
		ColorCount = 1;
		NGUITools.SetActive(nmscore, false);
		NGUITools.SetActive(hiscore, false);
		NGUITools.SetActive(inGame, true);
		NGUITools.SetActive(timemode, true);
		timemode.GetComponent("TimerMode").SendMessage("Reset");	
		
		Yellowpos ();
		Brownpos ();
		Greenpos ();
		Bluepos ();
		Pinkpos ();
		Blackpos ();	
	}

	/// <summary>
	/// Starts a fresh normal game: cue ball in hand at CueRepos, all counts and the score reset,
	/// and colours respotted. Unlike TimerModeOn it does not change reverseScore.
	/// </summary>
	void ResetNormalMode()
	{
		cueBall.transform.position = CueRepos.transform.position;
		cueBall.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		cueBall.GetComponent<DragCue>().enabled = true;
		BallInHand = true;
		AnyColor = false;
		OtherHit = false;
		BaulkD.gameObject.SetActive(true);
		// RedCount must be set to 15 before the pos calls. Otherwise a zero count would keep some
		// colours off their spots and increase ColorCount.
		RedCount = 15;
		ColorCount = 1;
		GetComponent<AudioSource>().mute = true;
		Camera.main.GetComponent("CameraScript").SendMessage("FirstCam");
		Counter = 0;
		NGUITools.SetActive(nmscore, false);			
		NGUITools.SetActive(inGame, true);			
		Yellowpos ();
		Brownpos ();
		Greenpos ();
		Bluepos ();
		Pinkpos ();
		Blackpos ();	
	}

	/// <summary>
	/// Each pos method respots its colour while RedCount is 0 or more, then, if RedCount is 0 or
	/// below, sets it to -1 and increments ColorCount. Traced with RedCount 0 through Yellow,
	/// Brown, Green, Blue, Pink and Black: Yellow respots and makes it -1, Green sees -1 and does
	/// nothing, and the other five each add 1 to ColorCount.
	/// </summary>
	void Blackpos()
	{
		
		if (RedCount >= 0) 
		{
			black.transform.position = BlackR.transform.position;
			black.rigidbody.isKinematic = false;
		}
		
		if (RedCount <= 0) 
		{
			RedCount = -1;
			ColorCount ++;
		}
	}
	
	void Pinkpos()
	{
		
		if (RedCount >= 0) 
		{
			pink.transform.position = PinkR.transform.position;
			pink.rigidbody.isKinematic = false;
		}
		
		if (RedCount <= 0) 
		{
			RedCount = -1;
			ColorCount ++;
		}
	}
	
	void Bluepos()
	{
		
		if (RedCount >= 0) 
		{
			blue.transform.position = BlueR.transform.position;
			blue.rigidbody.isKinematic = false;
		}
		
		if (RedCount <= 0) 
		{
			RedCount = -1;
			ColorCount ++;
		}
	}
	
	void Brownpos()
	{
		
		if (RedCount >= 0) 
		{
			brown.transform.position = BrownR.transform.position;
			brown.rigidbody.isKinematic = false;
		}
		
		if (RedCount <= 0) 
		{
			RedCount = -1;
			ColorCount ++;
		}
	}
	
	void Yellowpos()
	{
		
		if (RedCount >= 0) 
		{
			yellow.transform.position = YellowR.transform.position;
			yellow.rigidbody.isKinematic = false;
		}
		
		if (RedCount <= 0) 
		{
			RedCount = -1;
			ColorCount ++;
		}
	}
	
	/// <summary>
	/// Unlike the other five, this uses an equality test, so a RedCount already at -1 does not
	/// change ColorCount here.
	/// </summary>
	void Greenpos()
	{
		
		if (RedCount >= 0) 
		{
			green.transform.position = GreenR.transform.position;
			green.rigidbody.isKinematic = false;
		}
		
		if (RedCount == 0)
		{
			RedCount = -1;
			ColorCount ++;
		}
	}
		
		
		
	
	
	/// <summary>
	/// Score changes per ball: red 1, yellow 2, green 3, brown 4, blue 5, pink 6, black 7. The Less
	/// methods subtract the same amounts for black, blue and pink.
	/// </summary>
	void Red()
	{
		Counter ++;
	}
	
	void Black()
	{
			Counter += 7;
	}
	
	void LessBlack()
	{
		Counter -= 7;
	}
	
	void Blue()
	{
	
		Counter += 5;
	}
	
	void LessBlue()
	{
		
		Counter -= 5;
	}
	
	void Brown()
	{
	
		Counter += 4;
	}
	
	void Green()
	{
		
		Counter += 3;
	}
	
	void Yellow()
	{
		
		Counter += 2;
	}
	
	void LessPink()
	{
	
		Counter -= 6;
	}
	
	void Pink()
	{
		
		Counter += 6;
	}
	
	/// <summary>
	/// A 4-point foul penalty, charged from Update on the 459 check and from WhiteBallOn.
	/// </summary>
	void CueBall()
	
	{
		Counter -= 4;
	}
	
	/// <summary>
	/// Every listed transform must carry a LineRenderer, because each GetComponent result is used
	/// without a check.
	/// </summary>
	void DisableLineRender()
	{
		black.GetComponent<LineRenderer>().enabled = false;

		blue.GetComponent<LineRenderer>().enabled = false;
		
		brown.GetComponent<LineRenderer>().enabled = false;
				
		pink.GetComponent<LineRenderer>().enabled = false;
				
		green.GetComponent<LineRenderer>().enabled = false;
		
		yellow.GetComponent<LineRenderer>().enabled = false;
		
		r1.GetComponent<LineRenderer>().enabled = false;
		r2.GetComponent<LineRenderer>().enabled = false;  
		r3.GetComponent<LineRenderer>().enabled = false; 
		r4.GetComponent<LineRenderer>().enabled = false; 
		r5.GetComponent<LineRenderer>().enabled = false; 
		r6.GetComponent<LineRenderer>().enabled = false; 
		r7.GetComponent<LineRenderer>().enabled = false; 
		r8.GetComponent<LineRenderer>().enabled = false; 
		r9.GetComponent<LineRenderer>().enabled = false; 
		r10.GetComponent<LineRenderer>().enabled = false; 
		r11.GetComponent<LineRenderer>().enabled = false; 
		r12.GetComponent<LineRenderer>().enabled = false; 
		r13.GetComponent<LineRenderer>().enabled = false; 
		r14.GetComponent<LineRenderer>().enabled = false; 
		r15.GetComponent<LineRenderer>().enabled = false; 
	}
	
	/// <summary>
	/// Sets each ball's LineRenderer to match its flag, rewriting all 21 every frame while Timer is
	/// 0.
	/// </summary>
	void LineRender()
	{
		if (BlackBall == true)
		{
			black.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			black.GetComponent<LineRenderer>().enabled = false;
		}

		if (BlueBall == true)
		{
			blue.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			blue.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (PinkBall == true)
		{
			pink.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			pink.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (BrownBall == true)
		{
			brown.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			brown.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (YellowBall == true)
		{
			yellow.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			yellow.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (GreenBall == true)
		{
			green.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			green.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB1 == true)
		{
			r1.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r1.GetComponent<LineRenderer>().enabled = false;
		}
		if (RB2 == true)
		{
			r2.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r2.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB3 == true)
		{
			r3.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r3.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB4 == true)
		{
			r4.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r4.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB5 == true)
		{
			r5.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r5.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB6 == true)
		{
			r6.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r6.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB7 == true)
		{
			r7.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r7.GetComponent<LineRenderer>().enabled = false;
		}
		if (RB8 == true)
		{
			r8.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r8.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB9 == true)
		{
			r9.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r9.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB10 == true)
		{
			r10.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r10.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB11 == true)
		{
			r11.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r11.GetComponent<LineRenderer>().enabled = false;
		}
		if (RB12 == true)
		{
			r12.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r12.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB13 == true)
		{
			r13.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r13.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB14 == true)
		{
			r14.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r14.GetComponent<LineRenderer>().enabled = false;
		}
		
		if (RB15 == true)
		{
			r15.GetComponent<LineRenderer>().enabled = true;
		}
		
		else
		{
			r15.GetComponent<LineRenderer>().enabled = false;
		}
	}
}
