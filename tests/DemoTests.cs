/*
 * Plays the VR demo scene one test at a time through DemoScene, checking characters, view types,
 * states, menu and gaze selection. Parallel runs are off because the scene, the event handlers and
 * the pressed input are static and shared between tests. Each test moves time by hand: it turns
 * the camera with scene.Look, presses keys or sets axes, then calls Engine.Frame before checking
 * the result.
 */
using Example;
using Opsive.Shared.Events;
using Opsive.Shared.StateSystem;
using Opsive.UltimateCharacterController.AddOns.VR.Camera.ViewTypes;
using Opsive.UltimateCharacterController.AddOns.VR.Character.Abilities.Items;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays each demo script in the example's scene.
public class DemoTests
{
    private List<string> states = new List<string>();
    private DemoScene scene;

    public DemoTests()
    {
        // This global handler is never unregistered, so handlers from earlier test instances stay
        // registered and fill their own lists. Only this instance's list is checked, and it
        // records the name plus True or False for any GameObject.
        EventHandler.RegisterEvent<GameObject, string, bool>("OnStateChange", (gameObject, stateName, active) => states.Add(stateName + active));
        scene = new DemoScene();
    }

    [Fact]
    public void FreeRoamStart()
    {
        Assert.False(scene.OneHandCharacter.activeSelf || scene.ThirdPersonCharacter.activeSelf);
        Assert.Same(scene.TwoHandCharacter, scene.CameraController.Character);
        Assert.IsType<FirstPersonVR>(scene.CameraController.ActiveViewType);
        Assert.Null(GameObject.Find("ThirdPersonKatanaPickup"));
        Assert.Equal((2, 1), (scene.KatanaType.Capacity, scene.PistolType.Capacity));
    }

    [Fact]
    public void SpawnBranches()
    {
        Object.Destroy(scene.Manager.gameObject);
        // Destroying the manager sends OnDestroy at once, and the katana capacity is expected back
        // at the ItemType default of 1 before any frame runs.
        Assert.Equal((1, 1), (scene.KatanaType.Capacity, scene.PistolType.Capacity));
        scene = new DemoScene(true, "ThirdPerson");
        Assert.IsType<ThirdPersonVR>(scene.CameraController.ActiveViewType);
        Assert.Null(GameObject.Find("FirstPersonKatanaPickup"));
        scene = new DemoScene(true, "OneHandFirstPerson");
        Assert.True(Object.FindObjectOfType<ItemPickup>().PickupOnTriggerEnter && scene.CameraController.GetViewType<FirstPersonVR>().ParentItemsVRCamera);
        Assert.Equal(1, scene.KatanaType.Capacity);
    }

    [Fact]
    public void StartWithoutFreeRoam()
    {
        scene = new DemoScene(false);
        Assert.False(scene.TwoHandCharacter.activeSelf || scene.OneHandCharacter.activeSelf || scene.ThirdPersonCharacter.activeSelf);
        // Without free roam, all three characters stay inactive and tracking is recentred once
        // while the scene is built.
        Assert.Equal(1, scene.Recenters);
    }

    [Fact]
    public void StateSwitcher()
    {
        scene.StateSwitcher.EnableState("ArmSwing");
        scene.StateSwitcher.ToggleLastState(false);
        // Building the scene records only TeleportTrue (compare FreeMovementTeleport), so
        // TeleportFalse and both ArmSwing entries come from the two switcher calls.
        Assert.Equal(new[] { "TeleportTrue", "TeleportFalse", "ArmSwingTrue", "ArmSwingFalse" }, states);
    }

    [Fact]
    public void MovementStateMonitor()
    {
        scene.StateSwitcher.EnableState("ArmSwing");
        Assert.Equal((DemoScene.StartColor, DemoScene.ActiveColor), (scene.MovementButtons[0].colors.normalColor, scene.MovementButtons[3].colors.normalColor));
        Assert.Contains("arm swing", scene.Description.text);
    }

    [Fact]
    public void StateBranches()
    {
        scene.StateSwitcher.EnableState("");
        scene.StateSwitcher.ToggleLastState(true);
        StateManager.SetState(scene.OneHandCharacter, "ArmSwing", true);
        StateManager.SetState(scene.TwoHandCharacter, "Unknown", true);
        Object.Destroy(scene.Monitor.gameObject);
        StateManager.SetState(scene.TwoHandCharacter, "WalkInPlace", true);
        // The states of the one-hand character and the unknown name still appear because the list
        // ignores the GameObject. After the monitor's GameObject is destroyed, WalkInPlace no
        // longer recolours any button.
        Assert.Equal(new[] { "TeleportTrue", "TeleportFalse", "ArmSwingTrue", "UnknownTrue", "WalkInPlaceTrue" }, states);
        Assert.All(scene.MovementButtons, button => Assert.Equal(DemoScene.StartColor, button.colors.normalColor));
    }

