/*
 * Each ball caches its transform, finds the shared BoneManager from the object tagged
 * "BoneManager" on the first Awake, then registers itself with it in Start using ballId as an int.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	public Transform trans;
	public Billiard ballId;
	
	/// <summary>
	/// Static, so every Ball shares one manager and only the first Awake performs the tag lookup.
	/// </summary>
	static BoneManager boneManager;
	
	float radius = 0.45f;
	
	// Use this for initialization
	void Awake () 
	{
		trans = transform;
		
		if (boneManager == null)
		{
			GameObject bm = GameObject.FindGameObjectWithTag("BoneManager");
			boneManager = (BoneManager)bm.GetComponent(typeof(BoneManager));
		}
	}
	
	void Start()
	{
		boneManager.AttachBone(gameObject, (int)ballId);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(1, 1, 0, 0.5f);
		Gizmos.DrawSphere(transform.position, radius);
	}
}
