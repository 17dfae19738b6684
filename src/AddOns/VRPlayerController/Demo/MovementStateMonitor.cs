/*
 * Whenever the watched character changes state, recolors the button tied to that state and shows
 * the state's description. Awake maps each state name to its button's position, records a start
 * color and subscribes to the global state-change event, which OnDestroy unsubscribes from.
 * Buttons, state names and descriptions are matched by shared index.
 */
namespace Opsive.UltimateCharacterController.AddOns.VR.Demo
{
    using Opsive.Shared.Events;
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;

    /// <summary>
    /// Displays a description when the movement state changes.
    /// </summary>
    public class MovementStateMonitor : MonoBehaviour
    {
        [Tooltip("A reference to the character that should be monitored.")]
        [SerializeField] protected GameObject m_Character;
        [Tooltip("A list of buttons that can be changed.")]
        [SerializeField] protected Button[] m_Buttons;
        [Tooltip("The description of the ability.")]
        [SerializeField] protected Text m_Description;
        [Tooltip("The state name that maps to the images.")]
        [SerializeField] protected string[] m_StateNames;
        [Tooltip("The color of the image when the state is active.")]
        [SerializeField] protected Color m_ActiveColor;

        /// <summary>
        /// Maps a state name to the shared index into m_Buttons, m_StateNames and
        /// m_StateDescriptions.
        /// </summary>
        private Dictionary<string, int> m_StateNameIndexMap = new Dictionary<string, int>();

        /// <summary>
        /// Ordered by that same index, so the description at position i belongs to the button at
        /// position i.
        /// </summary>
        private string[] m_StateDescriptions = {
            "Instantly moves the character to the new location.\n\nUse either of the joysticks to specify the position.\nRotate the joystick to specify rotation.",
            "Moves the character to the new location at a specified speed.\n\nUse either of the joysticks to specify the position.\nRotate the joystick to specify rotation.",
            "Moves the character based on the tracked nodes.\n\nYour head is being tracked in the demo - walk in place to move the character.",
            "Moves the character based on the player's arm swing.\n\nSwing your arms in a running motion to move the character.",
            "Moves the character with the joystick.\n\nMove with left joystick and look with your head."
        };

        /// <summary>
        /// Normal color of the first button, restored on any button whose state turns off.
        /// </summary>
        private Color m_StartColor;

        /// <summary>
        /// Initialize the default values.
        /// </summary>
        private void Awake()
        {
            // The loop runs over the buttons, so m_StateNames needs at least as many entries, and
            // a repeated name makes Dictionary.Add throw.
            for (int i = 0; i < m_Buttons.Length; ++i) {
                m_StateNameIndexMap.Add(m_StateNames[i], i);
            }
            m_StartColor = m_Buttons[0].colors.normalColor;

            EventHandler.RegisterEvent<GameObject, string, bool>("OnStateChange", OnStateChange);
        }

        /// <summary>
        /// A state has changed on the character.
        /// </summary>
        /// <param name="stateGameObject">The GameObject that the state has changed on.</param>
        /// <param name="stateName">The name of the state.</param>
        /// <param name="active">Is the state active?</param>
        private void OnStateChange(GameObject stateGameObject, string stateName, bool active)
        {
            // The event is registered globally, so state changes on other objects arrive here and
            // are ignored.
            if (m_Character != stateGameObject) {
                return;
            }

            int index;
            // States with no mapped button leave the buttons and description unchanged.
            if (!m_StateNameIndexMap.TryGetValue(stateName, out index)) {
                return;
            }

            var color = active ? m_ActiveColor : m_StartColor;
            // ColorBlock is a struct, so the copy is edited and then assigned back; editing the
            // copy alone would leave the button's color unchanged.
            var buttonColorBlock = m_Buttons[index].colors;
            buttonColorBlock.normalColor = color;
            m_Buttons[index].colors = buttonColorBlock;

            // Only activation replaces the text; a state turning off restores its button color but
            // keeps the last description.
            if (active) {
                m_Description.text = m_StateDescriptions[index];
            }
        }

        /// <summary>
        /// Called when the GameObject is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            EventHandler.UnregisterEvent<GameObject, string, bool>("OnStateChange", OnStateChange);
        }
    }
}
