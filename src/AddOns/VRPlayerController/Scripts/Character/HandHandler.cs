namespace Opsive.UltimateCharacterController.AddOns.VR.Character
{
    using UnityEngine;

    /// <summary>Tracks the VR hands of a character that holds an item in each hand.</summary>
    public class HandHandler : MonoBehaviour
    {
    }
}
