using UnityEngine;

namespace Calculator
{
	public class SettingsPanel : MonoBehaviour
	{
		
		public UILabel m_styleLabel;
		
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
		}
		
		/// <summary>
		/// The label text is the current style. "Flat" switches to 3D (false); any other text
		/// switches to Flat (true).
		/// </summary>
		public void ButtonStylePressed()
		{
			if (m_styleLabel.text.Equals("Flat"))
			{
				m_styleLabel.text = "3D";
				EventManager.TriggerUpdateButtonTexture(false);
			}
			else
			{
				m_styleLabel.text = "Flat";
				EventManager.TriggerUpdateButtonTexture(true);
			}
		}
	}
}
