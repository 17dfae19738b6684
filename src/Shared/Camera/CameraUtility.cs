namespace Opsive.Shared.Camera
{
    using Opsive.UltimateCharacterController.Camera;
    using UnityEngine;

    /// <summary>Finds the camera of a character.</summary>
    public static class CameraUtility
    {
        /// <summary>Returns the camera that follows the character (any one for null), or null.</summary>
        public static UnityEngine.Camera FindCamera(GameObject character)
        {
            // Only active controllers are returned. A null character matches the first one
            // returned.
            var cameraControllers = Object.FindObjectsOfType<CameraController>();
            for (int i = 0; i < cameraControllers.Length; ++i) {
                if (character == null || cameraControllers[i].Character == character) {
                    // Null if that controller's GameObject has no Camera component.
                    return cameraControllers[i].GetComponent<UnityEngine.Camera>();
                }
            }
            return null;
        }
    }
}
