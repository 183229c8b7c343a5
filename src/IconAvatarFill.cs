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
    /// fillAmount goes from 0 to 1 as iconFillValue climbs back to timeCooldown after
    /// ResetFillValue.
    /// </summary>
    protected override void OnPlaying()
    {
        iconAvatar.fillAmount = iconFillValue / timeCooldown;
        if (iconFillValue < timeCooldown)
            iconFillValue += Time.deltaTime;
    }
    public void ResetFillValue(){
		iconFillValue = 0;
	}
    
}
