/// <summary>
/// Game phases that the game manager's state holds.
/// </summary>
public enum States { Running, Died, Paused };
