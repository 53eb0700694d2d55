// The in-game GUI started (warGUIcentre.GameStart); warModel names the game mode.
public delegate void gameStart(string warModel);
