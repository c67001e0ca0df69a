// Stand-ins for the third-party assets the scripts use: the cover shooter kit, the minimap, the
// standard assets' cross-platform input, the ad SDK's version base and DOTween (imported only).
using UnityEngine;

namespace CoverShooter
{
    public class CharacterHealth : MonoBehaviour
    {
        /// <summary>0 or less is dead.</summary>
        public float Health = 100;
    }

    public class ThirdPersonInput : MonoBehaviour
    {
        public float HorizontalRotateSpeed;
        public float VerticalRotateSpeed;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public class ButtonHandler : MonoBehaviour
    {
        /// <summary>The input name the button reports.</summary>
        public string Name;
    }

    public class TouchPad : MonoBehaviour
    {
        public float Xsensitivity = 1;
        public float Ysensitivity = 1;
    }
}

namespace DG.Tweening { }

public class bl_MiniMapItem : MonoBehaviour
{
    public bool iconHidden;
    /// <summary>Hides the item's icon on the minimap.</summary>
    public void HideItem() { iconHidden = true; }
}

public abstract class Version
{
    public abstract string Number { get; }
}
