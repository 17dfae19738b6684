namespace Opsive.UltimateCharacterController.AddOns.VR.Demo
{
    using Opsive.Shared.Game;
    using Opsive.UltimateCharacterController.AddOns.VR.Input;
    using Opsive.UltimateCharacterController.Camera;
    using UnityEngine;

    /// <summary>
    /// Shows and hides the in-game menu. Toggles the visibility of the menu options and sets the position and rotation of the menu
    /// so it is directly in fron of the camera.
    /// </summary>
    public class Menu : MonoBehaviour
    {
        [Tooltip("A reference to the EyeRaycast component that should be enabled.")]
        [SerializeField] protected EyeRaycast m_EyeRaycast;
        [Tooltip("A reference to the crosshairs canvas GameObject.")]
        [SerializeField] protected GameObject m_Crosshairs;

        private Transform m_Transform;

        private bool m_ToggleCrosshairs;

        /// <summary>
        /// Initialize the default values.
        /// </summary>
        private void Awake()
        {
            m_Transform = transform;
            // The buttons should be hidden at start.
            for (int i = 0; i < m_Transform.childCount; ++i) {
                m_Transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Update is called every frame.
        /// </summary>
        private void Update()
        {
            if (UnityEngine.Input.GetKeyDown(KeyCode.Escape) || UnityEngine.Input.GetButtonDown("Escape")) {
                ShowHideMenu(true);
            }
        }

        /// <summary>
        /// Shows or hides the menu.
        /// </summary>
        /// <param name="show">Should the menu be shown?</param>
        public void ShowHideMenu(bool show)
        {
            var camera = Shared.Camera.CameraUtility.FindCamera(null);
            if (camera == null) {
                return;
            }
            var cameraController = camera.gameObject.GetCachedComponent<CameraController>();
            var character = cameraController.Character;
            if (character != null) {
                character.SetActive(!show);
                Shared.Events.EventHandler.ExecuteEvent(character, "OnEnableGameplayInput", !show);
                Shared.Events.EventHandler.ExecuteEvent(character, "OnShowUI", !show);
            }

            // The menu should be positioned in front of the camera.
            var cameraTransform = camera.transform;
            m_Transform.SetPositionAndRotation(cameraTransform.position, cameraTransform.rotation);
            for (int i = 0; i < m_Transform.childCount; ++i) {
                m_Transform.GetChild(i).gameObject.SetActive(show);
            }

            if (show) {
                if (!m_Crosshairs.activeSelf) {
                    m_EyeRaycast.enabled = true;
                    m_Crosshairs.SetActive(true);
                    m_ToggleCrosshairs = true;
                } else {
                    m_ToggleCrosshairs = false;
                }
            } else if (m_ToggleCrosshairs) {
                m_EyeRaycast.enabled = false;
                m_Crosshairs.SetActive(false);
            }
        }

        /// <summary>
        /// Recenters the VR player.
        /// </summary>
        public void Recenter()
        {
            VRInputTracker.TryRecenter();

            // Close the menu after recentering.
            ShowHideMenu(false);
        }

        /// <summary>
        /// Quit the application.
        /// </summary>
        public void Quit()
        {
            Application.Quit();
        }
    }
}
