// GameMain.GameState 的值：1游戏中；2死亡了
public static class GameState { public const int ING = 1; public const int FAIL = 2; }
