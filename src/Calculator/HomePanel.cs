/*
 * Runs a calculator panel whose state is the text of three labels plus a pending operand, a
 * pending operator and a memory value. Events subscribed in Start deliver key presses, and each
 * handler updates the output label, the history label and the buffers. Binary operators are
 * evaluated one step late: a number and operator are held until the next operator or equals
 * supplies the right operand. m_lastKeyPressed records the previous key so later handlers can
 * decide whether to replace, append to or rewrite the displayed text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

namespace Calculator
{
	public class HomePanel : MonoBehaviour
	{
		private const float 					X_BUFFER = 10f;
		private const float 					Y_BUFFER = 100f;
		private const int 					BUTTON_COLUMNS = 5;
		private const int 					MAX_OUTPUT_LENGTH = 12;
		private const int 					MAX_HISTORY_LENGTH = 39;

		/// <summary>
		/// Marks that no operator is pending.
		/// </summary>
		private const char 					EMPTY_OP_BUFFER = (char)0;
		private const string				LAST_KEY_CLEAR = "lastKeyClear";
		private const string 				LAST_KEY_NUMBER = "lastKeyNumber";
		private const string 				LAST_KEY_EQUALS = "lastKeyEquals";
		private const string 				LAST_KEY_OPERATOR = "lastKeyOperator";
		private const string 				LAST_KEY_SQUARE = "lastKeySquare";
		private const string 				LAST_KEY_PERCENT = "lastKeyPercent";
		private const string 				LAST_KEY_RECIPROCAL = "lastKeyReciprocal";

		// outlets
		public UIWidget 					m_outputContainer;
		public UIWidget 					m_buttonContainer;
		public UILabel 						m_output;
		public UILabel 						m_history;
		public UILabel						m_memory;
		public List<CalcButton> 			m_buttons;
		public Texture 						m_fancyButton;
		private Texture 					m_flatButton;

		// buffers
		private double						m_numberBuffer;
		/// <summary>
		/// Holds the operator waiting for its right operand.
		/// </summary>
		private char						m_operatorBuffer;
		private double 						m_memoryBuffer;

		/// <summary>
		/// Always one of the LAST_KEY_* constants.
		/// </summary>
		private string 						m_lastKeyPressed;

		#region Unity methods

		private void Start()
		{
			// register events
			EventManager.NumberEntered 			+= NumberEntered;
			EventManager.ClearPressed 			+= ClearPressed;
			EventManager.AllClearPressed 		+= AllClearPressed;
			EventManager.DelPressed 			+= DelPressed;
			EventManager.OperatorEntered 		+= OperatorEntered;
			EventManager.EqualsPressed 			+= EqualsPressed;
			EventManager.SignPressed 			+= SignPressed;
			EventManager.SquarePressed 			+= SquarePressed;
			EventManager.PercentPressed 		+= PercentPressed;
			EventManager.UpdateButtonTexture 	+= UpdateButtonTexture;
			EventManager.ReciprocalPressed 		+= ReciprocalPressed;
			EventManager.MemoryPressed 			+= MemoryPressed;

			// initialize values
			ClearEverything();
			m_memoryBuffer = 0.0;
			NGUITools.SetActive(m_memory.gameObject, false);
			// Captured before any texture swap, so it keeps the first button's starting texture
			// for UpdateButtonTexture to restore.
			m_flatButton = m_buttons[0].GetComponent<UITexture>().mainTexture;

			// calculate scale values for buttons
			float scale = (float)m_buttonContainer.width / (m_buttons[0].GetComponent<UITexture>().width * BUTTON_COLUMNS);
			float width = m_buttons[0].GetComponent<UITexture>().width * scale;
			float height = m_buttons[0].GetComponent<UITexture>().height * scale;

			// position buttons
			for (int i = 0; i < m_buttons.Count; i++)
			{
				m_buttons[i].transform.localScale = new Vector2(scale, scale);
				// i / BUTTON_COLUMNS is already integer division, so Floor does not change it; i =
				// 7 lands in column 2, row 1, at (2 * width, -height).
				m_buttons[i].transform.localPosition = new Vector2(
					i % BUTTON_COLUMNS * width,
					-Mathf.Floor(i / BUTTON_COLUMNS) * height
				);
			}

		}

		private void UpdateButtonTexture(bool isFlat)
		{
			for (int i = 0; i < m_buttons.Count; i++)
			{
				m_buttons[i].GetComponent<UITexture>().mainTexture = isFlat ? m_flatButton : m_fancyButton;
			}
		}

		private void ClearButtonContainer()
		{
			UITexture[] textures = GetComponentsInChildren<UITexture>();
			foreach(UITexture textureObj in textures)
			{
				// Destroy takes effect later in the frame, so unparenting removes the object from
				// the hierarchy at once.
				textureObj.transform.parent = null;
				Destroy(textureObj.gameObject);
			}
		}

		#endregion

		#region Button methods

		// attempts to clear the operator buffer
		private void ClearOperatorBuffer()
		{
			m_operatorBuffer = EMPTY_OP_BUFFER;
		}

		// clear button
		private void ClearEverything()
		{
			m_output.text = "0";
			m_history.text = string.Empty;
			m_numberBuffer = 0.0;
			m_operatorBuffer = EMPTY_OP_BUFFER;
			m_lastKeyPressed = LAST_KEY_CLEAR;
		}

		private void ClearOutput()
		{
			m_output.text = "0";
			m_lastKeyPressed = LAST_KEY_CLEAR;
		}

		// c button
		private void ClearPressed()
		{
			m_output.text = "0";
		}

		// ac button
		private void AllClearPressed()
		{
			ClearEverything();
		}

		// del button
		private void DelPressed()
		{
			if (m_lastKeyPressed.Equals(LAST_KEY_OPERATOR))
			{
				return;
			}

			// && binds before ||, so this reads (length > 1 and not negative) or length > 2: "12"
			// becomes "1" and "-12" becomes "-1", but "-5" falls through and resets to "0".
			if (m_output.text.Length > 1 && m_output.text.ToCharArray()[0] != '-' || m_output.text.Length > 2)
			{
				m_output.text = m_output.text.Substring(0, m_output.text.Length - 1);
			}
			else
			{
				ClearOutput();
			}
		}

		// ---------- numbers ----------

		private void NumberEntered(char number)
		{
			Debug.Log("number : " + number);

			// After an operator the shown number is the left operand, which is already in
			// m_numberBuffer, so typing starts a new number.
			if (m_lastKeyPressed.Equals(LAST_KEY_OPERATOR))
			{
				// replace output with number
				m_output.text = "0";
			}
			else if (m_lastKeyPressed.Equals(LAST_KEY_EQUALS) ||
				m_lastKeyPressed.Equals(LAST_KEY_SQUARE) ||
				m_lastKeyPressed.Equals(LAST_KEY_RECIPROCAL) ||
				m_lastKeyPressed.Equals(LAST_KEY_PERCENT))
			{
				// clear output for new operations
				m_output.text = "0";
			}

			// Emptying "0" stops a leading zero from being kept, but a '.' keeps it, so "." alone
			// shows "0.".
			if (m_output.text.Equals("0") && number != '.')
			{
				m_output.text = string.Empty;
			}

			// set new output value, with at most one decimal point
			if (m_output.text.Length < MAX_OUTPUT_LENGTH && !(number == '.' && m_output.text.Contains(".")))
			{
				m_output.text += number;
			}

			// record last key press
			m_lastKeyPressed = LAST_KEY_NUMBER;
		}

		// ---------- operators ----------
		private void OperatorEntered(char op)
		{
			Debug.Log("operator : " + op);

			// replace output in history with last key pressed if it's an operator
			if (m_lastKeyPressed.Equals(LAST_KEY_OPERATOR))
			{
				// Two operators in a row swap the last history character, so "5 +" then '*' gives
				// "5 *" and the pending operator is replaced below.
				m_history.text = m_history.text.Substring(0, m_history.text.Length - 1);
				m_history.text += op;
			}
			else if (m_lastKeyPressed.Equals(LAST_KEY_SQUARE) || m_lastKeyPressed.Equals(LAST_KEY_RECIPROCAL))
			{
				m_history.text += " " + op;
			}
			else
			{
				// Percent has already written its value into the history.
				if (m_lastKeyPressed.Equals(LAST_KEY_PERCENT))
				{
					m_history.text += " " + op;
				}
				else
				{
					// just append to the history buffer
					m_history.text += " " + m_output.text + " " + op;
				}

				// complete the last operation request
				if (m_operatorBuffer != EMPTY_OP_BUFFER)
				{
					// Example: after 5 + 3, pressing '*' turns the output into "8", which the next
					// line stores as the new left operand.
					CompleteBufferedOperation(double.Parse(m_output.text, CultureInfo.InvariantCulture));
				}

				// set the number buffer to the current output
				m_numberBuffer = double.Parse(m_output.text, CultureInfo.InvariantCulture);
			}

			// record this operation
			m_operatorBuffer = op;

			// record last key press
			m_lastKeyPressed = LAST_KEY_OPERATOR;
		}

		private void PercentPressed()
		{
			// Percent needs a typed second operand, a nonzero left operand and a pending operator.
			if (!m_lastKeyPressed.Equals(LAST_KEY_NUMBER) || m_numberBuffer == 0.0 || m_operatorBuffer == EMPTY_OP_BUFFER)
			{
				// do not process a percent event unless a number was pressed first
				return;
			}

			// Takes a percentage of the left operand: 200 + 10 % gives 200 * 0.10 = 20, shown as
			// the new right operand.
			double percentValue = m_numberBuffer * (double.Parse(m_output.text, CultureInfo.InvariantCulture) * .01);

			m_history.text += " " + percentValue.ToString(CultureInfo.InvariantCulture);
			Debug.Log("percent " + percentValue);

			m_output.text = percentValue.ToString(CultureInfo.InvariantCulture);

			m_lastKeyPressed = LAST_KEY_PERCENT;
		}

		private void ReciprocalPressed()
		{
			// After another unary key or percent, the last space-separated history token is
			// wrapped instead of appending a new term, e.g. " 5 + sq(3)" becomes " 5 +
			// rec(sq(3))".
			if (m_lastKeyPressed.Equals(LAST_KEY_SQUARE) ||
				m_lastKeyPressed.Equals(LAST_KEY_RECIPROCAL) ||
				m_lastKeyPressed.Equals(LAST_KEY_PERCENT))
			{
				int index = m_history.text.LastIndexOf(" ")+1;
				string subString = m_history.text.Substring(index);
				m_history.text = m_history.text.Substring(0, index);
				m_history.text += "rec(" + subString + ")";
			}
			else
			{
				m_history.text += " rec(" + m_output.text + ")";
			}

			// With an operator pending, the reciprocal becomes the right operand and the output
			// shows the combined result.
			if (m_operatorBuffer != EMPTY_OP_BUFFER)
			{
				CompleteBufferedOperation(1.0 / double.Parse(m_output.text, CultureInfo.InvariantCulture));
			}
			else
			{
				m_output.text = (1.0 / double.Parse(m_output.text, CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
			}

			// Stores the result as the left operand and drops the operator so a following operator
			// does not apply it again.
			m_numberBuffer = double.Parse(m_output.text, CultureInfo.InvariantCulture);
			ClearOperatorBuffer();

			m_lastKeyPressed = LAST_KEY_RECIPROCAL;
		}

		private void SquarePressed(bool isSqrt)
		{
			if (isSqrt)
			{
				// History is rewritten the same way as in ReciprocalPressed, nesting sqrt( )
				// around the last term.
				if (m_lastKeyPressed.Equals(LAST_KEY_SQUARE) ||
					m_lastKeyPressed.Equals(LAST_KEY_RECIPROCAL) ||
					m_lastKeyPressed.Equals(LAST_KEY_PERCENT))
				{
					int index = m_history.text.LastIndexOf(" ")+1;
					string subString = m_history.text.Substring(index);
					m_history.text = m_history.text.Substring(0, index);
					m_history.text += "sqrt(" + subString + ")";
				}
				else
				{
					m_history.text += " sqrt(" + m_output.text + ")";
				}

				if (m_operatorBuffer != EMPTY_OP_BUFFER)
				{
					// Example: 5 + sqrt(9) completes at once, so the output shows 8.
					CompleteBufferedOperation(System.Math.Sqrt(double.Parse(m_output.text, CultureInfo.InvariantCulture)));
				}
				else
				{
					m_output.text = System.Math.Sqrt(double.Parse(m_output.text, CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
				}
			}
			else
			{
				if (m_lastKeyPressed.Equals(LAST_KEY_SQUARE) ||
					m_lastKeyPressed.Equals(LAST_KEY_RECIPROCAL) ||
					m_lastKeyPressed.Equals(LAST_KEY_PERCENT))
				{
					int index = m_history.text.LastIndexOf(" ")+1;
					string subString = m_history.text.Substring(index);
					m_history.text = m_history.text.Substring(0, index);
					m_history.text += "sq(" + subString + ")";
				}
				else
				{
					m_history.text += " sq(" + m_output.text + ")";
				}

				if (m_operatorBuffer != EMPTY_OP_BUFFER)
				{
					// Example: 5 + sq(3) shows 14 in the output.
					CompleteBufferedOperation(double.Parse(m_output.text, CultureInfo.InvariantCulture) * double.Parse(m_output.text, CultureInfo.InvariantCulture));
				}
				else
				{
					m_output.text = (double.Parse(m_output.text, CultureInfo.InvariantCulture) * double.Parse(m_output.text, CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
				}
			}

			// As in ReciprocalPressed, the result becomes the left operand and the pending
			// operator is cleared.
			m_numberBuffer = double.Parse(m_output.text, CultureInfo.InvariantCulture);
			ClearOperatorBuffer();

			m_lastKeyPressed = LAST_KEY_SQUARE;
		}

		// <-- Equals -->
		private void EqualsPressed()
		{
			// do not complete calculation after operator if it is not yet defined by a second number
			if (!m_lastKeyPressed.Equals(LAST_KEY_OPERATOR))
				CompleteBufferedOperation(double.Parse(m_output.text, CultureInfo.InvariantCulture));

			// After equals, only the output keeps the result; history, the left operand and the
			// pending operator are reset.
			m_history.text = string.Empty;
			m_numberBuffer = 0.0;
			ClearOperatorBuffer();

			// record last key press
			m_lastKeyPressed = LAST_KEY_EQUALS;
		}

		// <-- +/- -->
		private void SignPressed()
		{
			// "0" never takes a sign.
			if (m_output.text.Equals("0"))
			{
				return;
			}

			// if first character is a negative sign, remove it
			if (m_output.text.ToCharArray()[0] == '-')
			{
				m_output.text = m_output.text.Substring(1);
			}
			else
			{
				m_output.text = "-" + m_output.text;
			}
		}

		/// <summary>
		/// Writes the result to the output only; the operand and operator buffers are left to the
		/// callers, and with no known operator the output is unchanged.
		/// </summary>
		private void CompleteBufferedOperation(double currentOutput)
		{
			Debug.Log("CompleteBufferedOperation on " + currentOutput);

			if 		(m_operatorBuffer == '+')	m_output.text = (m_numberBuffer + currentOutput).ToString(CultureInfo.InvariantCulture);
			else if (m_operatorBuffer == '-')	m_output.text = (m_numberBuffer - currentOutput).ToString(CultureInfo.InvariantCulture);
			else if (m_operatorBuffer == '*')	m_output.text = (m_numberBuffer * currentOutput).ToString(CultureInfo.InvariantCulture);
			else if (m_operatorBuffer == '/')	m_output.text = (m_numberBuffer / currentOutput).ToString(CultureInfo.InvariantCulture);
		}

		// <-- M -->
		private void MemoryPressed(char m)
		{
			if (m == 'S') // save
			{
				m_memoryBuffer = double.Parse(m_output.text, CultureInfo.InvariantCulture);
			}
			else if (m == 'C') // clear
			{
				m_memoryBuffer = 0.0;
			}
			else if (m == 'R') // recall
			{
				m_output.text = m_memoryBuffer.ToString(CultureInfo.InvariantCulture);
				// Counts as a typed number, so more digits append to the recalled value and
				// percent is allowed next.
				m_lastKeyPressed = LAST_KEY_NUMBER;
			}
			else if (m == '+') // sum
			{
				m_memoryBuffer += double.Parse(m_output.text, CultureInfo.InvariantCulture);
			}
			else if (m == '-') // subtract
			{
				m_memoryBuffer -= double.Parse(m_output.text, CultureInfo.InvariantCulture);
			}

			// update the ui to show the value saved in memory
			if (m_memoryBuffer == 0)
			{
				NGUITools.SetActive(m_memory.gameObject, false);
				m_outputContainer.height = 100;
			}
			else
			{
				NGUITools.SetActive(m_memory.gameObject, true);
				m_memory.text = "M = " + m_memoryBuffer.ToString(CultureInfo.InvariantCulture);
				m_outputContainer.height = 120;
			}
		}

		#endregion
	}
}
