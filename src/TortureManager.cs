/*
 * Runs the game's flow as a state machine advanced in Update. A title fades in and out, then a
 * black overlay fades, and play then waits in Choose. A click on a body part calls
 * Victim.OnDamage, which moves play to Torture; when its timer runs out play moves to Feedback,
 * and the active Feedback calls OnFeedbackEnd to return to Choose or bring in the next victim.
 * Release waits out m_releaseTime and then calls OnRelease. An executioner sanity at or below 0 or
 * above 200 leads to GameOver, and after m_gameOverTimer runs out, to End.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TortureTool
{
	Acid, Cigarette, Cuiller, Electricity, Eteau, Hammer, Perceuse, Pince, Scalpel, None
}

public enum TortureState
{
	FadeTitle, FadeBlack, Choose, Torture, Feedback, Release, Pause, GameOver, End
}

public class TortureManager : MonoBehaviour
{
	public TortureState m_state;
	
	public Text m_textTitle;
	public Image m_blackFade;
	
	public float m_fadeOutTimeTitle;
	public AnimationCurve m_fadeTitleCurve;
	public float m_curFadeOutTimeTitle;
	public int m_curFadeTitleDir = 1;
	
	public float m_fadeOutTimeBlack;
	public float m_curFadeOutTimeBlack;
	public AnimationCurve m_fadeBlackCurve;
	
	public Canvas m_canvasBg;
	public Canvas m_canvasFrames;

	public Text m_textExecutioner;
	public Text m_textVictim;

	public Victim m_curVictim;
	public Executioner m_executioner;
	
	public float m_curTortureTime;
	public float m_curFeedbackTime;

	public float m_releaseTime;
	public float m_curReleaseTime;

	[Range(1f, 100f)]
	public float m_victimHealthMin;
	[Range(1f, 100f)]
	public float m_victimHealthMax;

	public float m_executionerBaseInc;
	[Range(1f, 100f)]
	public float m_executionerRatio;

	public TortureTool m_activeToolType;
	public ButtonTool m_activeTool;

	public GameObject m_canvasEnd;

	public Text m_endText;

	/// <summary>
	/// Seconds spent in GameOver before End shows the ending screen; the countdown is reset on
	/// entering GameOver.
	/// </summary>
	public float m_gameOverTimer = 2f;
	public float m_curGameOverTimer;

	// Use this for initialization
	void Start ()
	{
		m_curFadeOutTimeTitle = 0f;
		m_curFadeOutTimeBlack = 0f;

		m_blackFade.gameObject.SetActive(true);

		m_curGameOverTimer = m_gameOverTimer;

		// The first victim is generated before the fades, so it is ready when SetState(FadeBlack)
		// makes it visible.
		NextVictim();
	}

	// Update is called once per frame
	void Update ()
	{
		switch (m_state)
		{
		case TortureState.FadeTitle:
			// The timer rises while the direction is +1, then falls once the direction flips to
			// -1. Abs keeps perc in 0..1. With m_fadeOutTimeTitle = 2, perc goes 0→1 over two
			// seconds and back to 0 over the next two, and the fade ends when the timer drops
			// below 0.
			m_curFadeOutTimeTitle += Time.deltaTime * m_curFadeTitleDir;
			float perc = Mathf.Abs(m_curFadeOutTimeTitle) / m_fadeOutTimeTitle;
			float a = m_fadeTitleCurve.Evaluate(perc);
			m_textTitle.color = new Color(255, 255, 255, a);
			if (m_curFadeOutTimeTitle >= m_fadeOutTimeTitle)
			{
				m_curFadeTitleDir = -1;
			}
			else if (m_curFadeOutTimeTitle < 0)
			{
				SetState(TortureState.FadeBlack);
			}
			break;
		case TortureState.FadeBlack:
			m_curFadeOutTimeBlack += Time.deltaTime;
			perc = m_curFadeOutTimeBlack / m_fadeOutTimeBlack;
			a = m_fadeBlackCurve.Evaluate(perc);
			m_blackFade.color = new Color(0, 0, 0, a);
			// The timer is zeroed so that a later return to FadeBlack starts from the beginning.
			if (m_curFadeOutTimeBlack >= m_fadeOutTimeBlack)
			{
				m_curFadeOutTimeBlack = 0f;
				SetState(TortureState.Choose);
			}
			break;
		case TortureState.Choose:
			break;
		case TortureState.Torture:
			// Counts down whatever value m_curTortureTime holds; once it reaches zero, play moves
			// to Feedback.
			m_curTortureTime -= Time.deltaTime;
			if (m_curTortureTime <= 0f)
			{
				SetState(TortureState.Feedback);
			}
			break;
		// Update does nothing in this state; play leaves it only when a Feedback calls
		// OnFeedbackEnd.
		case TortureState.Feedback:
			break;
		case TortureState.Release:
			m_curReleaseTime += Time.deltaTime;
			if (m_curReleaseTime >= m_releaseTime) {
				OnRelease ();
			}
			break;
		case TortureState.Pause:
			break;
		case TortureState.GameOver:
			m_curGameOverTimer -= Time.deltaTime;
			if (m_curGameOverTimer <= 0f) {
				SetState (TortureState.End);
			}
			break;
		case TortureState.End:
			break;
		}
	}

	public void OnFeedbackEnd(Feedback _f)
	{
		Debug.Log("********END OF FEEDBACK !");

		// The sanity limits are checked before anything else, so a run that has gone too far ends
		// here whatever the feedback type. For example, sanity 205 or -3 goes to GameOver.
		// OnRelease and NextVictim use the same check.
		if (m_executioner.m_sanity <= 0f || m_executioner.m_sanity > 200f)
		{
			SetState(TortureState.GameOver);
		}
		else if (_f.m_type == FeedbackType.VictimNext)
		{
			NextVictim();
		}
		else if (_f.m_type == FeedbackType.VictimDamage)
		{
			SetState (TortureState.Choose);
		}
	}
	
	public void OnEnd()
	{
		// The game ends only outside the sanity range, so anything not at or below 0 here is above
		// 200.
		if (m_executioner.m_sanity <= 0f)
			m_endText.text = "Your Executioner commited suicided: he could not take more of this.";
		else
			m_endText.text = "Your Executioner killed you: your softness made him think you were a treator.";
		m_canvasEnd.SetActive (true);

	}
	
	public void OnVictimDead()
	{
		m_executioner.OnNewVictim (false);
	}

	public void OnRelease()
	{
		// Called from Update when the release timer runs out. A new victim is created only while
		// sanity is still within range.
		if (m_executioner.m_sanity <= 0f || m_executioner.m_sanity > 200f)
		{
			SetState(TortureState.GameOver);
		}
		else
		{
			m_executioner.OnNewVictim (true);
			NextVictim ();
			SetState (TortureState.Choose);
		}
	}

	public void NextVictim()
	{
		if (m_executioner.m_sanity <= 0f || m_executioner.m_sanity > 200f)
		{
			SetState(TortureState.GameOver);
		}
		else
		{
			m_curVictim.CreateRandomVictom ();
		}
	}

	/// <summary>
	/// Called with no button, or a null one, to clear the active tool. RefreshTools(None) then
	/// clears the flag on every button whose tool is not None.
	/// </summary>
	public void SetActiveTool(ButtonTool _nTool = null)
	{
		// This uses Unity's bool conversion of objects, which is false for null and for destroyed
		// objects.
		if (_nTool)
		{
			m_activeTool = _nTool;
			RefreshTools(m_activeTool.m_tool);
		}
		else
		{
			m_activeTool = null;
			RefreshTools(TortureTool.None);
		}
	}
	
	public void RefreshTools(TortureTool _selectedTool)
	{
		// Every object tagged "Tool" must have a ButtonTool component. Buttons that share the
		// selected tool type keep their flag, and all others are cleared.
		GameObject[] tools = GameObject.FindGameObjectsWithTag("Tool");
		foreach (GameObject tool in tools)
		{
			ButtonTool bt = tool.GetComponent<ButtonTool>();
			if (bt.m_tool != _selectedTool)
			{
				bt.m_isSelected = false;
			}
		}
	}

	/// <summary>
	/// Sets the state, then runs any entry action: FadeBlack shows the victim and executioner,
	/// GameOver restarts its timer, Release zeroes the release timer, and End fills in and shows
	/// the ending screen.
	/// </summary>
	public void SetState(TortureState _nState)
	{
		m_state = _nState;
		switch (m_state)
		{
		case TortureState.FadeBlack:
				m_curVictim.gameObject.SetActive(true);
				m_executioner.gameObject.SetActive(true);
				break;
			case TortureState.Choose:
					break;
			case TortureState.Torture:
					break;
			case TortureState.Feedback:
					break;
			case TortureState.Pause:
					break;
			case TortureState.GameOver:
			m_curGameOverTimer = m_gameOverTimer;
					break;
			case TortureState.Release:
			m_curReleaseTime = 0f;
					break;
			case TortureState.End:
					OnEnd();
					break;
		}
	}

	public void OnAgain()
	{
		Debug.Log ("Again !");
		// A restart reloads the current scene, so every component starts again from its scene
		// values.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void OnQuit()
	{
		Debug.Log ("quit...");
		Application.Quit ();
	}
}
