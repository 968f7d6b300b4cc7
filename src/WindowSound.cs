/*
 * Holds references to sound and music labels and sliders, without behaviour.
 */
using UnityEngine;

public class WindowSound : MonoBehaviour 
{
	public LabelSet soundText;
	public LabelSet musicText;
	public SliderSet soundSlider;
	public SliderSet musicSlider;
}
