/// <summary>
/// None is the reset value; Block means not yet shown.
/// </summary>
public enum TutorialState
{
    None,
    Block,
    InProcess,
    Done
}
