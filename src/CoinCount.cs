/*
 * Counts coins entering its trigger: each collider tagged Coin adds 1 through GameManager, bursts
 * 5 particles and deactivates the coin's parent object.
 */
using UnityEngine;

public class CoinCount : MonoBehaviour {
	public ParticleSystem	particle;

	private void Start(){
		particle.GetComponent<Renderer>().sortingLayerName = "Particle";
	}

	private void OnTriggerEnter(Collider col){
		if(col.tag != "Coin") return;
		particle.Emit(5);
		SingletonMonoBehaviourFast<GameManager>.Instance.addMyEnemyCoin(1);
		col.transform.parent.gameObject.SetActive(false);
	}

	private void ShowParticle(){
		particle.Emit(5);
	}
}
