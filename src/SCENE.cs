/// <summary>
/// Scene names in build order.
/// </summary>
public enum SCENE
{
    INTRO,
    SELECTSTAGE,
    GAME
}
