/*
 * Drives one reusable coin. When enabled, it is fully visible and collectable, then fades out and
 * deactivates after about nine seconds. GetCoin cancels the fade and flies the coin along movePath
 * with iTween. Disabling resets the animation, tween and scale for the next reuse.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {
	[SerializeField]
	private Vector3[] movePath;
	[SerializeField]
	private Transform myTrans;

	[SerializeField]
	private UISprite mySp;

	[SerializeField]
	private Animation anime;

	private void SetTargetPosition(Vector3 vec){
		movePath[1] = vec;
		this.gameObject.SetActive(false);
	}

	private void OnEnable(){
		mySp.alpha = 1.0f;
		GetComponent<Collider2D>().enabled = true;
		StartCoroutine("FadeOut");
	}
	private void OnDisable(){
		anime.Stop();
		iTween.Stop(gameObject);
		myTrans.setScaleXY(1);
	}



	private void GetCoin(){
		StopCoroutine("FadeOut");
		GetComponent<Collider2D>().enabled = false;
		// The first path point is a scaled sum: a coin at (0,0,0) with target (4,0,0) gives
		// (3,0,0).
		movePath[0] = (myTrans.position + movePath[1]) * 0.75f;
		anime.Play("coinMoveEffect");
		iTween.MoveTo(gameObject,iTween.Hash("path",movePath,"time",0.5f,"easetype",iTween.EaseType.linear));
	}

	private IEnumerator FadeOut(){
		yield return new WaitForSeconds(8.0f);
		while(mySp.alpha > 0){
			mySp.alpha -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		this.gameObject.SetActive(false);
	}
}
