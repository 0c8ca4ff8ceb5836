/// <summary>
/// Lists four game states, Begin, Pause, Win and Lose, whose values are 0 to 3 in that order.
/// </summary>
public enum StateGame
{
    Begin,
    Pause,
    Win,
    Lose
}
