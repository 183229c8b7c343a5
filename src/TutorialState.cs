/// <summary>
/// None, the reset value, is the "not yet shown" state; Block is the same value.
/// </summary>
public enum TutorialState
{
    None,
    Block = None,
    InProcess,
    Done
}
