/*
 * A helper state that walks the NavMeshAgent to the helper's home point. On arrival it stops the
 * walk animation and fires the helper's OnComingHome command. OnEnable sets the destination and
 * subscribes to a private end-of-path command. OnUpdate polls the agent each frame and raises that
 * command once the agent is within 0.5 units. OnDisable disposes the subscription, and OnEnable
 * must run before OnUpdate because it is what assigns the agent.
 */
using GoodCat.Fsm;
using UnityEngine;
using UnityEngine.AI;
using UniRx;

namespace Game.Scripts.Character.States.HelperStates
{
    public class HomeComingState : State
    {
        private readonly ReactiveCommand _onEndPath = new ReactiveCommand();

        private Vector3 home;
        private NavMeshAgent _navMeshAgent;
        private CharacterAnimationController animationController;

        /// <summary>
        /// Recreated on every OnEnable because OnDisable disposes it, and a disposed
        /// CompositeDisposable cannot keep a newly added subscription alive.
        /// </summary>
        private CompositeDisposable _disposable;
        private readonly HelperController _helper;

        public HomeComingState(HelperController helper, CharacterAnimationController animationController)
        {
            _helper = helper;
            this.animationController = animationController;
        }

        private ReactiveCommand OnEndPath => _onEndPath;

        protected override void OnEnable()
        {
            // Walks back home; reaching it ends the path, which tells the helper it came home.
            _disposable = new CompositeDisposable();
            _navMeshAgent = _helper.Agent;
            home = _helper.Home;
            _navMeshAgent.SetDestination(home);
            animationController.MovementAnimation(1);
            OnEndPath.Subscribe(_ =>
            {
                animationController.MovementAnimation(0);
                _helper.OnComingHome.Execute();
            }).AddTo(_disposable);
        }

        protected override bool OnUpdate()
        {
            // hasPath skips frames before a path exists, when remainingDistance does not yet
            // describe the trip home. ResetPath then clears hasPath, so the command fires once per
            // arrival rather than on every later frame. For example, 0.4 units left runs the
            // branch, while 0.6 keeps walking.
            if (_navMeshAgent.hasPath && _navMeshAgent.remainingDistance <= 0.5f)
            {
                _navMeshAgent.ResetPath();
                _onEndPath.Execute();
            }
            return true;
        }

        protected override void OnDisable()
        {
            _disposable.Dispose();
        }

        private sealed class WayEndHandler
        {
            public ReactiveCommand wayEnd;

            internal void OnWayEnd(Unit unit)
            {
            }
        }
    }
}
