/// <summary>
/// Turn-signal state; the dashboard buttons pass these values as ints.
/// </summary>
public enum WarningFlag
{
    None = 0,
    Left = 1,
    Right = 2,
    Both = 3
}
