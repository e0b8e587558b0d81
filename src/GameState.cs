/*
 * Lists the game phases; values count from zero, so Gameplay is the default.
 */
using UnityEngine;

public enum GameState {
	Gameplay,
	EndGame,
	Intro,
	Menu,
	Dying
}
