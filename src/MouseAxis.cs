/*
 * Names the two mouse axes, x and y, as enum values.
 */
using UnityEngine;


public enum MouseAxis { x, y };
