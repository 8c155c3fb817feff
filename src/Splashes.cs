using UnityEngine;
using UnityEngine.SceneManagement;

public class Splashes : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		Invoke ("loadMainMenu", 2.0f);
  
	}
	
	// Update is called once per frame
	void Update () {

        
      
        
	}

    void loadMainMenu()
    {
        SceneManager.LoadScene("mainmenu");
    }
}
