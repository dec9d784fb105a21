/*
 * Colors the slider's "Fill" image by the slider value each frame: green fading to yellow over the
 * upper half, yellow to red below, and solid red at 0.2 or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodColor : MonoBehaviour
{
	private float deblood;

	private bool changeColor;

	private Image img;

	private Slider slider;

	private void Start()
	{
		img = transform.FindChild("Fill").GetComponent<Image>();
		slider = GetComponent<Slider>();
	}

	private void Update()
	{
		deblood = slider.value;
		if (deblood >= 0.5f)
		{
			// At a value of 0.75 the blend factor is 0.5, halfway between green and yellow.
			img.color = Color.Lerp(Color.green, Color.yellow, 2f - deblood * 2f);
		}
		else
		{
			img.color = Color.Lerp(Color.yellow, Color.red, 1f - deblood * 2f);
		}
		if (deblood <= 0.2f)
		{
			img.color = Color.red;
		}
	}
}
