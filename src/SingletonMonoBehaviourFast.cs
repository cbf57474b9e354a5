using UnityEngine;

/// <summary>
/// Gives the live T as Instance: the one that woke last, so a newly loaded scene's T takes over.
/// </summary>
public class SingletonMonoBehaviourFast<T> : MonoBehaviour where T : SingletonMonoBehaviourFast<T> {

	public static T Instance { get; private set; }

	protected virtual void Awake(){
		Instance = (T)this;
	}
}
