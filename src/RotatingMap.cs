using UnityEngine;

public class RotatingMap : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins 60 degrees per second about local X on scaled time, so pausing stops it.
		transform.Rotate (Vector3.right * Time.deltaTime * 60);
	}
}
