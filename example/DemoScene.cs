/*
 * Builds the whole VR demo scene in code and calls Engine.Frame once at the end. The constructor
 * registers a headset subsystem whose recenter events raise Recenters. It then makes three
 * characters through AddCharacter, the VR camera with its controller, and the gaze menu and
 * movement buttons through AddButton. Last it wires up the monitor, the free-movement switcher,
 * the theater trigger, the canvas and the demo manager. Add writes each component's non-public
 * fields by reflection, so any object a field points at must be built before the component that
 * takes it.
 */
namespace Example
{
    using Opsive.UltimateCharacterController.AddOns.VR.Camera.ViewTypes;
    using Opsive.UltimateCharacterController.AddOns.VR.Character;
    using Opsive.UltimateCharacterController.AddOns.VR.Character.Abilities.Items;
    using Opsive.UltimateCharacterController.AddOns.VR.Demo;
    using Opsive.UltimateCharacterController.AddOns.VR.UI.Demo;
    using Opsive.UltimateCharacterController.Camera;
    using Opsive.UltimateCharacterController.Camera.ViewTypes;
    using Opsive.UltimateCharacterController.Character;
    using Opsive.UltimateCharacterController.Character.Abilities;
    using Opsive.UltimateCharacterController.Game;
    using Opsive.UltimateCharacterController.Inventory;
    using Opsive.UltimateCharacterController.Items;
    using Opsive.UltimateCharacterController.Objects.CharacterAssist;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using UnityEngine.XR;
    using System;
    using System.Reflection;

    /// <summary>Builds the VR demo scene in code, as Unity loads it, and plays its first frame.</summary>
    public class DemoScene
    {
        /// <summary>
        /// The order matters: index i sets where movement button i sits, and the first name is the
        /// switcher's start state.
        /// </summary>
        public static readonly string[] StateNames = { "Teleport", "SmoothTeleport", "WalkInPlace", "ArmSwing", "Joystick" };
        /// <summary>
        /// StartColor becomes the normal color of every button AddButton makes; ActiveColor goes
        /// only to the monitor.
        /// </summary>
        public static readonly Color StartColor = new Color(1, 1, 1, 1), ActiveColor = new Color(0, 1, 0, 1);

        public GameObject TwoHandCharacter, OneHandCharacter, ThirdPersonCharacter, Crosshairs;
        /// <summary>
        /// Field initializers run before the constructor body, so AddCharacter already finds these
        /// set; all three characters share the same two instances.
        /// </summary>
        public ItemType KatanaType = new ItemType(), PistolType = new ItemType();
        public Camera Camera;
        public CameraController CameraController;
        public EyeRaycast EyeRaycast;
        public Menu Menu;
        public Button Recenter, Quit;
        /// <summary>
        /// This same array object is handed to the monitor, so the monitor sees the buttons that
        /// are stored in it.
        /// </summary>
        public Button[] MovementButtons = new Button[StateNames.Length];
        public Text Description;
        public StateSwitcher StateSwitcher;
        public MovementStateMonitor Monitor;
        public FreeMovementSwitcher FreeMovementSwitcher;
        public Transform FreeMovementLocation, ExitLocation;
        public EyeRaycastTrigger Trigger;
        public DemoFollowVRCameraCanvas Canvas;
        public VRDemoManager Manager;
        public int Recenters;

