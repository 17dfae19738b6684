namespace Opsive.UltimateCharacterController.AddOns.VR.Demo
{
    using Opsive.UltimateCharacterController.AddOns.VR.Character.Abilities.Items;
    using Opsive.UltimateCharacterController.Character;
    using Opsive.Shared.StateSystem;
    using UnityEngine;

    /// <summary>
    /// Teleports the character into and out of the free movement area.
    /// </summary>
    public class FreeMovementSwitcher : MonoBehaviour
    {
        [Tooltip("The character that should teleport.")]
        [SerializeField] protected GameObject m_Character;
        [Tooltip("The location that the character should start the free movement.")]
        [SerializeField] protected Transform m_FreeMovementTeleportLocation;
        [Tooltip("The location that the character should exit the free movement.")]
        [SerializeField] protected Transform m_FreeMovementExitTeleportLocation;
        [Tooltip("The name of the free movement state name.")]
        [SerializeField] protected string m_FreeMovementStateName = "FreeMovement";

        private StateSwitcher m_StateSwitcher;
        private UltimateCharacterLocomotion m_CharacterLocomotion;
        private CapsuleColliderPositioner m_CapsuleColliderPositioner;
        private CapsuleCollider m_CapsuleCollider;
        private float m_CapsuleColliderHeight;

        /// <summary>
        /// Initialize the default values.
        /// </summary>
        private void Awake()
        {
            m_StateSwitcher = FindObjectOfType<StateSwitcher>();
            
            m_CharacterLocomotion = m_Character.GetComponent<UltimateCharacterLocomotion>();
            m_CapsuleColliderPositioner = m_Character.GetComponentInChildren<CapsuleColliderPositioner>();
            m_CapsuleCollider = m_CapsuleColliderPositioner.GetComponent<CapsuleCollider>();
            m_CapsuleColliderHeight = m_CapsuleCollider.height;
        }

        /// <summary>
        /// Teleports the character.
        /// </summary>
        /// <param name="toFreeMovement">Should the character teleport into free movement?</param>
        public void Teleport(bool toFreeMovement)
        {
            var teleportTransform = toFreeMovement ? m_FreeMovementTeleportLocation : m_FreeMovementExitTeleportLocation;

            // FreeMovement is always the primary state. Set the state based on the mechanic. Don't rely on other abilities to stop.
            if (!string.IsNullOrEmpty(m_FreeMovementStateName)) {
                StateManager.SetState(m_Character, m_FreeMovementStateName, toFreeMovement);
            }

            // Some of the example states will enable/disable mechanics themselves. Turn off the state enabled by the last mechanic.
            m_StateSwitcher.ToggleLastState(!toFreeMovement);

            // Stop any item abilities. The item needs to be re-positioned to the hand.
            if (toFreeMovement) {
                var holdAbilities = m_CharacterLocomotion.GetAbilities<Hold>();
                for (int i = 0; i < holdAbilities.Length; ++i) {
                    if (holdAbilities[i].IsActive) {
                        m_CharacterLocomotion.TryStopAbility(holdAbilities[i], true);
                    }
                }
            }

            // The character should teleport to the new location.
            m_CharacterLocomotion.SetPositionAndRotation(teleportTransform.position, teleportTransform.rotation, false);

            // The collider is handled different when the character is swimming/flying. In that case the focus is the capsule collider
            // instead of the smaller positionable collider.
            m_CapsuleCollider.height = toFreeMovement ? m_CapsuleCollider.radius * 2 : m_CapsuleColliderHeight;
            m_CapsuleCollider.center = toFreeMovement ? Vector3.zero : Vector3.up * m_CapsuleColliderHeight / 2;
            m_CapsuleColliderPositioner.enabled = !toFreeMovement;
        }
    }
}
