using UnityEngine;

/// <summary>
/// Base of the scene components that set themselves up in OnInit and run OnPlaying every frame.
/// </summary>
public abstract class SpecialComponentBase : MonoBehaviour
{
    void Start()
    {
        OnInit();
    }

    void Update()
    {
        OnPlaying();
    }

    protected abstract void OnInit();
    protected abstract void OnPlaying();
}
