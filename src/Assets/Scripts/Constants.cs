/// <summary>
/// Shared parameterless delegate type, plus enums naming piece kinds, graph colors and game states.
/// </summary>
public delegate void ActionDelegate();
public enum PieceType {Egg, Goose, Gosling, BombGosling, Flower, Bomb, Snake}
public enum GraphColor {WHITE, GREY, BLACK}
public enum GameState { MENU, START, RUNNING, LOST, TIMEUP, NEW_HIGHSCORE}
