/*
 * Hides the assigned headShotText object two seconds after Start, repeating every two seconds.
 */
using UnityEngine;

public class hideMe : MonoBehaviour {
 public GameObject headShotText;


	// Use this for initialization
	void Start () {
			InvokeRepeating("HideMe", 2f, 2f);
	}

	void HideMe()
	{
	headShotText.SetActive(false);
	}
	void Update () {
	
	}
}
