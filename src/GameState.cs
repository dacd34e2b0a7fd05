/// <summary>
/// The screen the game is on; the back key and the buttons route by it.
/// </summary>
public enum GameState {
	GAMEMENU,
	GAMEPLAY,
	GAMESWITCHWEAPONS,
	GAMESETTING,
	GAMESHOP,
	GAMESTORE,
	GAMEMAP,
	GAMEOVER
}
