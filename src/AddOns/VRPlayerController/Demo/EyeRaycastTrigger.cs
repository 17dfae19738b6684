namespace Opsive.UltimateCharacterController.AddOns.VR.Demo
{
    using Opsive.UltimateCharacterController.Game;
    using Opsive.UltimateCharacterController.Utility;
    using UnityEngine;

    /// <summary>
    /// Enables/disables the EyeRaycast when a trigger is entered.
    /// </summary>
    public class EyeRaycastTrigger : MonoBehaviour
    {
        [Tooltip("A reference to the EyeRaycast component that should be enabled.")]
        [SerializeField] protected EyeRaycast m_EyeRaycast;
        [Tooltip("A reference to the crosshairs canvas GameObject.")]
        [SerializeField] protected GameObject m_Crosshairs;

        /// <summary>
        /// The player is in the theater.
        /// </summary>
        /// <param name="other">The object that entered the theater.</param>
        public void OnTriggerEnter(Collider other)
        {
            if (!MathUtility.InLayerMask(other.gameObject.layer, 1 << LayerManager.Character)) {
                return;
            }

            m_EyeRaycast.enabled = true;
            m_Crosshairs.SetActive(true);
        }

        /// <summary>
        /// The player has left the theater.
        /// </summary>
        /// <param name="other">The object that left the theater.</param>
        public void OnTriggerExit(Collider other)
        {
            if (!MathUtility.InLayerMask(other.gameObject.layer, 1 << LayerManager.Character)) {
                return;
            }

            m_EyeRaycast.enabled = false;
            m_Crosshairs.SetActive(false);
        }
    }
}
