/*
 * Deactivates its own game object after timeToHide seconds, scheduled once in Start.
 */
using UnityEngine;

public class HideMeText : MonoBehaviour {

	// Use this for initialization
	public float timeToHide;
	void Start () {
			InvokeRepeating ("HidetheText", timeToHide, timeToHide);
	}

	void HidetheText()
	{
		gameObject.SetActive (false);
	}
	void Update () {
	
	}
}
