namespace Opsive.UltimateCharacterController.Camera
{
    using Opsive.Shared.Events;
    using Opsive.UltimateCharacterController.Camera.ViewTypes;
    using UnityEngine;

    /// <summary>Follows the character through the active view type.</summary>
    public class CameraController : MonoBehaviour
    {
        [Tooltip("The view types that the camera can switch between.")]
        [SerializeField] protected ViewType[] m_ViewTypes;

        private GameObject m_Character;
        private ViewType m_ActiveViewType;

        public GameObject Character { get { return m_Character; } }
        public ViewType ActiveViewType { get { return m_ActiveViewType; } }

        /// <summary>Attaches the character to the camera and sends "OnCameraAttachCharacter" to the camera's GameObject.</summary>
        public void SetCharacter(GameObject character)
        {
            m_Character = character;
            EventHandler.ExecuteEvent(gameObject, "OnCameraAttachCharacter", character);
        }

        /// <summary>Activates the view type.</summary>
        public void SetViewType(string fullName)
        {
            m_ActiveViewType = System.Array.Find(m_ViewTypes, viewType => viewType.GetType().FullName == fullName);
        }

        /// <summary>Returns the view type of the specified type.</summary>
        public T GetViewType<T>() where T : ViewType
        {
            return (T)System.Array.Find(m_ViewTypes, viewType => viewType is T);
        }
    }
}
