namespace Opsive.UltimateCharacterController.Inventory
{
    using UnityEngine;

    /// <summary>The definition of an item that the character can carry.</summary>
    public class ItemType : Object
    {
        [Tooltip("The number of items of this type that the character can hold at once.")]
        [SerializeField] protected int m_Capacity = 1;

        public int Capacity { get { return m_Capacity; } set { m_Capacity = value; } }
    }
}
