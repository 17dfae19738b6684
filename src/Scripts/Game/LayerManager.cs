namespace Opsive.UltimateCharacterController.Game
{
    /// <summary>The numbers of the layers that the controller uses.</summary>
    public static class LayerManager
    {
        public const int Character = 8;
    }
}
