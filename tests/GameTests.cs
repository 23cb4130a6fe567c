using System;
using UnityEngine;
using Xunit;

// Each test builds the player's level-0 scene anew and drives it with the stand-in's frame step.
// The stand-in's objects are shared state, so the tests stay in this one class and run in turn.
public class GameTests
{
	const float c_frame = 0.05f;

	TortureManager m_tm;
	Victim m_victim;
	Executioner m_ex;

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from a freshly loaded level;
	/// re-registering just overwrites the same key.
	/// </summary>
	public GameTests()
	{
		Application.RegisterLevel(0, Scene.Build);
		Load();
	}

	/// <summary>
	/// LoadLevel builds new objects, so the cached references must be fetched again after each
	/// load.
	/// </summary>
	void Load()
	{
		Application.LoadLevel(0);
		m_tm = Scene.s_manager;
		m_victim = m_tm.m_curVictim;
		m_ex = m_tm.m_executioner;
	}

	/// <summary>
	/// Wait(1.1f) runs 1.1 / 0.05 = 22 frames; unlike the host, it ignores the quit flag.
	/// </summary>
	static void Wait(float _seconds)
	{
		for (int i = 0; i < Math.Round(_seconds / c_frame); i++)
			Application.RunFrame(c_frame);
	}

	void WaitFor(TortureState _state)
	{
		// Capped at 1000 frames (50 s), so a state that never comes fails the assert instead of
		// hanging.
		for (int i = 0; i < 1000 && m_tm.m_state != _state; i++)
			Application.RunFrame(c_frame);
		Assert.Equal(_state, m_tm.m_state);
	}

	// Runs the intro, gives the victim a known health and picks a tool of known damage.
	ButtonTool Ready(float _health, float _damage)
	{
		WaitFor(TortureState.Choose);
		// Both fields are set so the victim starts at full health.
		m_victim.m_health = _health;
		m_victim.m_curHealth = _health;
		ButtonTool bt = Program.Tool(TortureTool.Hammer);
		// Damage is set on the Hammer button only; clicking it makes Hammer the active tool.
		bt.m_damage = _damage;
		bt.OnClick();
		return bt;
	}

	static void AssertTint(Vector3 _rgb, Color _c)
	{
		// Tints are 0–255 and colors 0–1; the 0.001 tolerance absorbs float error.
		Assert.Equal(_rgb.x / 255f, _c.r, 0.001f);
		Assert.Equal(_rgb.y / 255f, _c.g, 0.001f);
		Assert.Equal(_rgb.z / 255f, _c.b, 0.001f);
	}

	[Fact]
	public void IntroFadesTheTitleThenTheBlackAndShowsTheScene()
	{
		// Half of the 1 s title fade is 10 frames: title alpha 0.5, and music volume 0.5 / 4 =
		// 0.125.
		Wait(m_tm.m_fadeOutTimeTitle / 2);
		Assert.Equal(0.5f, m_tm.m_textTitle.color.a, 0.01f);
		Assert.Equal(m_tm.m_fadeOutTimeTitle / 2 / Scene.s_music.m_fadeTime, Scene.s_music.m_sound.volume, 0.01f);
		Wait(m_tm.m_fadeOutTimeTitle / 2);
		Assert.Equal(1f, m_tm.m_textTitle.color.a, 0.01f);
		// The victim stays hidden until the black fade starts.
		Assert.False(m_victim.gameObject.activeSelf);

		WaitFor(TortureState.FadeBlack);
		Assert.True(m_tm.m_textTitle.color.a < 0.1f);
		Assert.True(m_victim.gameObject.activeSelf && m_ex.gameObject.activeSelf);
		Wait(m_tm.m_fadeOutTimeBlack / 2);
		Assert.Equal(TortureState.FadeBlack, m_tm.m_state);
		Assert.Equal(m_tm.m_fadeBlackCurve.Evaluate(0.5f), m_tm.m_blackFade.color.a, 0.01f);

		WaitFor(TortureState.Choose);
		// After the 4 s music fade, the volume is exactly 1.
		Wait(Scene.s_music.m_fadeTime);
		Assert.Equal(1f, Scene.s_music.m_sound.volume);
	}

