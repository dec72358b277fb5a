/*
 * Per-character stats struct holding start and current values for health and armor, a view number,
 * a boss flag, speed and the character controller's radius, height and center. UpdateHp and
 * UpdateArmor restore the current values to the start values. Because this is a struct, calling
 * them on a copy changes only that copy, so callers must call them on the stored field or write
 * the struct back.
 */
using System;
using UnityEngine;

namespace Game.Scripts.Character
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x20000BF")]
    public struct CharacterData
    {
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000314")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
        public float StartHp;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000315")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
        public float StartArmor;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000316")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        public float CurrentHp;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000317")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        public float CurrentArmor;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000318")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        public int view;

        public bool isBoss;
        public float speed;
        public float controllerRadius;
        public float controllerHeight;
        public Vector3 controllerCenter;

        /// <summary>
        /// Fills current health up to the start value.
        /// </summary>
        public void UpdateHp()
        {
            CurrentHp = StartHp;
        }

        /// <summary>
        /// Resets CurrentArmor to StartArmor, for example from 12 back up to 50.
        /// </summary>
        public void UpdateArmor()
        {
            CurrentArmor = StartArmor;
        }
    }
}
