using UnityEngine;

/// <summary>
/// On the cue ball, enabled only while the ball is in hand.
/// </summary>
public class DragCue : MonoBehaviour {
	
	// Update is called once per frame
	void Update () 
	{
		// While the mouse button is held, moves the cue ball across the table by the mouse's movement.
		if (Input.GetMouseButton(0))
		{
			transform.position += new Vector3(Input.GetAxis("Mouse X"), 0, Input.GetAxis("Mouse Y"));
		}
	}
}
