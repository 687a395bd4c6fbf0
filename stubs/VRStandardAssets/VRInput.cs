// Small working replacement for VRStandardAssets.Utils.VRInput (Unity's VR Samples): raises OnClick when the
// Fire1 button (the headset's trigger, or the left mouse button) is released.
namespace VRStandardAssets.Utils
{
    using System;
    using UnityEngine;

public class VRInput : MonoBehaviour
{
    public event Action OnClick;

    void Update()
    {
        if (Input.GetButtonUp("Fire1") && OnClick != null)
            OnClick();
    }
}
}
