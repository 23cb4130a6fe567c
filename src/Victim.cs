/*
 * Runs the current victim. Each frame Update works out the health ratio m_curHealth / m_health,
 * turns on one of four portrait stages in the chosen portrait set, and picks the matching
 * Feedback. It plays that feedback when a hit has been flagged. OnDamage (from BodyPart) applies a
 * hit, lowers the executioner's sanity and puts the manager into Torture. OnRelease raises sanity
 * and puts the manager into Release. CreateRandomVictom, called by the manager, rolls a new victim
 * and resets the six body parts.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Sexe
{
	Masculin, Feminin
}

public class Victim : MonoBehaviour
{
	public Sexe m_sexe;
	
	public TortureManager m_manager;
	/// <summary>
	/// Points at one of the four portrait arrays, chosen in CreateRandomVictom. Each array needs at
	/// least four entries, one for each health stage.
	/// </summary>
	public GameObject[] m_curPortraitGo;
	public Text m_text;

	public float m_health;
	public float m_curHealth;

	public bool m_needFeedback;
	public Feedback m_curFeedback;
	public Feedback m_feedback1;
	public Feedback m_feedback2;
	public Feedback m_feedback3;
	public Feedback m_feedback4;
	public Feedback m_feedbackNext;

	[Range(1, 4)]
	public int m_victimeNb;

	public BodyPart m_armLeft;
	public float m_armLeftHealth;
	public BodyPart m_armRight;
	public float m_armRightHealth;
	public BodyPart m_legLeft;
	public float m_legLeftHealth;
	public BodyPart m_legRight;
	public float m_legRightHealth;
	public BodyPart m_torso;
	public float m_torsoHealth;
	public BodyPart m_head;
	public float m_headHealth;

	public GameObject m_portrait1Go;
	public GameObject[] m_portraits1;
	public GameObject m_portrait2Go;
	public GameObject[] m_portraits2;
	public GameObject m_portrait3Go;
	public GameObject[] m_portraits3;
	public GameObject m_portrait4Go;
	public GameObject[] m_portraits4;
	public int m_curPortrait;

	public VictimBlink m_blink;
	public VictimNext m_nextDead;
	public VictimNext m_nextSaved;
	public Text m_textDescription;

	// Use this for initialization
	void Start ()
	{
		m_manager = GameObject.FindGameObjectWithTag("TortureManager").GetComponent<TortureManager>();
		// Hides the hit flash and the death overlay when the scene starts.
		m_blink.SetActive (false);
		m_nextDead.Activate (false);
	}

	// Update is called once per frame
	void Update ()
	{
		// For example, with m_health 80 and m_curHealth 50 the ratio is 0.625, which falls in the
		// 0.6 band and selects stage 1 and m_feedback2.
		if (m_curHealth / m_health >= 0.95f)
		{
				m_curPortraitGo[0].SetActive(true);
				m_curPortraitGo[1].SetActive(false);
				m_curPortraitGo[2].SetActive(false);
				m_curPortraitGo[3].SetActive(false);
				m_curPortrait = 0;
				m_curFeedback = m_feedback1;
		}
		else if (m_curHealth / m_health >= 0.6f)
		{
				m_curPortraitGo[0].SetActive(false);
				m_curPortraitGo[1].SetActive(true);
				m_curPortraitGo[2].SetActive(false);
				m_curPortraitGo[3].SetActive(false);
				m_curPortrait = 1;
				m_curFeedback = m_feedback2;
		}
		else if (m_curHealth / m_health >= 0.3f)
		{
				m_curPortraitGo[0].SetActive(false);
				m_curPortraitGo[1].SetActive(false);
				m_curPortraitGo[2].SetActive(true);
				m_curPortraitGo[3].SetActive(false);
				m_curPortrait = 2;
				m_curFeedback = m_feedback3;
		}
		else if (m_curHealth / m_health >= 0f)
		{
				m_curPortraitGo[0].SetActive(false);
				m_curPortraitGo[1].SetActive(false);
				m_curPortraitGo[2].SetActive(false);
				m_curPortraitGo[3].SetActive(true);
				m_curPortrait = 3;
				m_curFeedback = m_feedback4;
		}
		else
		{
			Debug.Log("Victim - I'm dead mofo!");
			m_nextDead.Activate(true);
			m_curFeedback = m_feedbackNext;
			m_manager.OnVictimDead();
		}

		// The feedback is played here rather than in OnDamage, so its stage reflects health after
		// the hit. A hit that takes the ratio from 0.65 to 0.55 plays m_feedback3, not
		// m_feedback2.
		if (m_needFeedback)
		{
			m_needFeedback = false;
			Debug.Log ("Generating Feedback "+m_curFeedback.m_type);
			m_curFeedback.GenerateFeedback();
			m_curFeedback.Activate(true);
		}

		// These fields copy each part's health every frame so the values can be seen on the
		// victim.
		m_legLeftHealth = m_legLeft.m_health;
		m_legRightHealth = m_legRight.m_health;
		m_armLeftHealth = m_armLeft.m_health;
		m_armRightHealth = m_armRight.m_health;
		m_torsoHealth = m_torso.m_health;
		m_headHealth = m_head.m_health;
	}

	public void OnDamage(float _dmg)
	{
			Debug.Log ("Victim takes " + _dmg + " damages!");
			m_curHealth -= _dmg;
			m_blink.SetActive (true);
		m_needFeedback = true;

		// Sanity drops by the damage scaled by m_executionerRatio percent. With 30 damage and a
		// ratio of 50, sanity falls by 15.
		m_manager.m_executioner.m_sanity -= _dmg * m_manager.m_executionerRatio/100f;
		// Needs an active tool; BodyPart.OnClick calls this only when one is set.
		m_textDescription.text = m_manager.m_activeTool.m_text;

		m_manager.SetState (TortureState.Torture);
	}

	public void OnRelease()
	{
		if (m_manager.m_state != TortureState.GameOver)
		{
			Debug.Log ("Victim Released : )");
			m_nextSaved.Activate (true);
			// The gain grows with remaining health: the base increment times 1 plus the health
			// ratio. With a base of 20 and 40 of 80 health left, the gain is 20 × 1.5 = 30; at
			// full health it would be 40.
			m_manager.m_executioner.m_sanity += m_manager.m_executionerBaseInc * (1 + (m_curHealth / m_health));
			m_manager.SetState (TortureState.Release);
		}
	}

	public void CreateRandomVictom()
	{
		// The integer Random.Range leaves out its upper bound, so r is 0 or 1; in the same way the
		// next roll gives 1 to 4.
		int r = Random.Range (0, 2);
		if (r == 0)
			m_sexe = Sexe.Masculin;
		else
			m_sexe = Sexe.Feminin;

		m_victimeNb = Random.Range(1, 5);
		// The float Random.Range includes both ends, so health can equal either inspector limit.
		m_health = Random.Range(m_manager.m_victimHealthMin, m_manager.m_victimHealthMax);
		m_curHealth = m_health;

		// Each case hides the three other portrait roots and shows the chosen one. It puts every
		// set back to its first stage and points m_curPortraitGo at the chosen set so Update
		// drives it. A roll of 1 takes the default case.
		switch (m_victimeNb) {
				case 2:
						m_portrait1Go.SetActive (false);
						m_portraits1 [0].SetActive (true);
						m_portraits1 [1].SetActive (false);
						m_portraits1 [2].SetActive (false);
						m_portraits1 [3].SetActive (false);
						m_curPortraitGo = m_portraits2;
						m_portrait2Go.SetActive (true);
						m_portraits2 [0].SetActive (true);
						m_portraits2 [1].SetActive (false);
						m_portraits2 [2].SetActive (false);
						m_portraits2 [3].SetActive (false);
						m_portrait3Go.SetActive (false);
						m_portraits3 [0].SetActive (true);
						m_portraits3 [1].SetActive (false);
						m_portraits3 [2].SetActive (false);
						m_portraits3 [3].SetActive (false);
						m_portrait4Go.SetActive (false);
						m_portraits4 [0].SetActive (true);
						m_portraits4 [1].SetActive (false);
						m_portraits4 [2].SetActive (false);
						m_portraits4 [3].SetActive (false);
						break;
				case 3:
						m_portrait1Go.SetActive (false);
						m_portraits1 [0].SetActive (true);
						m_portraits1 [1].SetActive (false);
						m_portraits1 [2].SetActive (false);
						m_portraits1 [3].SetActive (false);
						m_portrait2Go.SetActive (false);
						m_portraits2 [0].SetActive (true);
						m_portraits2 [1].SetActive (false);
						m_portraits2 [2].SetActive (false);
						m_portraits2 [3].SetActive (false);
						m_curPortraitGo = m_portraits3;
						m_portrait3Go.SetActive (true);
						m_portraits3 [0].SetActive (true);
						m_portraits3 [1].SetActive (false);
						m_portraits3 [2].SetActive (false);
						m_portraits3 [3].SetActive (false);
						m_portrait4Go.SetActive (false);
						m_portraits4 [0].SetActive (true);
						m_portraits4 [1].SetActive (false);
						m_portraits4 [2].SetActive (false);
						m_portraits4 [3].SetActive (false);
						break;
				case 4:
						m_portrait1Go.SetActive (false);
						m_portraits1 [0].SetActive (true);
						m_portraits1 [1].SetActive (false);
						m_portraits1 [2].SetActive (false);
						m_portraits1 [3].SetActive (false);
						m_portrait2Go.SetActive (false);
						m_portraits2 [0].SetActive (true);
						m_portraits2 [1].SetActive (false);
						m_portraits2 [2].SetActive (false);
						m_portraits2 [3].SetActive (false);
						m_portrait3Go.SetActive (false);
						m_portraits3 [0].SetActive (true);
						m_portraits3 [1].SetActive (false);
						m_portraits3 [2].SetActive (false);
						m_portraits3 [3].SetActive (false);
						m_curPortraitGo = m_portraits4;
						m_portrait4Go.SetActive (true);
						m_portraits4 [0].SetActive (true);
						m_portraits4 [1].SetActive (false);
						m_portraits4 [2].SetActive (false);
						m_portraits4 [3].SetActive (false);
						break;
				default:
						m_curPortraitGo = m_portraits1;
						m_portrait1Go.SetActive (true);
						m_portraits1 [0].SetActive (true);
						m_portraits1 [1].SetActive (false);
						m_portraits1 [2].SetActive (false);
						m_portraits1 [3].SetActive (false);
						m_portrait2Go.SetActive (false);
						m_portraits2 [0].SetActive (true);
						m_portraits2 [1].SetActive (false);
						m_portraits2 [2].SetActive (false);
						m_portraits2 [3].SetActive (false);
						m_portrait3Go.SetActive (false);
						m_portraits3 [0].SetActive (true);
						m_portraits3 [1].SetActive (false);
						m_portraits3 [2].SetActive (false);
						m_portraits3 [3].SetActive (false);
						m_portrait4Go.SetActive (false);
						m_portraits4 [0].SetActive (true);
						m_portraits4 [1].SetActive (false);
						m_portraits4 [2].SetActive (false);
						m_portraits4 [3].SetActive (false);
						break;
		}

		// Resets the parts after the portraits, so the new victim starts with all six regions
		// whole and none highlighted.
		ResetBody();
	}
	
	public void ResetBody()
	{
		m_legLeft.m_health = 100f;
		m_legLeft.m_isSelected = false;
		m_legRight.m_health = 100f;
		m_legRight.m_isSelected = false;
		m_armRight.m_health = 100f;
		m_armRight.m_isSelected = false;
		m_armLeft.m_health = 100f;
		m_armLeft.m_isSelected = false;
		m_torso.m_health = 100f;
		m_torso.m_isSelected = false;
		m_head.m_health = 100f;
		m_head.m_isSelected = false;
	}
}
