using UnityEngine;

public class BoneManager : MonoBehaviour {
	
	/// <summary>
	/// One bone a Billiard value, in its order.
	/// </summary>
	public Transform[] bones;
	
	/// <summary>
	/// Parents bone id to the ball, so that the ball's mesh moves with the ball.
	/// </summary>
	public void AttachBone (GameObject ball, int id)
	{
		bones[id].parent = ball.transform;
		bones[id].localPosition = Vector3.zero;
	}
}
