namespace Opsive.UltimateCharacterController.AddOns.VR.Demo
{
    using Opsive.Shared.StateSystem;
    using UnityEngine;

    /// <summary>
    /// Switches between set states.
    /// </summary>
    public class StateSwitcher : MonoBehaviour
    {
        [Tooltip("The character that is affected by the states.")]
        [SerializeField] protected GameObject m_Character;
        [Tooltip("The initial enabled state.")]
        [SerializeField] protected string m_StartStateName;

        private string m_LastState;

        /// <summary>
        /// Initialize the default values.
        /// </summary>
        public void Start()
        {
            if (!string.IsNullOrEmpty(m_StartStateName)) {
                StateManager.SetState(m_Character, m_StartStateName, true);
                m_LastState = m_StartStateName;
            }
        }

        /// <summary>
        /// Changes the state.
        /// </summary>
        /// <param name="state">The state that should be enabled.</param>
        public void EnableState(string state)
        {
            // Only one state can be enabled at once.
            if (!string.IsNullOrEmpty(m_LastState)) {
                StateManager.SetState(m_Character, m_LastState, false);
            }
            if (!string.IsNullOrEmpty(state)) {
                StateManager.SetState(m_Character, state, true);
            }
            m_LastState = state;
        }

        /// <summary>
        /// Activates or deactivates the last state.
        /// </summary>
        /// <param name="activate">Perform the activation or deactivation?</param>
        public void ToggleLastState(bool activate)
        {
            if (string.IsNullOrEmpty(m_LastState)) {
                return;
            }

            StateManager.SetState(m_Character, m_LastState, activate);
        }
    }
}
