// Stand-in for UnityEngine's LayerMask: a layer mask field type (no mask is kept).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
    }
}
