/*
 * When the configured key is pressed or the object is clicked, shows the game buttons and plays
 * this object's sound.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

    public KeyCode Key;
	Animation myAnim;
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(Key))
        {
            Click();
        }
	}

	void OnMouseDown(){
		Click ();

	}
	void Click(){
		ButtonManager.ShowGameButtons ();
		GetComponent<FMODUnity.StudioEventEmitter> ().Play();
	}
}
