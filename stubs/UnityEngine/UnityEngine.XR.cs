// A plain stand-in for Unity's XR input subsystem, the tracking of the VR headset: not a copy of it.
namespace UnityEngine.XR
{
    using System;

    public class XRInputSubsystem
    {
        public event Action<XRInputSubsystem> trackingOriginUpdated;

        public bool TryRecenter()
        {
            trackingOriginUpdated?.Invoke(this);
            return true;
        }
    }
}
