namespace Opsive.Shared.StateSystem
{
    using Opsive.Shared.Events;
    using UnityEngine;

    /// <summary>Turns the named states of a GameObject on and off.</summary>
    public static class StateManager
    {
        /// <summary>Turns the state on or off and sends the global "OnStateChange" event.</summary>
        public static void SetState(GameObject gameObject, string stateName, bool active)
        {
            EventHandler.ExecuteEvent("OnStateChange", gameObject, stateName, active);
        }
    }
}
