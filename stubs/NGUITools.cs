// Stand-in for NGUI's NGUITools: only SetActive, with which the table shows and hides its panels.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
