/*
 * Component that only stores a public integer depth; its Awake does nothing.
 */
using UnityEngine;

public class TextSortingLayer : MonoBehaviour {
	public int depth;

	void Awake () {
	}
}
