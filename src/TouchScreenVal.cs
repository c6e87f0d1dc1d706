/// <summary>
/// A touch area of the screen; the input controller keeps one for shooting and one for zooming.
/// </summary>
[System.Serializable]
public class TouchScreenVal
{
}
