/*
 * On Start, gives the injected tool controller a random entry of _tools, the injected character as
 * detection target, and the hand placer.
 */
using System.Collections.Generic;
using Game.Scripts.Craft;
using UnityEngine;
using Zenject;

namespace Game.Scripts.Character
{
    public class EnemyWeaponCustomizer : MonoBehaviour
    {
        [Inject] private ToolController _toolController;
        [Inject] private CharacterController _characterController;
        [SerializeField] private HandPlacer _handPlacer;
        public List<WeaponsArray> _tools;

        private void Start()
        {
            _toolController.Setup(_tools.GetRandom(), _characterController.DetectionTarget, _handPlacer);
        }
    }
}
