/*
 * A red flash over the victim. After SetActive(true) its alpha fades from 0.75 to 0 over
 * m_blinkTime, then the timer resets and the image stays transparent. With m_blinkTime 0.5, it is
 * at 0.375 after 0.25 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictimBlink : MonoBehaviour
{
	public Image m_image;
	public float m_blinkTime;
	public float m_curBlinkTime;

	public bool m_isActive;

	// Use this for initialization
	void Start ()
	{
		m_curBlinkTime = m_blinkTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_isActive)
		{
			m_curBlinkTime -= Time.deltaTime;
			
			m_image.color = new Color (1f, 0f, 0f, m_curBlinkTime / m_blinkTime * 0.75f);
			
			if (m_curBlinkTime <= 0f)
			{
				m_curBlinkTime = m_blinkTime;
				m_isActive = false;
			}
		}
		else
		{
			m_image.color = new Color(1f, 0f, 0f, 0f);
		}
	}

	public void SetActive(bool _b)
	{
		m_isActive = _b;
	}
}
