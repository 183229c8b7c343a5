using UnityEngine;
using UnityEngine.UI;

public class IconAvatarFill : SpecialComponentBase {

	float iconFillValue;
    public float timeCooldown;
    public Image iconAvatar;
    protected override void OnInit()
    {
		iconFillValue = timeCooldown;
	}

    /// <summary>
    /// Reads the fill from iconFillValue, which only ResetFillValue changes, so after a reset it
    /// stays at 0.
    /// </summary>
    protected override void OnPlaying()
    {
        iconAvatar.fillAmount = iconFillValue / timeCooldown;
    }
    public void ResetFillValue(){
		iconFillValue = 0;
	}
    
}
