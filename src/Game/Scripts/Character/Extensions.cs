/*
 * Extension helpers: turning a Vector2 with the 2D rotation matrix, and picking a random list
 * element with Unity's Random.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Character
{
    public static class Extensions
    {
        /// <summary>
        /// Turns the vector counterclockwise by the given degrees.
        /// </summary>
        public static Vector2 Rotate(this Vector2 v, float degrees)
        {
            var rad = degrees * Mathf.Deg2Rad;
            var sin = Mathf.Sin(rad);
            var cos = Mathf.Cos(rad);
            // Example: (1, 0) turned 90 degrees gives (0, 1), up to float rounding.
            return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
        }

        public static T GetRandom<T>(this List<T> list)
        {
            // The int Range excludes Count, so an empty list throws here.
            return list[Random.Range(0, list.Count)];
        }
    }
}
