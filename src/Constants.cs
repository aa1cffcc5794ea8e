/// <summary>
/// String keys shared by all scripts for tags, object names, the saved high score key and ad setup.
/// </summary>
public class Constants {
    public const string gameID = "YOUR_GAME_ID";
    public const string EnemyTag = "Enemy";
    public const string BonusTag = "Bonus";
    public const string PlayerTag = "Player";
    public const string SpawnName = "Spawn";
    public const string highScorePrefs = "highScore";
}
