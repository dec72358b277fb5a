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

        public IReadOnlyReactiveProperty<Tool> CurrentTool => _currentTool;
        private readonly ReactiveProperty<Tool> _currentTool = new ReactiveProperty<Tool>();

        /// <summary>
        /// Replaces the view in the hand with the tool's prefab and gives the detector its type
        /// and damage; a null tool leaves the hand empty. CurrentTool changes last.
        /// </summary>
        public void SetTool(Tool tool, float scale = 1f)
        {
            Clear();
            ToolType = tool == null ? ToolType.None : tool.toolType;
            if (tool != null)
            {
                currentTool = Instantiate(tool.prefab, handPlace);
                currentTool.transform.localPosition = tool.transformOffset;
                currentTool.transform.localEulerAngles = tool.eulerOffset;
                currentTool.transform.localScale *= scale;
                currentTool._type = tool.toolType;
                currentTool.damage = tool.damage;
                currentTool.detector = _damageDetector;
                currentTool.currentLayerRoot = currentLayer;
                _damageDetector.ToolType = tool.toolType;
                _damageDetector.damage = tool.damage;
            }
            _currentTool.Value = tool;
        }

        /// <summary>
        /// Holds the tool for an owner, which becomes the detector's own character.
        /// </summary>
        public void Setup(Tool tool, IDamageable owner)
        {
            _damageDetector.currentCharacter = owner;
            SetTool(tool);
        }

        /// <summary>
        /// Holds a random tool of the set, with the hands placed on it.
        /// </summary>
        public void Setup(WeaponsArray weapons, IDamageable owner, HandPlacer handPlacer)
        {
            Setup(weapons._tools.GetRandom(), owner);
            handPlacer.ikActive = true;
        }

        public ToolType ToolType;

        private void Clear()
        {
            if (currentTool)
                DestroyImmediate(currentTool.gameObject);
        }
    }
}
