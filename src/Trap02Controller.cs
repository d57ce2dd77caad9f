using UnityEngine;
using System.Collections;

public class Trap02Controller : MonoBehaviour {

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
		// Stopping first makes each enable restart the animation after the full delay.
		animation.Stop();
		yield return new WaitForSeconds(delay);
		animation.Play();
	}
}
