/*
 * Holds serializable minimum and maximum pairs of integers and floats, so Unity can show and save
 * them in the inspector.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    [System.Serializable]
    public struct RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }

    [System.Serializable]
    public struct RangeOfFloats
    {
        public float Minimum;
        public float Maximum;
    }
}
