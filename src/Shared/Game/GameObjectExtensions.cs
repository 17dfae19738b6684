namespace Opsive.Shared.Game
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    /// <summary>Extension methods for the GameObject.</summary>
    public static class GameObjectExtensions
    {
        private static Dictionary<(GameObject, Type), object> s_CachedComponents = new Dictionary<(GameObject, Type), object>();

        /// <summary>Returns the component of the GameObject, looking it up only the first time.</summary>
        public static T GetCachedComponent<T>(this GameObject gameObject)
        {
            object component;
            if (!s_CachedComponents.TryGetValue((gameObject, typeof(T)), out component)) {
                component = gameObject.GetComponent<T>();
                s_CachedComponents.Add((gameObject, typeof(T)), component);
            }
            return (T)component;
        }
    }
}
