/*
 * Enumerates interface screens; GUIItems draws only in Game mode.
 */
using UnityEngine;

public enum InterfaceMode
{
	None,
	MainMenu,
	Settings,
	LevelSelect,
	MultiplayerSelect,
	Lobby,
	Game,
	GameMenu,
	Win,
	Loose
}