	[Fact]
	public void NewVictimIsRolledWithinBoundsAtItsFirstFace()
	{
		WaitFor(TortureState.Choose);
		GameObject[] sets = { m_victim.m_portrait1Go, m_victim.m_portrait2Go, m_victim.m_portrait3Go, m_victim.m_portrait4Go };
		GameObject[][] faces = { m_victim.m_portraits1, m_victim.m_portraits2, m_victim.m_portraits3, m_victim.m_portraits4 };
		// Enough rolls to meet every portrait set.
		for (int roll = 0; roll < 60; roll++)
		{
			// Shows a later face and damages the head, so each roll must reset both.
			m_victim.m_curPortraitGo[0].SetActive(false);
			m_victim.m_curPortraitGo[2].SetActive(true);
			m_victim.m_head.m_health = 10f;
			m_tm.NextVictim();

			Assert.InRange(m_victim.m_health, m_tm.m_victimHealthMin, m_tm.m_victimHealthMax);
			Assert.Equal(m_victim.m_health, m_victim.m_curHealth);
			Assert.InRange(m_victim.m_victimeNb, 1, 4);
			for (int i = 0; i < 4; i++)
			{
				// Only the rolled set is active, and every set shows its first face.
				Assert.Equal(i == m_victim.m_victimeNb - 1, sets[i].activeSelf);
				Assert.Equal(0, Program.Shown(faces[i]));
			}
			// The current face array is the rolled set's own array.
			Assert.Same(faces[m_victim.m_victimeNb - 1], m_victim.m_curPortraitGo);
			foreach (TorturePart p in Enum.GetValues<TorturePart>())
				Assert.Equal(100f, Program.Part(m_victim, p).m_health);
		}
	}

	[Fact]
	public void ClickedToolBecomesActiveAndOthersAreDeselected()
	{
		ButtonTool acid = Program.Tool(TortureTool.Acid);
		ButtonTool hammer = Program.Tool(TortureTool.Hammer);
		acid.OnClick();
		hammer.OnClick();
		Assert.Same(hammer, m_tm.m_activeTool);
		Assert.True(hammer.m_isSelected);
		Assert.False(acid.m_isSelected);

		m_tm.SetActiveTool();
		Assert.Null(m_tm.m_activeTool);
		Assert.False(hammer.m_isSelected);
	}

	[Fact]
	public void HitDamagesThePartTheVictimAndTheSanity()
	{
		// Torso 100 − 30 = 70, victim 70, sanity 100 − 30 × 50 / 100 = 85.
		ButtonTool bt = Ready(100f, 30f);
		m_victim.m_torso.OnClick();
		Assert.Equal(70f, m_victim.m_torso.m_health);
		Assert.Equal(70f, m_victim.m_curHealth);
		Assert.Equal(100f - 30f * m_tm.m_executionerRatio / 100f, m_ex.m_sanity, 0.001f);
		Assert.Equal(bt.m_text, m_victim.m_textDescription.text);
		Assert.True(m_victim.m_blink.m_isActive);
		Assert.Equal(TortureState.Torture, m_tm.m_state);
		// One frame moves Torture on to Feedback.
		Application.RunFrame(c_frame);
		Assert.Equal(TortureState.Feedback, m_tm.m_state);

		// The damage counted is clamped to what the part had left.
		float sanity = m_ex.m_sanity;
		// A 30 hit on a head at 20 leaves −10, but only 20 counts: victim 70 − 20 = 50, and sanity
		// drops by 20 × 0.5 = 10.
		m_victim.m_head.m_health = 20f;
		m_victim.m_head.OnClick();
		Assert.Equal(-10f, m_victim.m_head.m_health);
		Assert.Equal(50f, m_victim.m_curHealth);
		Assert.Equal(sanity - 20f * m_tm.m_executionerRatio / 100f, m_ex.m_sanity, 0.001f);

		// A part at 0, or no tool chosen, changes nothing.
		m_victim.m_head.m_health = 0f;
		m_victim.m_head.OnClick();
		m_tm.SetActiveTool();
		m_victim.m_torso.OnClick();
		Assert.Equal(0f, m_victim.m_head.m_health);
		Assert.Equal(70f, m_victim.m_torso.m_health);
		Assert.Equal(50f, m_victim.m_curHealth);
	}