        /// <summary>Builds a fresh scene, in free roam or not with the named SpawnCharacter, and plays its first frame.</summary>
        public DemoScene(bool freeRoam = true, string freeRoamCharacter = "TwoHandFirstPerson")
        {
            Engine.NewScene();
            var headset = new XRInputSubsystem();
            // TryRecenter on this subsystem raises trackingOriginUpdated, so each recenter adds
            // one here.
            headset.trackingOriginUpdated += subsystem => ++Recenters;
            SubsystemManager.Add(headset);

            TwoHandCharacter = AddCharacter("TwoHandFirstPersonCharacter");
            TwoHandCharacter.AddComponent<HandHandler>();
            OneHandCharacter = AddCharacter("OneHandFirstPersonCharacter");
            ThirdPersonCharacter = AddCharacter("ThirdPersonCharacter");
            new GameObject("FirstPersonKatanaPickup").AddComponent<ItemPickup>();
            new GameObject("ThirdPersonKatanaPickup").AddComponent<ItemPickup>();

            var camera = new GameObject("VRCamera");
            Camera = camera.AddComponent<Camera>();
            // SetViewType picks from this array by full type name, and GetViewType returns the
            // first entry of the asked type.
            CameraController = Add<CameraController>(camera, ("m_ViewTypes", new ViewType[] { new FirstPersonVR(), new ThirdPersonVR() }));
            EyeRaycast = camera.AddComponent<EyeRaycast>();
            EyeRaycast.enabled = false;
            new GameObject("EventSystem").AddComponent<EventSystem>();
            Crosshairs = new GameObject("Crosshairs");
            Crosshairs.SetActive(false);

            Menu = Add<Menu>(new GameObject("Menu"), ("m_EyeRaycast", EyeRaycast), ("m_Crosshairs", Crosshairs));
            Recenter = AddButton("Recenter", 0, Menu, Menu.Recenter);
            Quit = AddButton("Quit", 60, Menu, Menu.Quit);
            StateSwitcher = Add<StateSwitcher>(new GameObject("StateSwitcher"), ("m_Character", TwoHandCharacter), ("m_StartStateName", StateNames[0]));
            for (int i = 0; i < StateNames.Length; ++i) {
                // The loop copies the name because the lambdas would otherwise all share i and
                // read it as 5 after the loop, which is out of range.
                var stateName = StateNames[i];
                MovementButtons[i] = AddButton(stateName, 120 + 30 * i, StateSwitcher, () => StateSwitcher.EnableState(stateName));
            }
            Description = new GameObject("Description").AddComponent<Text>();
            Monitor = Add<MovementStateMonitor>(new GameObject("MovementStateMonitor"), ("m_Character", TwoHandCharacter), ("m_Buttons", MovementButtons),
                ("m_Description", Description), ("m_StateNames", StateNames), ("m_ActiveColor", ActiveColor));

            FreeMovementLocation = new GameObject("FreeMovementLocation").transform;
            // Free movement starts 20 units along z, turned 90 degrees about y; the exit point
            // keeps the default rotation.
            FreeMovementLocation.SetPositionAndRotation(new Vector3(0, 0, 20), Quaternion.Euler(0, 90, 0));
            ExitLocation = new GameObject("FreeMovementExitLocation").transform;
            ExitLocation.position = new Vector3(0, 0, -5);
            FreeMovementSwitcher = Add<FreeMovementSwitcher>(new GameObject("FreeMovementSwitcher"), ("m_Character", TwoHandCharacter),
                ("m_FreeMovementTeleportLocation", FreeMovementLocation), ("m_FreeMovementExitTeleportLocation", ExitLocation));
            Trigger = Add<EyeRaycastTrigger>(new GameObject("TheaterTrigger"), ("m_EyeRaycast", EyeRaycast), ("m_Crosshairs", Crosshairs));
            Trigger.gameObject.AddComponent<Collider>().isTrigger = true;
            Canvas = Add<DemoFollowVRCameraCanvas>(new GameObject("FollowVRCameraCanvas"), ("m_VRCamera", camera));
            Manager = Add<VRDemoManager>(new GameObject("VRDemoManager"), ("m_FreeRoam", freeRoam), ("m_FreeRoamCharacter", freeRoamCharacter),
                ("m_FirstPersonCharacter", TwoHandCharacter), ("m_OneHandFirstPersonCharacter", OneHandCharacter), ("m_ThirdPersonCharacter", ThirdPersonCharacter));
            // Playing one frame here means the scene has run its first frame before the
            // constructor returns.
            Engine.Frame();
        }

        /// <summary>Turns the VR camera to the angle in degrees round the y axis, as the player turns the head.</summary>
        public void Look(float yaw)
        {
            // Only yaw is set, so pitch and roll become zero while the position stays where it
            // was.
            Camera.transform.rotation = Quaternion.Euler(0, yaw, 0);
        }

        /// <summary>
        /// Gives each character locomotion with a single Hold ability, a child capsule on the
        /// Character layer (8), and Katana and Pistol children bound to the shared item types.
        /// </summary>
        private GameObject AddCharacter(string name)
        {
            var character = new GameObject(name);
            Add<UltimateCharacterLocomotion>(character, ("m_Abilities", new Ability[] { new Hold() }));
            var collider = AddChild("Collider", character).AddComponent<CapsuleCollider>();
            collider.gameObject.layer = LayerManager.Character;
            collider.height = 2;
            collider.radius = 0.4f;
            // With height 2 and center y 1, the capsule spans from y 0 at the feet to y 2.
            collider.center = new Vector3(0, 1, 0);
            collider.gameObject.AddComponent<CapsuleColliderPositioner>();
            Add<CharacterItem>(AddChild("Katana", character), ("m_ItemDefinition", KatanaType));
            Add<CharacterItem>(AddChild("Pistol", character), ("m_ItemDefinition", PistolType));
            return character;
        }

        private static Button AddButton(string name, float yaw, Component parent, UnityAction onClick)
        {
            var gameObject = AddChild(name, parent.gameObject);
            gameObject.layer = LayerMask.NameToLayer("UI");
            // Puts the button 2 units from the origin in the yaw direction; for example yaw 0
            // gives (0, 0, 2), and ArmSwing at 120 + 30 * 3 = 210 degrees sits behind and to the
            // left.
            gameObject.transform.position = Quaternion.Euler(0, yaw, 0) * Vector3.forward * 2;
            gameObject.AddComponent<Collider>();
            var button = gameObject.AddComponent<Button>();
            button.colors = new ColorBlock { normalColor = StartColor };
            button.onClick.AddListener(onClick);
            return button;
        }

        private static GameObject AddChild(string name, GameObject parent)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        /// <summary>
        /// Sets each named field after AddComponent. GetField with these flags finds protected or
        /// private instance fields reachable from T, but not private fields of a base class.
        /// </summary>
        private static T Add<T>(GameObject gameObject, params (string, object)[] fields) where T : Component, new()
        {
            var component = gameObject.AddComponent<T>();
            for (int i = 0; i < fields.Length; ++i) {
                var field = typeof(T).GetField(fields[i].Item1, BindingFlags.Instance | BindingFlags.NonPublic);
                // An enum field takes its value as a name string passed through Enum.Parse, and
                // other values are stored as given. A misspelled field name makes field null and
                // throws NullReferenceException; a value of the wrong type makes SetValue throw.
                field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, (string)fields[i].Item2) : fields[i].Item2);
            }
            return component;
        }
    }
}
