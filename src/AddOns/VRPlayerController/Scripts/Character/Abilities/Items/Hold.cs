namespace Opsive.UltimateCharacterController.AddOns.VR.Character.Abilities.Items
{
    using Opsive.UltimateCharacterController.Character.Abilities;

    /// <summary>Holds an item in a VR hand.</summary>
    public class Hold : Ability
    {
    }
}
