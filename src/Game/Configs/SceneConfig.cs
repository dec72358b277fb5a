/*
 * ScriptableObject listing scene names as strings, with IsOverride and OverrideName fields for a
 * single replacement name. No choosing between them happens here; that is left to the code reading
 * this asset.
 */
using UnityEngine;

namespace Game.Configs
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x200006E")]
    [CreateAssetMenu(menuName = "Configs/SceneConfig", fileName = "Scene config")]
    public class SceneConfig : ScriptableObject
    {
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001BB")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        public string[] SceneNames;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001BC")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        public bool IsOverride;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001BD")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
        public string OverrideName;
    }
}
