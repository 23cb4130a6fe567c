/*
 * Shows one clickable body region: each frame it tints a UI image by hover state or health band,
 * and a click spends the selected tool's damage on it, plays the tool's three sound containers and
 * passes the damage on to the owning Victim.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyPart : MonoBehaviour
{
	public float m_health;

	public Vector3 m_rgbLow;
	public Vector3 m_rgbHigh;
	public Vector3 m_rgbMedium;
	public Vector3 m_rgbSelected;
	public Image m_image;
	public Victim m_victim;
	
	public bool m_isSelected;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_isSelected)
		{
			// Hover wins over every health band; the colour vectors hold 0–255 channels, divided
			// by 255 for Unity's 0–1 Color.
			m_image.color = new Color(m_rgbSelected.x / 255f, m_rgbSelected.y / 255f, m_rgbSelected.z / 255f);
		}
		else if (m_health >= 100f)
		{
			m_image.color = Color.white;
		} 
		else if (m_health >= 75f)
		{
			m_image.color = new Color(m_rgbLow.x / 255f, m_rgbLow.y / 255f, m_rgbLow.z / 255f);
		}
		else if (m_health >= 50f)
		{
			m_image.color = new Color(m_rgbMedium.x / 255f, m_rgbMedium.y / 255f, m_rgbMedium.z / 255f);
		}
		else if (m_health >= 25f)
		{
			m_image.color = new Color(m_rgbHigh.x / 255f, m_rgbHigh.y / 255f, m_rgbHigh.z / 255f);
		}
		else if (m_health >= 0f)
		{
			m_image.color = new Color(m_rgbHigh.x / 255f, m_rgbHigh.y / 255f, m_rgbHigh.z / 255f);
		}
	}

	public void OnClick()
	{
		// Clicks do nothing once the game is over, when this part has no health left, or when no
		// tool is selected.
		if (m_victim.m_manager.m_state != TortureState.GameOver && m_health > 0f && m_victim.m_manager.m_activeTool != null)
		{
			float dmg = m_victim.m_manager.m_activeTool.m_damage;

			m_health -= dmg;
			if (m_health < 0f)
			{
				// Passes on only the health the part really had: at health 20 and damage 30,
				// health becomes -10 and dmg becomes 30 + (-10) = 20.
				dmg += m_health;
			}
			Debug.Log("SSSSSSSSSSSSSSSSSSSSSSSSSSSSSS");
			m_victim.m_manager.m_activeTool.m_containerTool.GenerateSound();
			m_victim.m_manager.m_activeTool.m_containerGore.GenerateSound();
			m_victim.m_manager.m_activeTool.m_containerVoice.GenerateSound();
			m_victim.OnDamage(dmg);
		}
	}

	public void OnMouseEnter()
	{
		m_isSelected = true;
	}

	public void OnMouseExit()
	{
		m_isSelected = false;
	}
}
