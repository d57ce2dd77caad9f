using UnityEngine;
using System.Collections;

public class Trap13Enter : MonoBehaviour {

	// cuánto se demora en aparecer la trap despuréa que toma col. el player
	public float delay;	

	void OnTriggerEnter()
	{
		animation.Stop();
	}

	void OnEnable()
	{
		StartCoroutine(PlayAnimation());
	}

	IEnumerator PlayAnimation()
	{
		// Stop first so every enable waits the full delay before replaying.
		animation.Stop();
		yield return new WaitForSeconds(delay);
		animation.Play();
	}
}
