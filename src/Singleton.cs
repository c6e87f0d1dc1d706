using UnityEngine;

/// <summary>
/// Base of a script that the scene holds once: waking up, it becomes the instance kept in
/// mInstance, which the subclass hands out as its Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T mInstance;

	protected virtual void Awake ()
	{
		mInstance = this as T;
	}
}
