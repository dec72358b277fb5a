// Stand-in for UnityEngine.AI's NavMeshAgent: walks its transform straight toward the destination at speed each frame (no navmesh).
using UnityEngine;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;

        // The engine moves agents once per frame: the host's frame hook (after Update) drives this one.
        public NavMeshAgent()
        {
            Host.Updated += Step;
        }

        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        private void Step()
        {
            if (!this)
            {
                Host.Updated -= Step;
                return;
            }
            if (!hasPath || !enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            Vector3 from = transform.position;
            Vector3 to = Vector3.MoveTowards(from, destination, speed * Time.deltaTime);
            Vector3 flat = new Vector3(to.x - from.x, 0f, to.z - from.z);
            if (flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.LookRotation(flat);
            }
            transform.position = to;
        }
    }
}
