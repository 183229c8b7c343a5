/*
 * Gives each match transition a named static method that raises the matching GAMEMATCH_STATE on
 * GenericDelegate, so every subscriber receives it within that call.
 */
using UnityEngine.Events;

public static class GameMatchStateControl
{
    public static void MakeGameOver()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.TriggerEvent(GameMatchEventState.GAMEMATCH_STATE.GAMEOVER);
    }

    public static void MakeGameWin()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.TriggerEvent(GameMatchEventState.GAMEMATCH_STATE.GAMEWIN);
    }

    public static void MakeNewLevel()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.TriggerEvent(GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL);
    }

    /// <summary>
    /// On SWAPCHARACTER, GameController clears pushing and clinging and refreshes which skill
    /// button is shown.
    /// </summary>
    public static void SwapMC()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.TriggerEvent(GameMatchEventState.GAMEMATCH_STATE.SWAPCHARACTER);
    }

    public static void RebornMC()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.TriggerEvent(GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER);
    }
}
