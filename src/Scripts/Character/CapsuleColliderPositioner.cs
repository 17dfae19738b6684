namespace Opsive.UltimateCharacterController.Character
{
    using UnityEngine;

    /// <summary>Positions the character's capsule collider while it is enabled.</summary>
    public class CapsuleColliderPositioner : MonoBehaviour
    {
    }
}
