/*
 * Plays a scripted VR session against DemoScene and prints the state after each step. The steps
 * are: enter and leave the theater trigger, gaze at and click buttons, press Escape, teleport into
 * and out of free movement, then press Quit. Every OnStateChange event is echoed to the console,
 * and the quitting event sets a flag that the last line reports.
 */
namespace Example
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using System;

    /// <summary>Does Unity's part: loads the VR demo scene, plays it with input and prints what each step changed.</summary>
    public static class Program
    {
        /// <summary>Plays the demo until Quit is pressed.</summary>
        public static void Main()
        {
            var quit = false;
            Application.quitting += () => quit = true;
            Opsive.Shared.Events.EventHandler.RegisterEvent<GameObject, string, bool>("OnStateChange", (character, stateName, active) => Console.WriteLine($"  state {stateName} {active}"));
            var scene = new DemoScene();
            var player = scene.TwoHandCharacter;
            var collider = player.GetComponentInChildren<CapsuleCollider>();
            Console.WriteLine($"Start: {scene.CameraController.Character.name} in {scene.CameraController.ActiveViewType.GetType().Name}, katana capacity {scene.KatanaType.Capacity}");
            // The player's own capsule is passed as the collider that enters the trigger.
            scene.Trigger.OnTriggerEnter(collider);
            Console.WriteLine($"Enter the theater: EyeRaycast on {scene.EyeRaycast.enabled}");
            // Yaw 210 faces the ArmSwing button (120 + 30 * 3).
            Gaze(scene, 210);
            // Only the first line of the description is printed; a null text would make Split
            // throw.
            Console.WriteLine($"  {scene.Description.text.Split('\n')[0]} Canvas on the camera: {scene.Canvas.transform.rotation == scene.Camera.transform.rotation}");
            scene.Trigger.OnTriggerExit(collider);
            Console.WriteLine($"Leave the theater: EyeRaycast on {scene.EyeRaycast.enabled}");
            Input.Press(KeyCode.Escape);
            Engine.Frame();
            Console.WriteLine($"Escape: menu shown {scene.Recenter.gameObject.activeSelf}, character active {player.activeSelf}");
            // Yaw 0 faces Recenter and yaw 60 below faces Quit.
            Gaze(scene, 0);
            Console.WriteLine($"  recentered {scene.Recenters}, menu shown {scene.Recenter.gameObject.activeSelf}, character active {player.activeSelf}");
            foreach (var toFreeMovement in new[] { true, false }) {
                scene.FreeMovementSwitcher.Teleport(toFreeMovement);
                Console.WriteLine($"Teleport, free movement {toFreeMovement}: at {player.transform.position.Value}, collider height {collider.height}");
            }
            Input.Press("Escape");
            Engine.Frame();
            Gaze(scene, 60);
            Console.WriteLine(quit ? "Quit: the application quits" : "Quit was not pressed");
        }

        /// <summary>Looks at the button at the angle in degrees for a frame, then pulls the index trigger for a frame.</summary>
        private static void Gaze(DemoScene scene, float yaw)
        {
            scene.Look(yaw);
            Engine.Frame();
            // The ?. prints an empty name when nothing is selected.
            Console.WriteLine($"Gaze at {EventSystem.current.currentSelectedGameObject?.name} and pull the index trigger:");
            Input.SetAxis("Right Index Trigger", 1);
            Engine.Frame();
            // Releasing the trigger after one frame means the next Gaze starts with it up again.
            Input.SetAxis("Right Index Trigger", 0);
        }
    }
}
