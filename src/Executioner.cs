/*
 * Shows the executioner's state of mind from m_sanity, which the victim and manager change from
 * outside. Every frame Update picks one band and turns on exactly one of nine portraits, and in
 * some bands also one of three backgrounds. The manager reads m_sanity to decide when the game
 * ends, which happens when it is at or below 0 or above 200.
 */
using UnityEngine;
using UnityEngine.UI;

public class Executioner : MonoBehaviour
{
	public TortureManager m_manager;
	/// <summary>
	/// Starts mid-range. Victim.OnDamage lowers it and Victim.OnRelease raises it.
	/// </summary>
	public float m_sanity = 100f;
	public GameObject[] m_portraits;
	public GameObject m_bgGood;
	public GameObject m_bgNeutral;
	public GameObject m_bgBad;
	public Text m_text;

	// Use this for initialization
	void Start ()
	{
		// Looks up the manager by tag when the scene starts, replacing any reference set in the
		// inspector.
		m_manager = GameObject.FindGameObjectWithTag("TortureManager").GetComponent<TortureManager>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The bands are checked from the top down, so the first threshold met wins; at sanity 130,
		// for example, the check fails at 200, 175 and 150 and matches at 125, which shows
		// portrait 3.
		if (m_sanity >= 200f)
		{
			m_portraits[0].SetActive(true);
			m_portraits[1].SetActive(false);
			m_portraits[2].SetActive(false);
			m_portraits[3].SetActive(false);
			m_portraits[4].SetActive(false);
			m_portraits[5].SetActive(false);
			m_portraits[6].SetActive(false);
			m_portraits[7].SetActive(false);
			m_portraits[8].SetActive(false);
			m_portraits[8].SetActive(false);
		}
		else if (m_sanity >= 175f)
		{
			m_portraits[0].SetActive(false);
			m_portraits[1].SetActive(true);
			m_portraits[2].SetActive(false);
			m_portraits[3].SetActive(false);
			m_portraits[4].SetActive(false);
			m_portraits[5].SetActive(false);
			m_portraits[6].SetActive(false);
			m_portraits[7].SetActive(false);
			m_portraits[8].SetActive(false);
		}
		else if (m_sanity >= 150f)
		{
			m_portraits[0].SetActive(false);
			m_portraits[1].SetActive(false);
			m_portraits[2].SetActive(true);
			m_portraits[3].SetActive(false);
			m_portraits[4].SetActive(false);
			m_portraits[5].SetActive(false);
			m_portraits[6].SetActive(false);
			m_portraits[7].SetActive(false);
			m_portraits[8].SetActive(false);
		}
		else if (m_sanity >= 125f)
		{
			m_portraits[0].SetActive(false);
			m_portraits[1].SetActive(false);
			m_portraits[2].SetActive(false);
			m_portraits[3].SetActive(true);
			m_portraits[4].SetActive(false);
			m_portraits[5].SetActive(false);
			m_portraits[6].SetActive(false);
			m_portraits[7].SetActive(false);
			m_portraits[8].SetActive(false);

			// Only the bands at 125, 75 and 50 set the backgrounds: 125 and up to 150 shows the
			// good one, 75 to 125 the neutral one, and 50 to 75 the bad one. In every other band
			// the last background chosen stays on.
			m_bgGood.SetActive(true);
			m_bgNeutral.SetActive(false);
			m_bgBad.SetActive(false);
		}
		else if (m_sanity >= 75f)
		{
			m_portraits[0].SetActive(false);
			m_portraits[1].SetActive(false);
			m_portraits[2].SetActive(false);
			m_portraits[3].SetActive(false);
			m_portraits[4].SetActive(true);
			m_portraits[5].SetActive(false);
			m_portraits[6].SetActive(false);
			m_portraits[7].SetActive(false);
			m_portraits[8].SetActive(false);

			m_bgGood.SetActive(false);
			m_bgNeutral.SetActive(true);
			m_bgBad.SetActive(false);
		}
		else if (m_sanity >= 50f)
		{
			m_portraits[0].SetActive(false);
			m_portraits[1].SetActive(false);
			m_portraits[2].SetActive(false);
			m_portraits[3].SetActive(false);
			m_portraits[4].SetActive(false);
			m_portraits[5].SetActive(true);
			m_portraits[6].SetActive(false);
			m_portraits[7].SetActive(false);
			m_portraits[8].SetActive(false);

			m_bgGood.SetActive(false);
			m_bgNeutral.SetActive(false);
			m_bgBad.SetActive(true);
		}
		else if (m_sanity >= 25f)
		{
			m_portraits[0].SetActive(false);
			m_portraits[1].SetActive(false);
			m_portraits[2].SetActive(false);
			m_portraits[3].SetActive(false);
			m_portraits[4].SetActive(false);
			m_portraits[5].SetActive(false);
			m_portraits[6].SetActive(true);
			m_portraits[7].SetActive(false);
			m_portraits[8].SetActive(false);
		}
		else if (m_sanity >= 0f)
		{
			m_portraits[0].SetActive(false);
			m_portraits[1].SetActive(false);
			m_portraits[2].SetActive(false);
			m_portraits[3].SetActive(false);
			m_portraits[4].SetActive(false);
			m_portraits[5].SetActive(false);
			m_portraits[6].SetActive(false);
			m_portraits[7].SetActive(true);
			m_portraits[8].SetActive(false);
		}
		else
		{
			m_portraits[0].SetActive(false);
			m_portraits[1].SetActive(false);
			m_portraits[2].SetActive(false);
			m_portraits[3].SetActive(false);
			m_portraits[4].SetActive(false);
			m_portraits[5].SetActive(false);
			m_portraits[6].SetActive(false);
			m_portraits[7].SetActive(false);
			m_portraits[8].SetActive(true);
			Debug.Log("Executioner - I'm dead mofo!");
		}
	}

	public void OnNewVictim(bool _released)
	{
	
	}
}
