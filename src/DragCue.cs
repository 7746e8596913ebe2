using UnityEngine;

/// <summary>
/// On the cue ball, enabled only while the ball is in hand.
/// </summary>
public class DragCue : MonoBehaviour {
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButton(0))
		{
			transform.position += new Vector3(Input.GetAxis("Mouse X"), 0, Input.GetAxis("Mouse Y"));
		}
	}
}
