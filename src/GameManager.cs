using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public static GameManager instance;
	
	/// <summary>
	/// The shot timer that changedfps reads: 0 while aiming, 459 at a shot's end. The shot code
	/// sets it.
	/// </summary>
	public float Timer;
	
	void Awake () 
	{
		instance = this;
	}
}
