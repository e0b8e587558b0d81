using UnityEngine;

public class button : MonoBehaviour {
	public char Letter;
	public KeyCode Key;
	public Animation ThrowSacrifice;
	Animation myAnim;

	// Use this for initialization
	void Awake () {
		myAnim = GetComponent<Animation>();
		// Letter, Key, ThrowSacrifice and the Animation must all be set in the inspector, or
		// clicks cannot be checked.
		if (Letter == 0 || Key == KeyCode.None || ThrowSacrifice == null || myAnim == null)
			Debug.LogError("Button not initialized properly!");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(Key)) Click();
	}

	void OnMouseDown(){
		Click();
	}

	void Click(){
		if(!GameManager.IsGameplay()) return;

		PatternChecker.instance.AddLetter(Letter);
		
		// A press counts only while this button's "buttonPop" is playing; pressing an unlit button
		// ends the round.
		if(myAnim.IsPlaying("buttonPop")){
			ResetMyAnim();
			ThrowSacrifice.Play();
		}else{
			UIGameplay.ShowBad("Wrong One!");
		}
	}

	public void PlayThisButton(){
		// If "buttonPop" is still playing when the button lights again, the last pop was never
		// answered.
		if(myAnim.IsPlaying("buttonPop")){
			UIGameplay.ShowBad("Too Slow!");
		}else{
			ResetMyAnim();
			myAnim.Play("buttonPop");
		}
	}

	// stop the anim so it's really playable again
	public void ResetMyAnim(){
		// Rewinding both clips lets the same button be lit twice in a row.
		myAnim["buttonPop"].normalizedTime = 0;

		// We must sample the animation so that the change from time=1 to time=0 happens this frame.
		myAnim.Sample();
		
		// Now stop it so it won't do anything this frame, but play no matter what
		myAnim.Stop();

		ThrowSacrifice["throw"].normalizedTime = 0;
		// We must sample the animation so that the change from time=1 to time=0 happens this frame.
		ThrowSacrifice.Sample();
		// Now stop it so it won't do anything this frame, but play no matter what
		ThrowSacrifice.Stop();

		myAnim.Play("pulsing");
	}
}
