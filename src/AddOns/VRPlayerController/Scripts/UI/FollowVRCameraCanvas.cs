namespace Opsive.UltimateCharacterController.AddOns.VR.UI
{
    using Opsive.Shared.Camera;
    using Opsive.Shared.Events;
    using UnityEngine;

    /// <summary>A canvas that follows the VR camera once the camera has a character.</summary>
    public class FollowVRCameraCanvas : MonoBehaviour
    {
        protected Transform m_VRCameraTransform;

        /// <summary>Finds the VR camera and waits for it to attach a character.</summary>
        protected virtual void Awake()
        {
            var camera = CameraUtility.FindCamera(null);
            if (camera != null) {
                m_VRCameraTransform = camera.transform;
                EventHandler.RegisterEvent<GameObject>(camera.gameObject, "OnCameraAttachCharacter", OnAttachCharacter);
            }
            enabled = false;
        }

        /// <summary>The canvas has been attached to a character.</summary>
        protected virtual void OnAttachCharacter(GameObject character)
        {
            enabled = character != null;
        }

        /// <summary>Follows the VR camera.</summary>
        private void Update()
        {
            transform.SetPositionAndRotation(m_VRCameraTransform.position, m_VRCameraTransform.rotation);
        }
    }
}
