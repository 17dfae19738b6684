/*
 * Binds a held item to its definition, which can be set only through the serialized field and is
 * read-only from code.
 */
namespace Opsive.UltimateCharacterController.Items
{
    using UnityEngine;

    /// <summary>An item that the character holds.</summary>
    public class CharacterItem : MonoBehaviour
    {
        [Tooltip("The definition of the item.")]
        [SerializeField] protected Object m_ItemDefinition;

        public Object ItemDefinition { get { return m_ItemDefinition; } }
    }
}
