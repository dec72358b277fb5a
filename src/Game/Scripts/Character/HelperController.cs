/*
 * Runs a helper as a state machine. It walks to a target prop, mines there for timeOfMining
 * seconds, then heads home. Start adds ten of each plain resource prop's resource to the inventory
 * and builds the states and their two transitions. It also records the start position as home and
 * copies the movement speed to the NavMeshAgent. SetupTarget picks the prop that holds a resource
 * and equips the configured tool of the type that prop takes hits from. Update ticks the machine
 * and, outside mining, faces the target prop and pins the height to home. The states get this
 * controller and read TargetProp, Home and Agent from it.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Configs;
using Game.Scripts.Character.States.HelperStates;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using GoodCat.Fsm;
using UniRx;
using UnityEngine;
using UnityEngine.AI;
using Zenject;

namespace Game.Scripts.Character
{
    public class HelperController : MonoBehaviour
    {
        [Inject] private IInventoryController _inventoryController;
        [Inject] private InventoryConfig _config;
        [SerializeField] private ToolController _toolController;

        public ReactiveCommand OnComingHome => _onComingHome;
        private readonly ReactiveCommand _onComingHome = new();
        
        [Inject]
        [SerializeField] private List<ResourcePropsElement> craftProps = new();
        
        [SerializeField] private CharacterAnimationController _animationController;
        [SerializeField] private NavMeshAgent _navMeshAgent;

        /// <summary>
        /// Each resource prop's resource is added numOfResources times, one unit each.
        /// </summary>
        private const int numOfResources = 10;
        private const int timeOfMining = 30;
        
        private CraftResource targetResource;
        private ResourcePropsElement targetProp;
        private FSM stateMachine;
        
        private SearchingState _searchingState;
        private MiningState _miningState;
        private HomeComingState _comingState;

        private Vector3 home;

        public ResourcePropsElement TargetProp => targetProp;
        public Vector3 Home => home;
        public NavMeshAgent Agent => _navMeshAgent;

        private void Start()
        { 
            AddResource();
            
            stateMachine = new FSM();

            _searchingState = new SearchingState(this, _animationController);
            _miningState = new MiningState(this, _toolController, _animationController);
            _comingState = new HomeComingState(this, _animationController);

            // Searching moves to mining once the agent's remaining path is within 0.5. The
            // remaining distance reads 0 while a path is still being computed, so that waits.
            stateMachine.AddTransition(_searchingState, _miningState, () => !_navMeshAgent.pathPending && DistanceToTarget() <= 0.5f);
            // Mining ends once the mining state has run for timeOfMining seconds.
            stateMachine.AddTransition(_miningState, _comingState, () => _miningState.outTimer >= timeOfMining);

            stateMachine.SetState(_searchingState);

            // Taken in Start, so home is the spawn position.
            home = transform.position;

            SetupMovement();
        }

        private void AddResource()
        {
            // Only props whose exact type is ResourcePropsElement count; subclasses do not match.
            var currentRes = craftProps.Where(x => x.GetType() == typeof(ResourcePropsElement));
            foreach (var res in currentRes)
            {
                for (int i = 0; i < numOfResources; i++)
                {
                    _inventoryController.AddItem(res._resource);
                }
            }
        }

        /// <summary>
        /// Needs a resource that some prop holds and a configured tool of that prop's type;
        /// otherwise First throws InvalidOperationException. targetProp itself falls back to null
        /// through FirstOrDefault.
        /// </summary>
        public void SetupTarget(CraftResource res)
        {
            targetResource = res;
            targetProp = craftProps.FirstOrDefault(x => x._resource == res);
            
            var tool = _config.tools.First(x => x.toolType == TypeByRes(res));
            _toolController.SetTool(tool);
        }

        /// <summary>
        /// The tool type that the prop holding this resource takes hits from.
        /// </summary>
        private ToolType TypeByRes(CraftResource res)
        {
            return craftProps.First(x => x._resource == res).EffectiveType;
        }

        private void SetupMovement()
        {
            // Needs a MovingCharacter on the same GameObject. The speed is copied only once, so
            // later speed changes do not reach the agent.
            _navMeshAgent.speed = GetComponent<MovingCharacter>().Speed;
        }


        private void Update()
        {
           stateMachine.OnUpdate();
           // The exact type is compared. While mining, facing and height are left to the mining
           // state.
           if (stateMachine.CurrentState.GetType() == typeof(MiningState))
           {
               return;
           }
           transform.LookAt(targetProp.transform.position);

           // LookAt can tilt the helper toward a prop at another height, so y is put back to the
           // height of home each frame.
           transform.position = new Vector3(transform.position.x, home.y, transform.position.z);
        }


        private float DistanceToTarget()
        {
            return _navMeshAgent.remainingDistance;
        }

        public class Factory : PlaceholderFactory<HelperController>
        {
        }
    }
}
