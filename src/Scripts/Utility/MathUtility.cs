namespace Opsive.UltimateCharacterController.Utility
{
    /// <summary>Math helpers.</summary>
    public static class MathUtility
    {
        /// <summary>Is the layer in the layer mask?</summary>
        public static bool InLayerMask(int layer, int layerMask)
        {
            return ((1 << layer) & layerMask) != 0;
        }
    }
}
