/*
 * Turns a button press into a calculator event by reading the GameObject's own name, and lets
 * other code set the button's label and tint. ButtonPressed does no arithmetic; it decodes the
 * name and calls the matching EventManager trigger, so renaming a button in the scene changes
 * which event it raises.
 */
using System;
using UnityEngine;

namespace Calculator
{
    public class CalcButton : MonoBehaviour
    {
        public UILabel m_label = null;
        /// <summary>
        /// Stored by SetValue but only used to fill the label text.
        /// </summary>
        private string m_value = "";

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Needs a UITexture on the same GameObject and m_label assigned before it is called.
        /// </summary>
        public void SetValue(string value, Color clr)
        {
			m_value = value;
			GetComponent<UITexture>().color = clr;
            m_label.text = m_value;
        }
        public void ButtonPressed()
        {
            Debug.Log("button pressed " + name);

            if (name.StartsWith("Number"))
            {
                // The digit is the character right after the six-letter prefix, so "Number7" sends
                // '7'; the name must have a character there.
                EventManager.TriggerNumberEntered(name.ToCharArray()[6]);
            }
            else if (name.StartsWith("Clear"))
            {
                if (name.Equals("ClearC"))
                {
                    EventManager.TriggerClearPressed();
                }
                else if (name.Equals("ClearAC"))
                {
                    EventManager.TriggerAllClearPressed();
                }
                else
                {
                    // Any other Clear-prefixed name falls through to delete.
                    EventManager.TriggerDelPressed();
                }
            }
            else if (name.StartsWith("Operator"))
            {
                // Same scheme with the eight-letter prefix: "Operator+" sends '+'.
                EventManager.TriggerOperatorEntered(name.ToCharArray()[8]);
            }
            else if (name.Equals("Symbol="))
            {
                EventManager.TriggerEqualsPressed();
            }
            else if (name.Equals("Symbol+-"))
            {
                EventManager.TriggerSignPressed();
            }
            else if (name.StartsWith("Memory"))
            {
                // Only the name's last character is passed.
                EventManager.TriggerMemoryPressed(name.ToCharArray()[name.Length - 1]);
            }
            else if (name.StartsWith("Square"))
            {
                // Other Square-prefixed names pass false; names matching no branch are only
                // logged.
                EventManager.TriggerSquarePressed(name.Equals("SquareSqrt"));
            }
            else if (name.Equals("Special%"))
            {
                EventManager.TriggerPercentPressed();
            }
            else if (name.Equals("Special1/x"))
            {
                EventManager.TriggerReciprocalPressed();
            }
        }
    }
}
