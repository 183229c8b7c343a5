/// <summary>
/// UI = 4 and BTN_CLICK = 0 match the fifth sound group, ui, and its first clip, click, as Scenes
/// builds them.
/// </summary>
public class SoundEffectEnums
{
    public enum SOUND
    {
        UI = 4
    }

    public enum EFFECT_UI
    {
        BTN_CLICK = 0
    }
}
