/*
 * Shows a smoothed frame rate by moving deltaTime 10% toward each new frame time and printing its
 * rounded-up reciprocal.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSRender : MonoBehaviour {

    public Text fpsText;
    public float deltaTime = 0.0f;

    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        fpsText.text = "FPS: " + Mathf.Ceil(fps).ToString();
    }
}
