/*
 * Plays the loading overlay's start and end animations and tells GameManager when each one has
 * finished. Every coroutine is started through Thread Ninja's StartCoroutineAsync. Each one first
 * jumps to Unity's main thread before it touches the Animation component and jumps back at the
 * end. AutoLoading chains both animations with a half-second pause between them; ShowLoading and
 * HideLoading play one animation each.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CielaSpike;

public class Loading : MonoBehaviour
{
	[SerializeField]
	GameObject loadUI;


	public void AutoLoading()
	{
		this.StartCoroutineAsync(AutoBlocking());
	}

	public void ShowLoading()
	{
		this.StartCoroutineAsync(Blocking(true));
	}

	public void HideLoading()
	{
		this.StartCoroutineAsync (Blocking (false));
	}

	IEnumerator Blocking (bool show)
	{
		yield return Ninja.JumpToUnity;

		if (show) {
			GetComponent<Animation> ().CrossFade ("LoadStartAnimation");
			// Polls once per frame until the crossfaded clip stops, so the GameManager callback
			// fires only after the clip has ended.
			while (GetComponent<Animation> ().IsPlaying ("LoadStartAnimation")) {
				yield return 0;
			}

			SingletonMonoBehaviourFast<GameManager>.Instance.StartAnimeFinished ();
		} else {
			GetComponent<Animation> ().CrossFade ("LoadEndAnimation");
			while (GetComponent<Animation> ().IsPlaying ("LoadEndAnimation")) {
				yield return 0;
			}

			SingletonMonoBehaviourFast<GameManager>.Instance.EndAnimeFinished ();
		}

		yield return Ninja.JumpBack;
	}

	IEnumerator AutoBlocking()
	{
		yield return Ninja.JumpToUnity;

		GetComponent<Animation> ().CrossFade ("LoadStartAnimation");
		while (GetComponent<Animation> ().IsPlaying ("LoadStartAnimation")) {
			yield return 0;
		}

		yield return new WaitForSeconds(0.5f);

		SingletonMonoBehaviourFast<GameManager>.Instance.StartAnimeFinished ();

		GetComponent<Animation> ().CrossFade ("LoadEndAnimation");
		while (GetComponent<Animation> ().IsPlaying ("LoadEndAnimation")) {
			yield return 0;
		}

		SingletonMonoBehaviourFast<GameManager>.Instance.EndAnimeFinished ();

		yield return Ninja.JumpBack;
	}

}
