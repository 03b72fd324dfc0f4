/// <summary>
/// Dashboard light mode; a level starts in LowBeam or None, set by OpenLight.
/// </summary>
public enum HeadlightState
{
    None,
    LowBeam,
    HighBeam
}
