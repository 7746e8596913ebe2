using UnityEngine;

public class stick : MonoBehaviour {
	
	public GameObject cueball;
	public Vector3 offset;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Follows the cue ball's position plus offset every frame and leaves rotation untouched.
		transform.position = cueball.collider.transform.position + offset;
	}
}
