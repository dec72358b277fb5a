/*
 * A ScriptableObject asset, created from the InteractiveItems/Tool menu, that holds one tool's
 * data. ToolController.SetTool reads its prefab, offsets, type and damage when it puts the tool in
 * a hand.
 */
using System;
using UnityEngine;

namespace Game.Scripts.Craft
{
    [Serializable]
    [CreateAssetMenu(menuName = "InteractiveItems/Tool", fileName = "Tool")]
    public class Tool : ScriptableObject
    {
        public Sprite icon;
        /// <summary>
        /// View instantiated under the hand place by ToolController.SetTool; the old view is
        /// destroyed first.
        /// </summary>
        public InteractiveObjects.ToolView prefab;
        /// <summary>
        /// Local position given to the instantiated view under the hand; eulerOffset below sets its
        /// local rotation the same way.
        /// </summary>
        public Vector3 transformOffset;
        public Vector3 eulerOffset;
        /// <summary>
        /// Copied to the view and the damage detector; ResourcePropsElement only takes damage when
        /// this matches its effective type.
        /// </summary>
        public ToolType toolType;
        public ToolTuple price;
        /// <summary>
        /// Copied to both the view and the damage detector on each SetTool call.
        /// </summary>
        public float damage;
        public float MiningSpeed = 1f;

        public void CreateIcon()
        {
        }

        public static Texture2D TakeScreenShot()
        {
            return null;
        }
        
        static Texture2D Screenshot()
        {
            return null;
        }

        public static Texture2D SaveScreenshotToFile(string fileName)
        {
            Texture2D screenshot = Screenshot();
            return screenshot;
        }
    }
}
