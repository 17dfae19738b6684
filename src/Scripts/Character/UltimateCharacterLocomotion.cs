namespace Opsive.UltimateCharacterController.Character
{
    using Opsive.UltimateCharacterController.Character.Abilities;
    using UnityEngine;
    using System.Linq;

    /// <summary>Moves the character and runs its abilities.</summary>
    public class UltimateCharacterLocomotion : MonoBehaviour
    {
        [Tooltip("The abilities that the character can perform.")]
        [SerializeField] protected Ability[] m_Abilities;

        /// <summary>Returns the abilities of the specified type.</summary>
        public T[] GetAbilities<T>() where T : Ability
        {
            // Keeps the serialized order and gives an empty array when nothing matches; throws if
            // m_Abilities is null.
            return m_Abilities.OfType<T>().ToArray();
        }

        /// <summary>Starts the ability.</summary>
        public void TryStartAbility(Ability ability)
        {
            // Starting only sets the flag, so starting an ability that is already active leaves it
            // active.
            ability.IsActive = true;
        }

        /// <summary>Stops the ability.</summary>
        public void TryStopAbility(Ability ability, bool force)
        {
            // The ability always stops, whatever force is.
            ability.IsActive = false;
        }

        /// <summary>Moves and turns the character.</summary>
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation, bool snapAnimator)
        {
            transform.SetPositionAndRotation(position, rotation);
        }
    }
}
