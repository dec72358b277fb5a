using Game.Scripts.Character;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using Zenject;

namespace Game.Scripts.Craft
{
    /// <summary>
    /// Holds the equipped tool's view and type; Clear destroys the current view immediately rather
    /// than at frame end.
    /// </summary>
    public class ToolController : MonoBehaviour
    {
        [SerializeField] private DamageDetector _damageDetector;
        [SerializeField] private Transform handPlace;
        [SerializeField] private ToolView currentTool;
        [SerializeField] private LayerMask currentLayer;

        public void SetTool(Tool tool, float scale = 1f)
        {
        }

        public ToolType ToolType;

        private void Clear()
        {
            if (currentTool)
                DestroyImmediate(currentTool.gameObject);
        }
    }
}
