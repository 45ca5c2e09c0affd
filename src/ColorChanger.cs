using UnityEngine;
using UnityEngine.UI;

public class ColorChanger : MonoBehaviour {
	
	public Color changeColor; //Color that we want to change to
	public Color originalColor; //Color that we start with and change back to
	private Image icon;
	void Start () {
		// This needs a child named "IconImage" with an Image and an Image on this object. Both are
		// always tinted together.
		icon = transform.FindChild ("IconImage").GetComponent<Image>();
		icon.gameObject.GetComponent<Image>().color = originalColor;
		gameObject.GetComponent<Image>().color = originalColor;
	}

	/// <summary>
	/// true applies changeColor, and false restores originalColor.
	/// </summary>
	public void ChangeColor(bool temp){
		if (temp) {
			icon.gameObject.GetComponent<Image>().color = changeColor;
			gameObject.GetComponent<Image>().color = changeColor;
		} else {
			icon.gameObject.GetComponent<Image>().color = originalColor;
			gameObject.GetComponent<Image>().color = originalColor;
		}
	}
}