    [Fact]
    public void FreeMovementTeleport()
    {
        var transform = scene.TwoHandCharacter.transform;
        var locomotion = transform.GetComponent<UltimateCharacterLocomotion>();
        var hold = locomotion.GetAbilities<Hold>()[0];
        var collider = scene.TwoHandCharacter.GetComponentInChildren<CapsuleCollider>();
        var positioner = collider.GetComponent<CapsuleColliderPositioner>();
        locomotion.TryStartAbility(hold);
        scene.FreeMovementSwitcher.Teleport(true);
        // Teleporting in stops the running Hold ability and turns the character to the
        // free-movement location. It also shrinks the capsule to height 0.8 centred at zero and
        // disables its positioner. Teleporting out restores height 2 and centre up, and moves the
        // character to the exit.
        Assert.Equal((false, scene.FreeMovementLocation.rotation, 0.8f, Vector3.zero, false), (hold.IsActive, transform.rotation, collider.height, collider.center, positioner.enabled));
        scene.FreeMovementSwitcher.Teleport(false);
        Assert.Equal((scene.ExitLocation.position, 2f, Vector3.up, true), (transform.position, collider.height, collider.center, positioner.enabled));
        Assert.Equal(new[] { "TeleportTrue", "FreeMovementTrue", "TeleportFalse", "FreeMovementFalse", "TeleportTrue" }, states);
    }

    [Fact]
    public void Menu()
    {
        var shown = new List<bool>();
        EventHandler.RegisterEvent<bool>(scene.TwoHandCharacter, "OnShowUI", shown.Add);
        scene.Look(45);
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(scene.Quit.gameObject.activeSelf && scene.Crosshairs.activeSelf && scene.EyeRaycast.enabled && !scene.TwoHandCharacter.activeSelf);
        Assert.Equal(scene.Camera.transform.rotation, scene.Menu.transform.rotation);
        scene.Recenter.onClick.Invoke();
        Assert.False(scene.Quit.gameObject.activeSelf || scene.Crosshairs.activeSelf || scene.EyeRaycast.enabled || !scene.TwoHandCharacter.activeSelf);
        // OnShowUI carries false when Escape opens the menu and true when the recenter button
        // closes it.
        Assert.Equal((1, "False True"), (scene.Recenters, string.Join(" ", shown)));
        scene.Crosshairs.SetActive(true);
        scene.Menu.ShowHideMenu(true);
        scene.Menu.ShowHideMenu(false);
        // Opening and closing the menu again leaves the crosshairs as they were before it opened.
        Assert.True(scene.Crosshairs.activeSelf);
        var quit = false;
        Application.quitting += () => quit = true;
        scene.Quit.onClick.Invoke();
        Assert.True(quit);
    }

    [Fact]
    public void GazeSelection()
    {
        foreach (var lookAway in new[] { true, false }) {
            scene.EyeRaycast.enabled = true;
            scene.Look(210);
            Engine.Frame();
            // Looking at 210 degrees selects the fourth movement button. Looking at 90 clears the
            // selection, whether or not the eye raycast is disabled in the same frame.
            Assert.Same(scene.MovementButtons[3].gameObject, EventSystem.current.currentSelectedGameObject);
            scene.Look(90);
            scene.EyeRaycast.enabled = lookAway;
            Engine.Frame();
            Assert.Null(EventSystem.current.currentSelectedGameObject);
        }
        scene.EyeRaycast.enabled = true;
        scene.Look(180);
        Engine.Frame();
        scene.Look(210);
        Input.SetAxis("Right Index Trigger", 1);
        Engine.Frame();
        // Pressing the trigger while a button is selected clicks it: the button takes the active
        // colour and the selection is cleared.
        Assert.Equal(DemoScene.ActiveColor, scene.MovementButtons[3].colors.normalColor);
        Assert.Null(EventSystem.current.currentSelectedGameObject);
        // Still held: selected, not clicked.
        scene.Look(180);
        Engine.Frame();
        Assert.Same(scene.MovementButtons[2].gameObject, EventSystem.current.currentSelectedGameObject);
        // A collider on the UI layer at the description's position blocks the gaze, since
        // Physics.Raycast keeps the nearest hit, and nothing is selected afterwards.
        scene.Description.gameObject.AddComponent<Collider>().gameObject.layer = LayerMask.NameToLayer("UI");
        Engine.Frame();
        Assert.Null(EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void EyeRaycastTrigger()
    {
        var collider = scene.TwoHandCharacter.GetComponentInChildren<Collider>();
        scene.Trigger.OnTriggerEnter(collider);
        Assert.True(scene.EyeRaycast.enabled && scene.Crosshairs.activeSelf);
        scene.Trigger.OnTriggerExit(collider);
        collider.gameObject.layer = 0;
        scene.Trigger.OnTriggerEnter(collider);
        // Once the collider is moved to layer 0, a new trigger enter no longer turns on the eye
        // raycast or the crosshairs.
        Assert.False(scene.EyeRaycast.enabled || scene.Crosshairs.activeSelf);
    }

    [Fact]
    public void FollowVRCameraCanvas()
    {
        scene.Look(45);
        Engine.Frame();
        // The canvas starts disabled and is enabled once the camera has a character, so one frame
        // copies the camera's turned rotation onto it.
        Assert.Equal(scene.Camera.transform.rotation, scene.Canvas.transform.rotation);
    }
}
