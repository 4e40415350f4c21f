/// <summary>
/// Which of the loadout panel's two visible slots an entry fills; None for the entries scrolled out.
/// </summary>
public enum Position
{
    None,
    First,
    Second
}
