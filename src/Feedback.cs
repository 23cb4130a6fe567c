/*
 * A single feedback reaction: it picks a random line of text and a random sound, shows and plays
 * them while active, and tells the manager when it is finished. A feedback that has no sounds
 * finishes on the frame after activation. A feedback with sounds finishes once its sound stops
 * playing.
 */
using UnityEngine;
using UnityEngine.UI;

public enum FeedbackType
{
	Victim, VictimNext, VictimDamage, Executioner, ExecutionerMental
}

public class Feedback : MonoBehaviour
{
		public FeedbackType m_type;
	
		public string[] m_texts;
		public int m_curText;
		public Text m_textObj;
	
		public int m_curSound;
		public AudioSource[] m_sounds;
		public bool m_isActive;
		public bool m_isDone;
	
		public TortureManager m_manager;

		// Use this for initialization
		void Start ()
		{
				m_manager = GameObject.FindGameObjectWithTag ("TortureManager").GetComponent<TortureManager> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (m_isActive) {
						// A value of -1 here means no sound was picked, so nothing is waited on.
						if (m_curSound != -1) {
								if (!m_sounds [m_curSound].isPlaying && !m_isDone) {
										m_isDone = true;
										// This call lets the manager decide what comes next, such
										// as another choice or the next victim, before this
										// feedback switches itself off.
										m_manager.OnFeedbackEnd (this);
										Activate (false);
								}
						} else {
								m_isDone = true;
								m_manager.OnFeedbackEnd (this);
								Activate (false);
						}
				}
		}

		public void GenerateFeedback ()
		{
				// The integer Random.Range leaves out its upper bound, so it returns a valid index
				// from 0 to Length - 1.
				m_curText = Random.Range (0, m_texts.Length);
				m_curSound = -1;

				if (m_sounds.Length > 0)
						m_curSound = Random.Range (0, m_sounds.Length);
		}

		public void Activate (bool _b)
		{
				m_isActive = _b;
				m_isDone = false;
				if (_b) {
						// Must run after GenerateFeedback, because that is where the text and
						// sound indices are chosen.
						if (m_curText != -1)
								m_textObj.text = m_texts [m_curText];
						if (m_curSound != -1)
								m_sounds [m_curSound].Play ();

						m_textObj.gameObject.SetActive (true);
				} else {
						// When deactivated, the sound is cut off but the text object stays
						// visible.
						if (m_curSound != -1)
								m_sounds [m_curSound].Stop ();
				}
		}
}
