/*
 * Holds one serialized setting of the VR headset's first-person view, which is read and written
 * through ParentItemsVRCamera.
 */
namespace Opsive.UltimateCharacterController.AddOns.VR.Camera.ViewTypes
{
    using Opsive.UltimateCharacterController.Camera.ViewTypes;
    using UnityEngine;

    /// <summary>The first person view of a VR headset.</summary>
    public class FirstPersonVR : ViewType
    {
        [Tooltip("Should the items be parented to the VR camera?")]
        [SerializeField] protected bool m_ParentItemsVRCamera;

        public bool ParentItemsVRCamera { get { return m_ParentItemsVRCamera; } set { m_ParentItemsVRCamera = value; } }
    }
}
