/// <summary>
/// A match's phase, one of Ready, Started, Win or Lose.
/// </summary>
public enum matchMoment
{
    Ready,
    Started,
    Win,
    Lose
}
