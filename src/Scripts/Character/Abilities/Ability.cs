namespace Opsive.UltimateCharacterController.Character.Abilities
{
    /// <summary>An action that the character can perform.</summary>
    public abstract class Ability
    {
        private bool m_IsActive;

        /// <summary>
        /// The setter is internal, so only this assembly changes whether an ability is active.
        /// </summary>
        public bool IsActive { get { return m_IsActive; } internal set { m_IsActive = value; } }
    }
}
