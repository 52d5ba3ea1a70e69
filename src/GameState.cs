/// <summary>
/// GameMain.GameState 的值.
/// </summary>
public static class GameState {

	public const int ING = 1;//游戏中

	public const int FAIL = 2;//死亡了

}
