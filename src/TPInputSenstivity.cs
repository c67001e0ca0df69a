/*
 * Scales ThirdPersonInput rotation speeds by a slider value, first applied three seconds after
 * Start.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
public class TPInputSenstivity : MonoBehaviour
{
    public Slider _slider;

    void Start()
    {
        Invoke("onValueChanged", 3f);
    }

    public void onValueChanged()
    {
        ThirdPersonInput tpinput = GetComponent<ThirdPersonInput>();
        // Slider 0.5 gives horizontal 5, vertical 2.5.
        tpinput.HorizontalRotateSpeed = 10 * _slider.value;
        tpinput.VerticalRotateSpeed = 5 * _slider.value;
    }
}
