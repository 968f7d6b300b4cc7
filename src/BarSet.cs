/*
 * Holds a bar value; assigning it passes the value straight to the linked Bar.
 */
using UnityEngine;

public class BarSet : MonoBehaviour 
{
	public Bar bar;
	public float barValue
	{
		get
		{
			return _barValue;
		}
		set
		{
			_barValue=value;
			bar.SetValue(_barValue);
		}
	}
	public float _barValue;
}
