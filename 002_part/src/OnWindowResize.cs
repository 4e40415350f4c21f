using System;
using UnityEngine.Events;

/// <summary>
/// Raised by WindowChange when the screen's size changes; its listeners are set in the Inspector.
/// </summary>
[Serializable]
public class OnWindowResize : UnityEvent
{
}
