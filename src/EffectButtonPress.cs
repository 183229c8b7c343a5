using UnityEngine;

public class EffectButtonPress : MonoBehaviour {

    Vector3 defaultSize;
    // Use this for initialization
    void Start()
    {
       
        // Stored once at Start, so PressUp always returns to the scale of the first frame.
        defaultSize = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void PressDown(float valueScale){
        // Subtracts the same amount on both axes and drops z to 0.
        transform.localScale = new Vector3(defaultSize.x - valueScale,defaultSize.y - valueScale);
    }
    public void PressUp(){
        transform.localScale = defaultSize;
    }
}
