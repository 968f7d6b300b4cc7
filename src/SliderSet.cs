/*
 * Holds a slider value and its event name; assigning the value moves the linked Slider's knob at
 * once.
 */
using UnityEngine;

public class SliderSet : MonoBehaviour 
{
	public Slider slider;
	public string sliderEvent;
	public float sliderValue
	{
		get
		{
			return _sliderValue;
		}
		set
		{
			_sliderValue=value;
			slider.SetValue(_sliderValue);
		}
	}
	public float _sliderValue;
	
}
