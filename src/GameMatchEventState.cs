/// <summary>
/// Names the match events that GenericDelegate broadcasts; MCController acts only on
/// REBORNCHARACTER.
/// </summary>
public class GameMatchEventState
{
    public enum GAMEMATCH_STATE
    {
        GAMEOVER,
        GAMEWIN,
        GAMEPAUSE,
        SWAPCHARACTER,
        REBORNCHARACTER,
        GAMENEWLEVEL
    }
}
