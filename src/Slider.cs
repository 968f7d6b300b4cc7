/*
 * Horizontal slider whose knob sits at value times length along local x, starting from the parent
 * SliderSet's value. While the mouse is held on one of its children, the knob follows the hit
 * point's x and is clamped to 0..length. The resulting 0..1 value is stored in the set and
 * broadcast under the set's event name.
 */
using UnityEngine;

public class Slider : MonoBehaviour 
{
	public Transform sliderBG;
	public Transform sliderButton;
	public float length;
	
	SliderSet sliderSet;
	void Start () 
	{
		sliderSet=(SliderSet)transform.parent.GetComponent("SliderSet");
		SetValue(sliderSet.sliderValue);
		
		EventDispatcher.Mouse_AddEvent+=MouseEvent;
	}
	void Update () 
	{
	}
	public void SetValue(float v)
	{
		if (v<0) v=0;
		if (v>1) v=1;
		sliderButton.localPosition=new Vector3(v*length, sliderButton.localPosition.y, sliderButton.localPosition.z);
	}
	void MouseEvent(Transform hit, Vector3 point)
	{
		if (hit.parent.gameObject!=gameObject) return;
		sliderButton.position=new Vector3(point.x, sliderButton.position.y, sliderButton.position.z);
		if (sliderButton.localPosition.x<0) sliderButton.localPosition=new Vector3(0, sliderButton.localPosition.y, sliderButton.localPosition.z);
		if (sliderButton.localPosition.x>length) sliderButton.localPosition=new Vector3(length, sliderButton.localPosition.y, sliderButton.localPosition.z);
		// Setting sliderValue also calls SetValue, which places the knob at the same spot; e.g.
		// length 200 with knob x 50 gives 0.25.
		sliderSet.sliderValue=sliderButton.localPosition.x/length;
		EventDispatcher.Slider_Event(sliderSet.sliderEvent, sliderSet.sliderValue);
	}
}
