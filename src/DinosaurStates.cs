/// <summary>
/// Four named states with values 0 to 3, from walk to escape.
/// </summary>
public enum DinosaurStates
{
    walk,
    run,
    idle,
    escape
}
