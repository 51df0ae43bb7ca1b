/// <summary>
/// A driver's state, one of Neutral, Sleep or Sick.
/// </summary>
public enum driverStatus
{
    Neutral,
    Sleep,
    Sick
}
