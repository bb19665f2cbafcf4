/*
 * Finds the scene's object of type T on the first Instance access and caches it. When none exists
 * it logs an error, returns null and searches again on the next access.
 */
using UnityEngine;

// シーン上に一つだけ置くMonoBehaviourの基底クラス
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// シーンから探す
			if( null == instance ){
				instance = FindObjectOfType<T>();
				if( null == instance ){
					Debug.LogError( typeof(T) + " is not found in the scene" );
				}
			}
			return instance;
		}
	}
}
