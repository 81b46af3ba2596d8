/*
 * Plays one clip picked at random from m_ClipsToRandomize, once, when the object starts, through
 * the required AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent( typeof(AudioSource) )]
public class Helper_AudioRandomiser : MonoBehaviour
{
	[SerializeField]
	private List<AudioClip> m_ClipsToRandomize;
	private AudioSource m_AudioSource;

	// Use this for initialization
	void Start ()
	{
		m_AudioSource = GetComponent<AudioSource> ();
		// The integer Random.Range excludes its upper bound, so the index stays inside the list.
		m_AudioSource.PlayOneShot (m_ClipsToRandomize [UnityEngine.Random.Range (0, m_ClipsToRandomize.Count)]);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
