using UnityEngine;

/// <summary>
/// Fades a scene in and out; WarriorAnimationDemoFREE only holds a field of it.
/// </summary>
public class FadeInOut : MonoBehaviour {
}
