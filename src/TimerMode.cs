using UnityEngine;

public class TimerMode : MonoBehaviour {
	
	public float countDownSeconds = 120f;
	public int roundedRestSeconds;
	
	float startTime;
	
	/// <summary>
	/// Restarts the countdown; sent as a message when timed mode starts.
	/// </summary>
	void Reset ()
	{
		startTime = Time.time;
		roundedRestSeconds = Mathf.CeilToInt(countDownSeconds);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rounded up, as changedfps's own clock rounds.
		roundedRestSeconds = Mathf.CeilToInt(countDownSeconds - (Time.time - startTime));
	}
}
