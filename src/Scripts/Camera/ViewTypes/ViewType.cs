namespace Opsive.UltimateCharacterController.Camera.ViewTypes
{
    /// <summary>The way that the camera looks at the character.</summary>
    public abstract class ViewType
    {
    }
}
