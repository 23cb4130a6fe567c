// Does the Unity player's part for the stand-in engine: builds level 0, runs frames and hands
// typed clicks to the scripts' own handlers, then prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	// Seconds a frame lasts while waiting.
	const float c_frame = 0.05f;
	const string c_usage = "usage: wait SECONDS | tool TOOL | tool None | hit PART | hover PART | leave PART | release | again | quit";

	/// <summary>
	/// Sets up the invariant culture, registers Scene.Build as level 0 before loading it (LoadLevel
	/// looks the builder up directly, so that order matters), prints the starting screen, then
	/// reads one command per line until input ends or a script calls Application.Quit.
	/// </summary>
	public static void Main()
	{
		// Makes "wait 0.5" parse, and the printed numbers use a dot, whatever the machine's
		// locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.RegisterLevel(0, Scene.Build);
		Application.LoadLevel(0);
		Show();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// Echoes the command when input is piped, so a saved transcript shows each command
			// above its output.
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line.Trim());
			string answer = Run(words);
			if (answer != null)
				Console.WriteLine(answer);
			// The screen is printed after every non-empty line, usage errors and refusals
			// included.
			Show();
		}
	}

	// As with Unity's event system, a click reaches only what is on screen; the end canvas covers
	// the victim.
	static string Run(string[] _words)
	{
		TortureManager tm = Scene.s_manager;
		Victim v = tm.m_curVictim;
		// Worked out once, before the command runs; an open end canvas counts as covering the
		// victim.
		bool victimShown = v.gameObject.activeSelf && !tm.m_canvasEnd.activeSelf;
		string arg = _words.Length == 2 ? _words[1] : null;
		// Two words at most; with one word arg is null, which the argument checks below either
		// reject or require.
		if (_words.Length > 2)
			return c_usage;
		switch (_words[0])
		{
		case "wait":
			if (!float.TryParse(arg, out float seconds) || seconds < 0f)
				return c_usage;
			// The frame count is rounded, so "wait 1" runs 20 frames of 0.05 s and "wait 0.02"
			// (0.4 frames) runs none; a Quit from a script stops the loop early.
			for (int i = 0; i < Math.Round(seconds / c_frame) && !Application.quitRequested; i++)
				Application.RunFrame(c_frame);
			return null;
		case "tool":
			if (!Parse(arg, out TortureTool tool))
				return c_usage;
			// "None" drops the selection directly, because Scene.Build makes no button for it; any
			// other tool goes through its button, as a real click would.
			if (tool == TortureTool.None)
				tm.SetActiveTool();
			else
				Tool(tool).OnClick();
			return null;
		case "hit":
		case "hover":
		case "leave":
			if (!Parse(arg, out TorturePart part))
				return c_usage;
			if (!victimShown)
				return "the victim is not on screen";
			BodyPart bp = Part(v, part);
			if (_words[0] == "hit")
				bp.OnClick();
			else if (_words[0] == "hover")
				bp.OnMouseEnter();
			else
				bp.OnMouseExit();
			return null;
		case "release":
			if (arg != null)
				return c_usage;
			if (!victimShown)
				return "the victim is not on screen";
			v.OnRelease();
			return null;
		case "again":
		case "quit":
			if (arg != null)
				return c_usage;
			if (!tm.m_canvasEnd.activeSelf)
				return "the end screen is not up";
			if (_words[0] == "again")
				tm.OnAgain();
			else
				tm.OnQuit();
			return null;
		}
		return c_usage;
	}

	/// <summary>
	/// IsDefined makes the match exact and case-sensitive, so numbers such as "3" or comma lists,
	/// which Enum.TryParse alone would accept, are refused.
	/// </summary>
	static bool Parse<T>(string _name, out T _value) where T : struct, Enum
	{
		_value = default;
		return _name != null && Enum.IsDefined(typeof(T), _name) && Enum.TryParse(_name, out _value);
	}

	/// <summary>
	/// Finds the active "Tool"-tagged button whose tool matches; Scene.Build makes one per tool
	/// except None.
	/// </summary>
	public static ButtonTool Tool(TortureTool _tool)
	{
		return Array.Find(GameObject.FindGameObjectsWithTag("Tool"), _go => _go.GetComponent<ButtonTool>().m_tool == _tool).GetComponent<ButtonTool>();
	}

	// Index of the first active object, or -1.
	public static int Shown(GameObject[] _gos)
	{
		return Array.FindIndex(_gos, _go => _go.activeSelf);
	}

	public static BodyPart Part(Victim _v, TorturePart _part)
	{
		// Any value other than the five named parts, Head among them, yields the head.
		switch (_part)
		{
		case TorturePart.ArmLeft:
			return _v.m_armLeft;
		case TorturePart.ArmRight:
			return _v.m_armRight;
		case TorturePart.LegLeft:
			return _v.m_legLeft;
		case TorturePart.LegRight:
			return _v.m_legRight;
		case TorturePart.Torso:
			return _v.m_torso;
		default:
			return _v.m_head;
		}
	}

	/// <summary>
	/// Prints one status line, then the executioner line only while he is active, the victim's
	/// three lines only while the victim is active, and the end text only while the end canvas is
	/// up.
	/// </summary>
	static void Show()
	{
		TortureManager tm = Scene.s_manager;
		Executioner ex = tm.m_executioner;
		Victim v = tm.m_curVictim;
		// The implicit bool turns a null tool into "-".
		string tool = tm.m_activeTool ? tm.m_activeTool.m_tool.ToString() : "-";
		Console.WriteLine($"state {tm.m_state} | title {tm.m_textTitle.color.a:0.00} | black {Alpha(tm.m_blackFade):0.00} | music {Scene.s_music.m_sound.volume:0.00} | sanity {ex.m_sanity:0.##} | tool {tool}");
		if (ex.gameObject.activeSelf)
		{
			// The first active background wins, checked in the order good, neutral, bad.
			string bg = ex.m_bgGood.activeSelf ? "good" : ex.m_bgNeutral.activeSelf ? "neutral" : ex.m_bgBad.activeSelf ? "bad" : "-";
			Console.WriteLine($"executioner portrait {Shown(ex.m_portraits)} | background {bg}");
		}
		if (v.gameObject.activeSelf)
		{
			Console.WriteLine($"victim {v.m_sexe} set {v.m_victimeNb} face {Shown(v.m_curPortraitGo)} | health {v.m_curHealth:0.##}/{v.m_health:0.##}");
			string parts = "parts";
			foreach (TorturePart p in Enum.GetValues<TorturePart>())
			{
				BodyPart bp = Part(v, p);
				Color c = bp.m_image.color;
				parts += $" | {p} {bp.m_health:0.##} ({c.r:0.00},{c.g:0.00},{c.b:0.00})";
			}
			Console.WriteLine(parts);
			// Shows the first active of the five feedbacks, or "-" when none is active.
			Feedback f = Array.Find(new[] { v.m_feedback1, v.m_feedback2, v.m_feedback3, v.m_feedback4, v.m_feedbackNext }, _f => _f.m_isActive);
			Console.WriteLine($"description {v.m_textDescription.text} | feedback {(f ? f.m_textObj.text : "-")} | blink {v.m_blink.m_image.color.a:0.00} | white dead {Alpha(v.m_nextDead.m_image):0.00} saved {Alpha(v.m_nextSaved.m_image):0.00}");
		}
		if (tm.m_canvasEnd.activeSelf)
			Console.WriteLine("end: " + tm.m_endText.text);
	}

	// An image on an inactive object is not on screen.
	static float Alpha(UnityEngine.UI.Image _image)
	{
		return _image.gameObject.activeSelf ? _image.color.a : 0f;
	}
}
