namespace Opsive.UltimateCharacterController.AddOns.VR.UI.Demo
{
    using Opsive.UltimateCharacterController.Camera;
    using UnityEngine;

    /// <summary>
    /// Follows the VR camera.
    /// </summary>
    public class DemoFollowVRCameraCanvas : FollowVRCameraCanvas
    {
        [Tooltip("A reference to the VR camera.")]
        [SerializeField] protected GameObject m_VRCamera;

        /// <summary>
        /// Initialize the default values.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            if (m_VRCameraTransform == null) {
                m_VRCameraTransform = m_VRCamera.transform;
            }

            // Unlike other Canvases which are based on the Camera and Character the DemoManager, usually before this Canvas is even active.
            enabled = true;
        }

        /// <summary>
        /// The canvas has been attached to a character.
        /// </summary>
        /// <param name="character">The character that the canvas is being attached to.</param>
        protected override void OnAttachCharacter(GameObject character)
        {
            base.OnAttachCharacter(character);

            enabled = true;
        }
    }
}
