/*
 * Moves its object vertically. It starts at StartY and creeps up each frame until it reaches EndY,
 * while Rise and Fall shift it by fixed amounts.
 */
using UnityEngine;

public class Linda : MonoBehaviour {
	public float StartY;
	public float EndY;
	public float RisingSpeed;

	public float RiseAmount;
	public float FallAmount;

	// Use this for initialization
	void Start () {
		Vector3 pos = gameObject.transform.position;
		pos.y = StartY;
		gameObject.transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.transform.position.y < EndY) {
			Vector3 pos = gameObject.transform.position;
			// The step is a fixed amount per frame and is not scaled by frame time.
			pos.y += RisingSpeed / 1000f;
			gameObject.transform.position = pos;
		}
	}

	/// <summary>
	/// Rise can push the object above EndY, which halts the creep, while Fall can drop it below
	/// EndY, after which the creep resumes.
	/// </summary>
	public void Rise() {
		Vector3 pos = gameObject.transform.position;
		pos.y += RiseAmount;
		gameObject.transform.position = pos;
	}

	public void Fall() {
		Vector3 pos = gameObject.transform.position;
		pos.y -= FallAmount;
		gameObject.transform.position = pos;
	}
}
