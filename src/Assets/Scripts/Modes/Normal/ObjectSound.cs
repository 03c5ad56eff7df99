/*
 * Adds numberClip AudioSource components to this GameObject during Init. The first numberClip of
 * them are bound, in order, to the clip1..clip7 fields, each with the matching audioclipN asset
 * and volumeClipN volume. Nothing here plays the sources; they are only prepared for other code to
 * use.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ObjectSound : MonoBehaviour {
	/// <summary>
	/// audioclipN and volumeClipN pair with slot N; slots above numberClip are ignored.
	/// </summary>
	public AudioClip audioclip1;
	public AudioClip audioclip2;
	public AudioClip audioclip3;
	public AudioClip audioclip4;
	public AudioClip audioclip5;
	public AudioClip audioclip6;
	public AudioClip audioclip7;
	public AudioSource clip1;
	public AudioSource clip2;
	public AudioSource clip3;
	public AudioSource clip4;
	public AudioSource clip5;
	public AudioSource clip6;
	public AudioSource clip7;

	public float volumeClip1;
	public float volumeClip2;
	public float volumeClip3;
	public float volumeClip4;
	public float volumeClip5;
	public float volumeClip6;
	public float volumeClip7;

	/// <summary>
	/// Only values 1 to 7 bind sources. With 0 no sources are added; above 7 the sources are added
	/// but the switch matches no case, so every clipN field keeps its previous value.
	/// </summary>
	public int numberClip;

	public List<AudioSource> listAudio;


	/// <summary>
	/// Each call adds a fresh set of components, so calling Init twice leaves twice as many
	/// AudioSources on the object, while listAudio holds only the newest set.
	/// </summary>
	public void Init() {
		listAudio = new List<AudioSource>();
		for (int i=0;i<numberClip;i++) {
			listAudio.Add(gameObject.AddComponent<AudioSource>());
		}

		// Each case repeats the previous one and adds one more slot. For example, numberClip 3
		// sets clip1..clip3 from listAudio[0..2] and leaves clip4..clip7 untouched.
		switch (numberClip) {
		case 1: 
			clip1 = listAudio [0];
			clip1.clip = audioclip1;
			clip1.volume = volumeClip1;
			break;

		case 2: 
			clip1 = listAudio [0];
			clip1.clip = audioclip1;
			clip1.volume = volumeClip1;

			clip2 = listAudio [1];
			clip2.clip = audioclip2;
			clip2.volume = volumeClip2;
			break;

		case 3: 
			clip1 = listAudio [0];
			clip1.clip = audioclip1;
			clip1.volume = volumeClip1;

			clip2 = listAudio [1];
			clip2.clip = audioclip2;
			clip2.volume = volumeClip2;

			clip3 = listAudio [2];
			clip3.clip = audioclip3;
			clip3.volume = volumeClip3;
			break;

		case 4: 
			clip1 = listAudio [0];
			clip1.clip = audioclip1;
			clip1.volume = volumeClip1;

			clip2 = listAudio [1];
			clip2.clip = audioclip2;
			clip2.volume = volumeClip2;

			clip3 = listAudio [2];
			clip3.clip = audioclip3;
			clip3.volume = volumeClip3;

			clip4 = listAudio [3];
			clip4.clip = audioclip4;
			clip4.volume = volumeClip4;
			break;

		case 5: 
			clip1 = listAudio [0];
			clip1.clip = audioclip1;
			clip1.volume = volumeClip1;

			clip2 = listAudio [1];
			clip2.clip = audioclip2;
			clip2.volume = volumeClip2;

			clip3 = listAudio [2];
			clip3.clip = audioclip3;
			clip3.volume = volumeClip3;

			clip4 = listAudio [3];
			clip4.clip = audioclip4;
			clip4.volume = volumeClip4;

			clip5 = listAudio [4];
			clip5.clip = audioclip5;
			clip5.volume = volumeClip5;
			break;

		case 6: 
			clip1 = listAudio [0];
			clip1.clip = audioclip1;
			clip1.volume = volumeClip1;

			clip2 = listAudio [1];
			clip2.clip = audioclip2;
			clip2.volume = volumeClip2;

			clip3 = listAudio [2];
			clip3.clip = audioclip3;
			clip3.volume = volumeClip3;

			clip4 = listAudio [3];
			clip4.clip = audioclip4;
			clip4.volume = volumeClip4;

			clip5 = listAudio [4];
			clip5.clip = audioclip5;
			clip5.volume = volumeClip5;

			clip6 = listAudio [5];
			clip6.clip = audioclip6;
			clip6.volume = volumeClip6;
			break;

		case 7: 
			clip1 = listAudio [0];
			clip1.clip = audioclip1;
			clip1.volume = volumeClip1;

			clip2 = listAudio [1];
			clip2.clip = audioclip2;
			clip2.volume = volumeClip2;

			clip3 = listAudio [2];
			clip3.clip = audioclip3;
			clip3.volume = volumeClip3;

			clip4 = listAudio [3];
			clip4.clip = audioclip4;
			clip4.volume = volumeClip4;

			clip5 = listAudio [4];
			clip5.clip = audioclip5;
			clip5.volume = volumeClip5;

			clip6 = listAudio [5];
			clip6.clip = audioclip6;
			clip6.volume = volumeClip6;

			clip7 = listAudio [6];
			clip7.clip = audioclip7;
			clip7.volume = volumeClip7;
			break;
		}


	}
}
