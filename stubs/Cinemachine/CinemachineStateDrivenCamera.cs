// Stand-in for Cinemachine's CinemachineStateDrivenCamera: stores the look-at target its child cameras inherit.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineStateDrivenCamera : MonoBehaviour
    {
        public Transform m_LookAt;
    }
}
