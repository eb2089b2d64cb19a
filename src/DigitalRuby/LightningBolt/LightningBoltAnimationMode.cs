/*
 * Defines four named animation modes for lightning bolts: None, Random, Loop and PingPong.
 */
using System;

using UnityEngine;

namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None,
        Random,
        Loop,
        PingPong,
    }
}
