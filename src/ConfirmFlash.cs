/*
 * Fades a tinted flash on the attached sprite: Flash sets the colour to rightColor or wrongColor
 * and the alpha to 1, then each Update draws it and lowers alpha by increment per frame, stopping
 * at 0.
 */
using UnityEngine;

public class ConfirmFlash : MonoBehaviour {

	public float increment = 0.005f;

	private float alphaDecay;
	public Color wrongColor;
	public Color rightColor;
	private Color currentColor;
	private SpriteRenderer spriteRenderer;

	void Awake() {
		spriteRenderer = this.GetComponent<SpriteRenderer>();
		currentColor = Color.white;
	}

	public void Flash(bool correct) {
		if (correct) {
			currentColor = rightColor;
		} else {
			currentColor = wrongColor;
		}
		alphaDecay = 1;
	}

	void Update() {
		spriteRenderer.color = new Color(currentColor.r, currentColor.g, currentColor.b, alphaDecay);
		if (alphaDecay != 0) {
			if (alphaDecay <= increment) {
				alphaDecay = 0;
			} else {
				alphaDecay -= increment;
			}
		}
	}
}
