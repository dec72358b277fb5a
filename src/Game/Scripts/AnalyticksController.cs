/*
 * Implements IAnalyticks with an empty LevelStart, so SceneController's level-start call has no
 * effect.
 */
using UnityEngine;
using Game.Infrastructure;
using Game.Scripts;
using Zenject;

namespace Game.Scripts
{
    public class AnalyticksController : IAnalyticks
    {
        [Inject] private IPlayerDataController _dataController;


        public void LevelStart()
        {
        }
    }
}
