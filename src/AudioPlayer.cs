/*
 * Central sound player reached through the static self set in Awake. UIMusic, GameMusic and Cheer
 * switch background sources by stopping the others. Effects play at once or after a short delay
 * through DelayAudioPlay, and ResetTreasureEffect reorders the treasure list so each
 * TreasureEffect index maps to a random sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioPlayer : MonoBehaviour {

	public static AudioPlayer self;
	public AudioSource uiMusic;
	public AudioSource gameMusic;

	// for game play
	public AudioSource cheer;
	public AudioSource rewardLife;
	public AudioSource getTreasure;
	public AudioSource levelEndEffect;
	public AudioSource deadEffect;
	public List<AudioSource> treasureEffects;

	// Use this for initialization
	void Awake () {
		self = this;
	}

	public void UIMusic() {
		if(uiMusic.isPlaying)
			return;
		cheer.Stop();
		gameMusic.Stop();
		uiMusic.Play();
	}

	public void GameMusic() {
		cheer.Stop();
		uiMusic.Stop();
		gameMusic.Play();	
	}

	public void Cheer() {
		gameMusic.Stop();
		cheer.volume = Data.Self.MusicVolumn * 0.6f;
		cheer.Play();
	}

	public void RewardLife() {
		rewardLife.Play();
	}

	public void GetTreasure() {
		getTreasure.volume = Data.Self.EffectVolumn * 0.6f;
		getTreasure.Play();
	}

	public void LevelEnd() {
		StartCoroutine(DelayAudioPlay(0.5f, levelEndEffect));
	}

	public void DeadEffect() {
		StartCoroutine(DelayAudioPlay(0.3f, deadEffect));
	}

	public void TreasureEffect(int _index) {

		StartCoroutine(DelayAudioPlay(0.3f, treasureEffects[_index]));
	}

	/// <summary>
	/// Shuffles in place by moving a randomly chosen element to the front once per element, so the
	/// list length stays fixed.
	/// </summary>
	public void ResetTreasureEffect() {
		for(int i=0; i<treasureEffects.Count; i++) {
			int _index = Random.Range(0, treasureEffects.Count);
			AudioSource tmp = treasureEffects[_index];
			treasureEffects.RemoveAt(_index);
			treasureEffects.Insert(0, tmp);
		}
	}

	/// <summary>
	/// Counts down with the scaled frame time, so a slowed time scale stretches the delay, then
	/// plays the source.
	/// </summary>
	IEnumerator DelayAudioPlay(float time, AudioSource audio) {
		while(time > 0) {
			time -= Time.deltaTime;
			yield return 1;
		}
		audio.Play();
	}
}
