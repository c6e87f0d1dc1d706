using UnityEngine;

/// <summary>
/// Marks the in-game HUD object as the one that opens the store; InGameGUI and the input
/// controller look it up there.
/// </summary>
public class store : MonoBehaviour
{
}
