/*
 * Gives each type argument its own static event, which TriggerEvent invokes with the given value.
 */
using UnityEngine;

public static class GenericDelegate<T>
{
    public delegate void IndefiniteDelegate(T eventParam);
    public static event IndefiniteDelegate EventDelegate;
    public static void TriggerEvent(T eventParam)
    {
        EventDelegate(eventParam);
    }
}
