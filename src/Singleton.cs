/*
 * Gives each subclass T one shared component. The first read of mInstance caches the only T found
 * in the scene; if there are none or several, it creates a new GameObject that holds a fresh T.
 */
using UnityEngine;

public class Singleton<T>:MonoBehaviour  where T :Singleton<T>
{
	#region mInstance
	static T _mInstance;
	protected static Singleton<T> mInstance {
		get {
			if (_mInstance == null) {
				T[] objs = FindObjectsOfType (typeof(T)) as T[];
				if (objs.Length == 1) {
					_mInstance = objs [0];
				} else {
					if (objs.Length > 1) {
						Debug.LogError ("You have more than one " + typeof(T).Name +
						" in the scene. You only need 1, it's a singleton!");

						// Each duplicate's whole GameObject is destroyed before the replacement is
						// created.
						foreach (T c in objs) {
							Destroy (c.gameObject);
						}
					}
					GameObject obj = new GameObject (typeof(T).Name, typeof(T));
					_mInstance = obj.GetComponent<T> ();
				}
			}
			return _mInstance;
		}
		set{
			_mInstance=value as T;
		}
	}
	#endregion mInstance
}
