namespace Opsive.UltimateCharacterController.AddOns.VR.Demo
{
    using Opsive.UltimateCharacterController.AddOns.VR.Character;
    using Opsive.UltimateCharacterController.AddOns.VR.Input;
    using Opsive.UltimateCharacterController.Camera;
    using Opsive.UltimateCharacterController.Demo;
    using Opsive.UltimateCharacterController.Inventory;
    using Opsive.UltimateCharacterController.Items;
    using Opsive.UltimateCharacterController.Objects.CharacterAssist;
    using UnityEngine;
    using System.Collections.Generic;

    /// <summary>
    /// Initializes the VR demo.
    /// </summary>
    public class VRDemoManager : DemoManager
    {
        [Tooltip("A reference to the first person perspective character.")]
        [SerializeField] protected GameObject m_FirstPersonCharacter;
        [Tooltip("A reference to the third person perspective character.")]
        [SerializeField] protected GameObject m_ThirdPersonCharacter;
        [Tooltip("A reference to the first person perspective character that uses a one handed setup.")]
        [SerializeField] protected GameObject m_OneHandFirstPersonCharacter;
        [Tooltip("Specifies the type of character that should spawn when free roam is enabled.")]
        [SerializeField] protected SpawnCharacter m_FreeRoamCharacter;
        [Tooltip("A reference to the crosshairs when selecting the perspective.")]
        [SerializeField] protected GameObject m_PerspectiveCrosshairsCanvas;

        // Changing the item type capacity affects the objects. Restore the capacity when the object is destroyed.
        private List<ItemType> m_ChangedItemTypes;

        protected enum SpawnCharacter
        {
            TwoHandFirstPerson, // Two handed first person.
            OneHandFirstPerson, // One handed first person.
            ThirdPerson         // Third person.
        }

        public GameObject FirstPersonCharacter { get { return m_FirstPersonCharacter; } }

        /// <summary>
        /// Caches the component references and initializes the default values.
        /// </summary>
        protected override void Start()
        {
            if (m_FirstPersonCharacter != null) {
                m_FirstPersonCharacter.SetActive(false);
            }
            if (m_ThirdPersonCharacter != null) {
                m_ThirdPersonCharacter.SetActive(false);
            }
            if (m_OneHandFirstPersonCharacter != null) {
                m_OneHandFirstPersonCharacter.SetActive(false);
            }

            var spawnCharacter = m_FreeRoamCharacter;
            if (m_FreeRoam) {
                GameObject freeRoamCharacterObject = null;
                switch (spawnCharacter) {
                    case SpawnCharacter.TwoHandFirstPerson:
                        freeRoamCharacterObject = m_FirstPersonCharacter;
                        break;
                    case SpawnCharacter.OneHandFirstPerson:
                        freeRoamCharacterObject = m_OneHandFirstPersonCharacter;
                        break;
                    case SpawnCharacter.ThirdPerson:
                        freeRoamCharacterObject = m_ThirdPersonCharacter;
                        break;
                }

                // The one hand first person X prefab doesn't contain the katana pickup due to the fact that the character only holds a pistol.
                if (spawnCharacter == SpawnCharacter.OneHandFirstPerson) {
                    var itemPickups = FindObjectsOfType<ItemPickup>();
                    for (int i = 0; i < itemPickups.Length; ++i) {
                        itemPickups[i].PickupOnTriggerEnter = true;
                    }
                    FindObjectOfType<CameraController>().GetViewType<VR.Camera.ViewTypes.FirstPersonVR>().ParentItemsVRCamera = true;
                }

                var katanaPickup = GameObject.Find(spawnCharacter == SpawnCharacter.ThirdPerson ? "FirstPersonKatanaPickup" : "ThirdPersonKatanaPickup");
                if (katanaPickup != null) {
                    Destroy(katanaPickup);
                }

                InitializeCharacter(freeRoamCharacterObject, false, false);
                SelectStartingPerspective(spawnCharacter != SpawnCharacter.ThirdPerson, false);

                UpdateTwoHandedItemTypeCapcity();
            } else {
                VRInputTracker.TryRecenter();
            }
        }

        /// <summary>
        /// Two handed items require dual wielding enabled to track the items in each hand at a set.
        /// </summary>
        private void UpdateTwoHandedItemTypeCapcity()
        {
            if (m_Character.GetComponent<HandHandler>() == null) {
                return;
            }

            m_ChangedItemTypes = new List<ItemType>();
            var items = m_Character.GetComponentsInChildren<CharacterItem>(true);
            for (int i = 0; i < items.Length; ++i) {
                if (items[i].name.Contains("Pistol")) {
                    continue;
                }

                var itemType = items[i].ItemDefinition as ItemType;
                itemType.Capacity = 2;
                m_ChangedItemTypes.Add(itemType);
            }
        }

        /// <summary>
        /// Returns the namespace path of the specified view type.
        /// </summary>
        /// <param name="firstPersonPerspective">Is the view a first person perspective?</param>
        /// <returns>The namespace path of the specified view type.</returns>
        protected override string GetViewTypeFullName(bool firstPersonPerspective)
        {
            if (firstPersonPerspective) {
                return "Opsive.UltimateCharacterController.AddOns.VR.Camera.ViewTypes.FirstPersonVR";
            } else {
                return "Opsive.UltimateCharacterController.AddOns.VR.Camera.ViewTypes.ThirdPersonVR";
            }
        }

        /// <summary>
        /// Resets the item type capacity.
        /// </summary>
        private void OnDestroy()
        {
            if (m_ChangedItemTypes != null) {
                for (int i = 0; i < m_ChangedItemTypes.Count; ++i) {
                    m_ChangedItemTypes[i].Capacity = 1;
                }
            }
        }
    }
}