	[Fact]
	public void FeedbackFollowsTheHealthBandAndEndsWithItsSound()
	{
		Ready(100f, 50f);
		// Each band at its threshold and just below it.
		float[] healths = { 95f, 94f, 60f, 59f, 30f, 29f, 0f };
		// Health 95 and above gives face 0, 60–94 face 1, 30–59 face 2 and below 30 face 3; each
		// face pairs with the feedback slot of the same index.
		int[] faces = { 0, 1, 1, 2, 2, 3, 3 };
		Feedback[] slots = { m_victim.m_feedback1, m_victim.m_feedback2, m_victim.m_feedback3, m_victim.m_feedback4 };
		for (int i = 0; i < healths.Length; i++)
		{
			m_victim.m_curHealth = healths[i];
			Application.RunFrame(c_frame);
			Assert.Equal(faces[i], Program.Shown(m_victim.m_curPortraitGo));
			Assert.Same(slots[faces[i]], m_victim.m_curFeedback);
		}

		m_victim.m_curHealth = 100f;
		// A 50 hit from 100 leaves 50, in the third band.
		m_victim.m_torso.OnClick();
		Application.RunFrame(c_frame);
		Feedback f = m_victim.m_feedback3;
		Assert.Equal(2, Program.Shown(m_victim.m_curPortraitGo));
		Assert.True(f.m_isActive && f.m_textObj.gameObject.activeSelf);
		Assert.Contains(f.m_textObj.text, f.m_texts);
		// The feedback's sound lasts 1 s: the state is still Feedback at about 0.85 s and back to
		// Choose by about 1.15 s.
		Wait(0.8f);
		Assert.Equal(TortureState.Feedback, m_tm.m_state);
		Wait(0.3f);
		Assert.Equal(TortureState.Choose, m_tm.m_state);
		Assert.False(f.m_isActive);
	}

	[Fact]
	public void DeadVictimIsFollowedByANewOne()
	{
		// A 60 hit on a victim with 50 health kills it.
		Ready(50f, 60f);
		m_victim.m_head.OnClick();
		Application.RunFrame(c_frame);
		Assert.True(m_victim.m_nextDead.gameObject.activeSelf && m_victim.m_nextDead.m_isActive);
		Assert.Same(m_victim.m_feedbackNext, m_victim.m_curFeedback);
		Assert.True(m_victim.m_feedbackNext.m_isActive);

		// After 1.1 s the next-victim feedback has ended, and a new victim is rolled with fresh
		// parts.
		Wait(1.1f);
		Assert.False(m_victim.m_feedbackNext.m_isActive);
		Assert.InRange(m_victim.m_health, m_tm.m_victimHealthMin, m_tm.m_victimHealthMax);
		Assert.Equal(m_victim.m_health, m_victim.m_curHealth);
		Assert.Equal(100f, m_victim.m_head.m_health);
	}

	[Fact]
	public void ReleaseRaisesSanityThenBringsANewVictim()
	{
		WaitFor(TortureState.Choose);
		m_victim.m_health = 80f;
		m_victim.m_curHealth = 20f;
		m_victim.OnRelease();
		// Releasing a victim at 20 of 80 health adds 1.25 × 40 = 50, taking sanity from 100 to
		// 150.
		Assert.Equal(100f + m_tm.m_executionerBaseInc * 1.25f, m_ex.m_sanity, 0.001f);
		Assert.Equal(TortureState.Release, m_tm.m_state);
		Assert.True(m_victim.m_nextSaved.m_isActive);

		// The new victim is rolled only once the release time has passed.
		Wait(m_tm.m_releaseTime - 0.1f);
		Assert.Equal(20f, m_victim.m_curHealth);
		Wait(0.2f);
		Assert.Equal(TortureState.Choose, m_tm.m_state);
		Assert.Equal(m_victim.m_health, m_victim.m_curHealth);
	}

	[Fact]
	public void ExecutionerPortraitAndBackgroundFollowSanity()
	{
		WaitFor(TortureState.Choose);
		// Each band at its threshold and just below it.
		float[] sanity = { 200f, 199f, 175f, 174f, 150f, 149f, 125f, 124f, 75f, 74f, 50f, 49f, 25f, 24f, 0f, -1f };
		// At 200 and up the portrait is 0, and each 25 below moves one portrait on, except that 75
		// through 124 share portrait 4; below 0 the portrait is 8.
		int[] portrait = { 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8 };
		// Only the 125, 75 and 50 bands change the background (good, neutral, bad).
		int[] background = { 1, 1, 1, 1, 1, 0, 0, 1, 1, 2, 2, 2, 2, 2, 2, 2 };
		// Index 0 is good, 1 neutral, 2 bad: 125–149 is good, 75–124 and 150 up are neutral, and
		// below 75 is bad.
		for (int i = 0; i < sanity.Length; i++)
		{
			m_ex.m_sanity = sanity[i];
			Application.RunFrame(c_frame);
			Assert.Equal(portrait[i], Program.Shown(m_ex.m_portraits));
			Assert.Equal(background[i], Program.Shown(new[] { m_ex.m_bgGood, m_ex.m_bgNeutral, m_ex.m_bgBad }));
		}
	}

