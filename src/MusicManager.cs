using UnityEngine;

/// <summary>
/// Fades the music in linearly from silence over m_fadeTime seconds, then holds full volume.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public float m_fadeTime;
	public float m_curFadeTime;

	public AudioSource m_sound;

	// Use this for initialization
	void Start ()
	{
		m_curFadeTime = 0f;
		m_sound.volume = 0f;
		m_sound.Play();
	}
	
	// Update is called once per frame
	void Update () {
		m_curFadeTime += Time.deltaTime;

		// With m_fadeTime 4, after 2 seconds the volume is 0.5.
		float volume = m_curFadeTime / m_fadeTime;

		if (volume > 1)
			volume = 1;

		m_sound.volume = volume;
	}
}
