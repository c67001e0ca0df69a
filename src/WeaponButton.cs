/*
 * Cycles a weapon selection through 1 to 3 on each changeWeapon call, writing the number to the
 * ButtonHandler name and swapping the button sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class WeaponButton : MonoBehaviour
{
    private ButtonHandler _btnHandler;
    public Sprite[] weaponImage;
    public int selectedWeaponIndx = 1;

    // Use this for initialization
    void Start()
    {
        _btnHandler = GetComponent<ButtonHandler>();
        
    }

    public void changeWeapon()
    {
        selectedWeaponIndx++;
        if (selectedWeaponIndx > 3)
        {
            selectedWeaponIndx = 1;
        }
        _btnHandler.Name = string.Empty + selectedWeaponIndx;
        Image im = GetComponent<Image>();
        // Selection is 1-based, so weapon 1 maps to weaponImage[0].
        im.sprite = weaponImage[(selectedWeaponIndx-1)];
    }
}
