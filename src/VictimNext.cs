/*
 * An overlay that fades a white image from opaque to transparent over m_fadeTime once
 * Activate(true) is called. Activate also turns its GameObject on or off, so the fade runs only
 * while the overlay is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictimNext : MonoBehaviour
{
	public Image m_image;
	public float m_fadeTime;
	public float m_curfadeTime;

	public bool m_isActive;
	public int m_fadeDirection = 1;

	// Use this for initialization
	void Start ()
	{
		m_curfadeTime = m_fadeTime;
		m_fadeDirection = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_isActive)
		{
			m_curfadeTime -= Time.deltaTime;
			
			m_image.color = new Color (1f, 1f, 1f, m_curfadeTime / m_fadeTime);
			
			if (m_curfadeTime <= 0f)
			{
				m_curfadeTime = 0f;
				m_isActive = false;
			}
		}
		else
		{
			m_image.color = new Color(1f, 0f, 0f, 0f);
		}
	}

	public void Activate(bool _b)
	{
		m_isActive = _b;
		if (_b)
		{
			// Restarting from the full fade time lets the overlay be shown again after an earlier
			// fade has ended.
			m_curfadeTime = m_fadeTime;
			m_fadeDirection = 1;
		}
		gameObject.SetActive(_b);
	}
}
