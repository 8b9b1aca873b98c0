/*
 * Keeps one of three UI panels active at a time. Awake hides all three, and Start then shows the
 * home panel. Each Show method calls HideAllPanels before it activates its own panel, so a caller
 * can switch screens in any order without tidying up first.
 */
using UnityEngine;

namespace Calculator
{
	public class PanelManager : MonoBehaviour
	{
		
		
		// Public
		public HomePanel m_homePanel;
		public HelpPanel m_helpPanel;
		public SettingsPanel m_settingsPanel;
		
		
		
		// Use this for initialization
		void Awake ()
		{
			HideAllPanels();
		}
		
		void Start ()
		{
			ShowHomePanel();
		}
		
		// Update is called once per frame
		void Update ()
		{
			
		}

		
		public void ShowHomePanel()
		{
			HideAllPanels();
			NGUITools.SetActive(m_homePanel.gameObject, true);
		}
		
		public void ShowSettingsScreen()
		{
			HideAllPanels();
			NGUITools.SetActive(m_settingsPanel.gameObject, true);
		}
		
		public void ShowHelpScreen()
		{
			HideAllPanels();
			NGUITools.SetActive(m_helpPanel.gameObject, true);
		}
		
		/// <summary>
		/// Reads all three panel references, so each one must be assigned in the inspector before
		/// any Show call or Awake runs.
		/// </summary>
		private void HideAllPanels()
		{
			NGUITools.SetActive(m_settingsPanel.gameObject, false);
			NGUITools.SetActive(m_homePanel.gameObject, false);
			NGUITools.SetActive(m_helpPanel.gameObject, false);
		}
		
		
	}
}
