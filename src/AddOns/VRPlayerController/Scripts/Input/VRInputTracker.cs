namespace Opsive.UltimateCharacterController.AddOns.VR.Input
{
    using UnityEngine;
    using UnityEngine.XR;
    using System.Collections.Generic;

    /// <summary>Tracks the VR devices.</summary>
    public static class VRInputTracker
    {
        /// <summary>Recenters the tracking of every XR input subsystem.</summary>
        public static void TryRecenter()
        {
            var subsystems = new List<XRInputSubsystem>();
            // GetInstances fills the list with the XR input subsystems; when there are none,
            // nothing is recentered.
            SubsystemManager.GetInstances(subsystems);
            for (int i = 0; i < subsystems.Count; ++i) {
                subsystems[i].TryRecenter();
            }
        }
    }
}