	[Fact]
	public void BodyPartTintFollowsHealthAndHover()
	{
		WaitFor(TortureState.Choose);
		BodyPart arm = m_victim.m_armLeft;
		// Each band at its threshold and just below it.
		float[] healths = { 100f, 99f, 75f, 74f, 50f, 49f, 25f, 0f };
		// Full health is untinted white; 75–99 is low, 50–74 medium, and 49 and below high.
		Vector3[] tints = { new Vector3(255f, 255f, 255f), arm.m_rgbLow, arm.m_rgbLow, arm.m_rgbMedium, arm.m_rgbMedium, arm.m_rgbHigh, arm.m_rgbHigh, arm.m_rgbHigh };
		for (int i = 0; i < healths.Length; i++)
		{
			arm.m_health = healths[i];
			Application.RunFrame(c_frame);
			AssertTint(tints[i], arm.m_image.color);
		}

		arm.OnMouseEnter();
		Application.RunFrame(c_frame);
		// Hover overrides the health tint, and leaving restores it.
		AssertTint(arm.m_rgbSelected, arm.m_image.color);
		arm.OnMouseExit();
		Application.RunFrame(c_frame);
		AssertTint(arm.m_rgbHigh, arm.m_image.color);
	}

	[Fact]
	public void GameOverEndsInSuicideOrInTheKilledText()
	{
		// Sanity brought to exactly 0 by a hit.
		Ready(100f, 50f);
		// 50 × 50 / 100 = 25, so a 50 hit leaves sanity at exactly 0.
		m_ex.m_sanity = 50f * m_tm.m_executionerRatio / 100f;
		m_victim.m_torso.OnClick();
		Wait(1.1f);
		Assert.Equal(TortureState.GameOver, m_tm.m_state);
		Wait(m_tm.m_gameOverTimer - 0.1f);
		Assert.False(m_tm.m_canvasEnd.activeSelf);
		// Clicks during GameOver change nothing.
		m_victim.m_head.OnClick();
		Assert.Equal(100f, m_victim.m_head.m_health);
		Assert.Equal(TortureState.GameOver, m_tm.m_state);
		Wait(0.2f);
		Assert.Equal(TortureState.End, m_tm.m_state);
		Assert.True(m_tm.m_canvasEnd.activeSelf);
		Assert.Contains("suicided", m_tm.m_endText.text);

		// Releases bring sanity to exactly 200, which goes on, then over it.
		Load();
		WaitFor(TortureState.Choose);
		// 200 − 2 × 40 = 120 before the first release.
		m_ex.m_sanity = 200f - 2f * m_tm.m_executionerBaseInc;
		m_victim.OnRelease();
		Wait(m_tm.m_releaseTime + 0.1f);
		Assert.Equal(TortureState.Choose, m_tm.m_state);
		m_victim.OnRelease();
		Wait(m_tm.m_releaseTime + 0.1f);
		Assert.Equal(TortureState.GameOver, m_tm.m_state);
		Wait(m_tm.m_gameOverTimer);
		Assert.True(m_tm.m_canvasEnd.activeSelf);
		Assert.Contains("killed you", m_tm.m_endText.text);
	}

	[Fact]
	public void AgainBuildsTheSceneAnew()
	{
		WaitFor(TortureState.Choose);
		m_ex.m_sanity = 50f;
		m_tm.OnAgain();
		// Looked up by tag to check the object actually in the rebuilt scene.
		TortureManager tm = GameObject.FindGameObjectWithTag("TortureManager").GetComponent<TortureManager>();
		Assert.NotSame(m_tm, tm);
		Assert.Equal(TortureState.FadeTitle, tm.m_state);
		Assert.Equal(100f, tm.m_executioner.m_sanity);
		Assert.False(tm.m_curVictim.gameObject.activeSelf);
	}

	[Fact]
	public void QuitSetsTheQuitFlag()
	{
		m_tm.OnQuit();
		Assert.True(Application.quitRequested);
	}
}
