namespace Opsive.UltimateCharacterController.AddOns.VR.Camera.ViewTypes
{
    using Opsive.UltimateCharacterController.Camera.ViewTypes;

    /// <summary>The third person view of a VR headset.</summary>
    public class ThirdPersonVR : ViewType
    {
    }
}
