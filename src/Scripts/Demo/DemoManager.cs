namespace Opsive.UltimateCharacterController.Demo
{
    using Opsive.UltimateCharacterController.Camera;
    using UnityEngine;

    /// <summary>The base of the demo managers: spawns the character and selects the starting perspective.</summary>
    public abstract class DemoManager : MonoBehaviour
    {
        [Tooltip("Can the character roam the whole demo scene?")]
        [SerializeField] protected bool m_FreeRoam;

        /// <summary>
        /// Null until InitializeCharacter runs.
        /// </summary>
        protected GameObject m_Character;

        /// <summary>Initializes the demo.</summary>
        protected abstract void Start();

        /// <summary>Returns the namespace path of the specified view type.</summary>
        protected abstract string GetViewTypeFullName(bool firstPersonPerspective);

        /// <summary>Switches the character on and attaches it to the camera; the VR demo sets neither flag.</summary>
        protected void InitializeCharacter(GameObject character, bool selectStartingPerspective, bool teleport)
        {
            m_Character = character;
            m_Character.SetActive(true);
            // The character is activated before the camera takes it. The first active
            // CameraController is used; with none, FindObjectOfType gives null and this call
            // throws.
            FindObjectOfType<CameraController>().SetCharacter(m_Character);
        }

        /// <summary>Sets the camera's view type for the first or third person perspective.</summary>
        protected void SelectStartingPerspective(bool firstPersonPerspective, bool teleport)
        {
            // The camera is given a type's full name, so GetViewTypeFullName must return a name
            // that the camera can resolve.
            FindObjectOfType<CameraController>().SetViewType(GetViewTypeFullName(firstPersonPerspective));
        }
    }
}
