/*
 * Stores one serialized flag, read and written through PickupOnTriggerEnter, which marks whether
 * entering the trigger picks the item up.
 */
namespace Opsive.UltimateCharacterController.Objects.CharacterAssist
{
    using UnityEngine;

    /// <summary>An item that the character can pick up.</summary>
    public class ItemPickup : MonoBehaviour
    {
        [Tooltip("Should the item be picked up when the character enters the trigger?")]
        [SerializeField] protected bool m_PickupOnTriggerEnter;

        public bool PickupOnTriggerEnter { get { return m_PickupOnTriggerEnter; } set { m_PickupOnTriggerEnter = value; } }
    }
}
