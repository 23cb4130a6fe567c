/*
 * A tool button that carries a tool type, description text, damage and three sound containers; a
 * click marks it selected and has the manager make it the active tool.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TorturePart
{
	ArmLeft, ArmRight, LegLeft, LegRight, Torso, Head
}

public class ButtonTool : MonoBehaviour
{
	public TortureTool m_tool;
	public string m_text;

	public Image m_imgBg;
	public TortureManager m_manager;

	public bool m_isSelected;


	[Range(10f, 100f)]
	public float m_damage;

	public SoundContainer m_containerTool;
	public SoundContainer m_containerGore;
	public SoundContainer m_containerVoice;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	public void OnClick()
	{
		m_isSelected = true;
		// The manager then clears the flag on buttons of every other tool type.
		m_manager.SetActiveTool(this);
	}
}
