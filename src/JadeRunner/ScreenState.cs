/// <summary>
/// Where a screen is in its life: coming on, up, going off, or covered and not drawn.
/// </summary>
public enum ScreenState
{
    TransitionOn,
    Active,
    TransitionOff,
    Hidden,
}
