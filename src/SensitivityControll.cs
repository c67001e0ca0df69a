/*
 * Copies the attached slider's current value into both the X and Y sensitivity of the TouchPad on
 * the same GameObject.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;



public class SensitivityControll : MonoBehaviour
{

	public UnityEngine.UI.Slider _slider;

	void Start ()
	{
		
	}
	
    public void changeSenstivity()
    {TouchPad touchPad=GetComponent<TouchPad>();

        touchPad.Xsensitivity= _slider.value;
        touchPad.Ysensitivity= _slider.value;}

}
