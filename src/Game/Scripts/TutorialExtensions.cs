using System;
using UnityEngine;

namespace Game.Scripts
{
    /// <summary>
    /// Keys of the values saved in PlayerPrefs beside the player data.
    /// </summary>
    public static class PlayerDataKeys
    {
        public const string TutorialState = "TutorialState";
    }

    public static class TutorialExtensions
    {
        /// <summary>
        /// An enum is saved in PlayerPrefs by its name; a missing or unknown name reads as defaultValue.
        /// </summary>
        public static T GetEnum<T>(string key, T defaultValue) where T : struct, Enum
        {
            return Enum.TryParse(PlayerPrefs.GetString(key, defaultValue.ToString()), out T value) ? value : defaultValue;
        }

        public static void SetEnum<T>(string key, T value) where T : struct, Enum
        {
            PlayerPrefs.SetString(key, value.ToString());
        }
    }
}
