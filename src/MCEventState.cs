/// <summary>
/// Names the hero's skill events; MCController handles TINY_SIZE and INVISIBLE.
/// </summary>
public class MCEventState
{
    public enum MC_STATE
    {
        TINY_SIZE,
        INVISIBLE,
        ENDPUSH_TUTORIAL
    }
}
