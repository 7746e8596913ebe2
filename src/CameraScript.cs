using UnityEngine;

/// <summary>
/// On the main camera: follows the cue ball at offset unless donotfollow.
/// </summary>
public class CameraScript : MonoBehaviour {
	
	public Transform cueBall;
	public Vector3 offset;
	public bool donotfollow;
	
	Vector3 firstView;
	
	// Use this for initialization
	void Start () 
	{
		firstView = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!donotfollow)
		{
			transform.position = cueBall.position + offset;
		}
	}
	
	/// <summary>
	/// Back at the first view, and stays there until WhiteBallOn sets donotfollow to false.
	/// </summary>
	void FirstCam ()
	{
		transform.position = firstView;
		donotfollow = true;
	}
}
