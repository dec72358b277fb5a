/*
 * Serializable pairing of a Material with a SkinnedMeshRenderer, set up as one row in the
 * inspector; nothing here applies the material to the mesh.
 */
using UnityEngine;

namespace Game.Scripts.Character
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x20000C2")]
    public struct EnemyCustomization
    {
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x400031F")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
        public Material Material;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000320")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
        public SkinnedMeshRenderer mesh;
    }
}
