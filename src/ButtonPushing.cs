/*
 * Makes the attached Button non-interactable each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPushing : MonoBehaviour {
	

	void OnEnable () {
		gameObject.GetComponent<Button>().interactable = false;
	}
	
}
