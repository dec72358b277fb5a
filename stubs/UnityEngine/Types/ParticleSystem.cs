// Stand-in for UnityEngine's ParticleSystem: a component the game only places and instantiates (nothing is simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
    }
}
