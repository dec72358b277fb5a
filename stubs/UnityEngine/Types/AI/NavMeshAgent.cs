// Stand-in for UnityEngine.AI's NavMeshAgent: finds its path on the agent update after SetDestination, as the
// engine does, then walks its transform straight toward the destination at speed each frame (no navmesh).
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
        public bool pathPending { get; private set; }

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = false;
            pathPending = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            pathPending = false;
        }

        private void Step()
        {
            if (!this)
            {
                Host.Updated -= Step;
                return;
            }
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            hasPath |= pathPending;
            pathPending = false;
            if (!hasPath)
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
