// Does the Unity player's part for the stand-in engine: builds level 0 in code, as Unity's
// inspector would have wired the scene. Art is blank placeholders, sounds are placeholder clips of
// about a second and texts are plain placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	public static TortureManager s_manager;
	public static MusicManager s_music;

	/// <summary>
	/// Runs inside Application.LoadLevel after the object list is cleared; each object made here
	/// joins that list, and creation order is the order in which the frame step calls Start and
	/// Update, so the manager comes first. Objects created inactive get no Start until something
	/// activates them.
	/// </summary>
	public static void Build()
	{
		TortureManager tm = New<TortureManager>(true);
		s_manager = tm;
		// The tag lets FindGameObjectWithTag locate the manager in a rebuilt scene.
		tm.gameObject.tag = "TortureManager";
		tm.m_textTitle = New<Text>(true);
		tm.m_textTitle.text = "[title]";
		// The title starts fully transparent; with the 0-to-1 linear curve over 1 second, the
		// tests expect alpha 0.5 after half a second.
		tm.m_textTitle.color = new Color(1f, 1f, 1f, 0f);
		// Opaque but inactive, so the host reports its alpha as 0 until it is shown.
		tm.m_blackFade = New<Image>(false);
		tm.m_blackFade.color = new Color(0f, 0f, 0f, 1f);
		tm.m_fadeOutTimeTitle = 1f;
		tm.m_fadeTitleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		tm.m_fadeOutTimeBlack = 2f;
		tm.m_fadeBlackCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
		tm.m_victimHealthMin = 60f;
		tm.m_victimHealthMax = 100f;
		tm.m_executionerBaseInc = 40f;
		tm.m_executionerRatio = 50f;
		tm.m_releaseTime = 1f;
		tm.m_gameOverTimer = 2f;
		// The end text sits on the canvas object, so it appears and hides with it.
		tm.m_canvasEnd = New<Canvas>(false).gameObject;
		tm.m_endText = tm.m_canvasEnd.AddComponent<Text>();

		s_music = New<MusicManager>(true);
		s_music.m_sound = Sound(s_music.gameObject);
		s_music.m_fadeTime = 4f;

		Executioner ex = New<Executioner>(false);
		tm.m_executioner = ex;
		// Nine executioner portraits and three single backgrounds, all hidden until a script
		// activates one.
		ex.m_portraits = Hidden(9);
		ex.m_bgGood = Hidden(1)[0];
		ex.m_bgNeutral = Hidden(1)[0];
		ex.m_bgBad = Hidden(1)[0];

		Victim v = New<Victim>(false);
		tm.m_curVictim = v;
		v.m_manager = tm;
		// Four portrait sets, each with four faces.
		v.m_portrait1Go = Hidden(1)[0];
		v.m_portraits1 = Hidden(4);
		v.m_portrait2Go = Hidden(1)[0];
		v.m_portraits2 = Hidden(4);
		v.m_portrait3Go = Hidden(1)[0];
		v.m_portraits3 = Hidden(4);
		v.m_portrait4Go = Hidden(1)[0];
		v.m_portraits4 = Hidden(4);
		// Six parts, each starting at 100 health.
		v.m_armLeft = Part(v);
		v.m_armRight = Part(v);
		v.m_legLeft = Part(v);
		v.m_legRight = Part(v);
		v.m_torso = Part(v);
		v.m_head = Part(v);
		v.m_blink = New<VictimBlink>(true);
		v.m_blink.m_image = v.m_blink.gameObject.AddComponent<Image>();
		v.m_blink.m_blinkTime = 0.5f;
		v.m_nextDead = Next();
		v.m_nextSaved = Next();
		v.m_textDescription = New<Text>(true);
		v.m_feedback1 = NewFeedback(FeedbackType.VictimDamage, "hurt 1");
		v.m_feedback2 = NewFeedback(FeedbackType.VictimDamage, "hurt 2");
		v.m_feedback3 = NewFeedback(FeedbackType.VictimDamage, "hurt 3");
		v.m_feedback4 = NewFeedback(FeedbackType.VictimDamage, "hurt 4");
		v.m_feedbackNext = NewFeedback(FeedbackType.VictimNext, "next");

		// Makes one button per enum value from Acid up to, but not including, None, so this relies
		// on None coming after every real tool. Damage grows with the value: a tool of value 2
		// deals 20 + 5 × 2 = 30.
		for (TortureTool t = TortureTool.Acid; t < TortureTool.None; t++)
		{
			ButtonTool bt = New<ButtonTool>(true);
			// The tag lets Program.Tool find the buttons.
			bt.gameObject.tag = "Tool";
			bt.m_tool = t;
			bt.m_text = "[" + t + " description]";
			bt.m_imgBg = bt.gameObject.AddComponent<Image>();
			bt.m_manager = tm;
			bt.m_damage = 20f + 5f * (int)t;
			// Three sound containers on the button's object, each with its own AudioSource.
			bt.m_containerTool = Container(bt.gameObject);
			bt.m_containerGore = Container(bt.gameObject);
			bt.m_containerVoice = Container(bt.gameObject);
		}
	}

	/// <summary>
	/// The GameObject registers itself in the level's object list when constructed.
	/// </summary>
	static T New<T>(bool _active) where T : Component, new()
	{
		GameObject go = new GameObject();
		go.SetActive(_active);
		return go.AddComponent<T>();
	}

	static GameObject[] Hidden(int _count)
	{
		GameObject[] gos = new GameObject[_count];
		for (int i = 0; i < _count; i++)
		{
			gos[i] = new GameObject();
			gos[i].SetActive(false);
		}
		return gos;
	}

	/// <summary>
	/// With a 1-second clip, isPlaying stays true for one second of frame time after Play.
	/// </summary>
	static AudioSource Sound(GameObject _go)
	{
		AudioSource s = _go.AddComponent<AudioSource>();
		s.clip = new AudioClip(1f);
		return s;
	}

	static BodyPart Part(Victim _v)
	{
		BodyPart bp = New<BodyPart>(true);
		bp.m_image = bp.gameObject.AddComponent<Image>();
		bp.m_victim = _v;
		bp.m_health = 100f;
		// Tints are 0–255 per channel; the tests divide by 255 to compare them with the image
		// color.
		bp.m_rgbLow = new Vector3(255f, 200f, 200f);
		bp.m_rgbMedium = new Vector3(255f, 130f, 130f);
		bp.m_rgbHigh = new Vector3(255f, 60f, 60f);
		bp.m_rgbSelected = new Vector3(255f, 255f, 0f);
		return bp;
	}

	static VictimNext Next()
	{
		VictimNext n = New<VictimNext>(true);
		n.m_image = n.gameObject.AddComponent<Image>();
		n.m_fadeTime = 1f;
		return n;
	}

	static Feedback NewFeedback(FeedbackType _type, string _name)
	{
		Feedback f = New<Feedback>(true);
		f.m_type = _type;
		f.m_texts = new[] { "[" + _name + " a]", "[" + _name + " b]" };
		f.m_textObj = New<Text>(false);
		f.m_sounds = new[] { Sound(f.gameObject) };
		return f;
	}

	static SoundContainer Container(GameObject _go)
	{
		SoundContainer sc = _go.AddComponent<SoundContainer>();
		// Clips of 1 s and 0.8 s, measured in frame time, not wall time.
		sc.m_sounds = new[] { new AudioClip(1f), new AudioClip(0.8f) };
		sc.m_source = _go.AddComponent<AudioSource>();
		return sc;
	}
}
