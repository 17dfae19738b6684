namespace Opsive.UltimateCharacterController.AddOns.VR.Demo
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// Performs a raycast from the eye to determine if a button is near. Simluates an eye gaze.
    /// </summary>
    public class EyeRaycast : MonoBehaviour
    {
        private Transform m_Transform;
        private int m_UILayer;
        private Button m_Button;
        private bool m_Pressed;

        /// <summary>
        /// Initialize the default values.
        /// </summary>
        private void Awake()
        {
            m_Transform = transform;
            m_UILayer = LayerMask.NameToLayer("UI");
        }

        /// <summary>
        /// Update is called every frame.
        /// </summary>
        private void Update()
        {
            var hit = new RaycastHit();
            // Only a fully pulled trigger (raw value exactly 1) counts as pressed.
            var pressed = Input.GetAxisRaw("Right Index Trigger") == 1 || Input.GetAxisRaw("Left Index Trigger") == 1;
            if (Physics.Raycast(m_Transform.position, m_Transform.forward, out hit, 10, 1 << m_UILayer, QueryTriggerInteraction.Ignore)) {
                if (m_Button == null || m_Button.transform != hit.transform) {
                    m_Button = hit.transform.GetComponent<Button>();
                    EventSystem.current.SetSelectedGameObject(m_Button != null ? m_Button.gameObject : null);
                }
                if (m_Button != null && pressed && !m_Pressed) {
                    // Simulate the press of the button.
                    m_Button.onClick.Invoke();
                    EventSystem.current.SetSelectedGameObject(null);
                    // Cleared so the next frame looks up the button again and reselects it if the
                    // gaze is still on it.
                    m_Button = null;
                }
            } else if (m_Button != null) {
                EventSystem.current.SetSelectedGameObject(null);
                m_Button = null;
            }
            // Kept as last frame's trigger state so a click fires only on the frame the trigger is
            // first pulled, not on every frame it is held.
            m_Pressed = pressed;
        }

        /// <summary>
        /// Cleanup any VR specific functionality.
        /// </summary>
        private void OnDisable()
        {
            // Guarded because EventSystem.current can be null when this runs.
            if (EventSystem.current != null) {
                EventSystem.current.SetSelectedGameObject(null);
            }
            m_Button = null;
        }
    }
}
