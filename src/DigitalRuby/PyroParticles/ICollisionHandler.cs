/*
 * Declares a one-method contract for reacting to a physics Collision on a GameObject.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public interface ICollisionHandler
    {
        void HandleCollision(GameObject obj, Collision c);
    }
}
