/*
 * Serializable wrapper around a list of Tool assets, so a tool list can be an element of another
 * serialized list or array.
 */
using System.Collections.Generic;
using Game.Scripts.Craft;

namespace Game.Scripts.Character
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x20000C6")]
    public class WeaponsArray
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000333")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        public List<Tool> _tools;
    }
}
