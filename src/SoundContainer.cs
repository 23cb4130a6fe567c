using UnityEngine;

/// <summary>
/// Plays one randomly chosen clip from its list on a shared AudioSource.
/// </summary>
public class SoundContainer : MonoBehaviour
{
	public AudioClip[] m_sounds;
	public int m_curSound;

	public AudioSource m_source;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void GenerateSound()
	{
		Debug.Log ("GSGSGSGSGSGSGSGSGSG");
		// The int overload excludes the upper bound, so every clip index can be picked; an empty
		// array makes this throw.
		m_curSound = Random.Range(0, m_sounds.Length);

		m_source.clip = m_sounds[m_curSound];

		// Stopping first restarts the source even if the same clip was already playing.
		if (m_source.isPlaying)
			m_source.Stop();
		m_source.Play();
	}
}
