/*
 * At start, gathers the active AudioSource components in the loaded scenes into AllAudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundListnerManager : MonoBehaviour {
	public AudioSource[] AllAudioSource;
    public List<AudioSource> AllAudioSourceEffect;
    public List<AudioSource> AllAudioSourceMusic;
    void Start () {


        AllAudioSource =   FindObjectsOfType<AudioSource>();
	
	}
	

}
