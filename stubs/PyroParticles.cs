// Stand-ins for two scripts of the Pyro Particles asset, which the repository lacks: the
// delegates in src/DigitalRuby/PyroParticles name them, and nothing calls a member of either.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	public class FireProjectileScript : MonoBehaviour { }

	public class MeteorSwarmScript : MonoBehaviour { }
}
