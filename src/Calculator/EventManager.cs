/*
 * Static hub that separates the calculator's buttons from whatever reacts to them: publishers call
 * a Trigger method and every subscribed handler runs synchronously, in subscription order. Each
 * trigger checks its event for null first, so raising an event with no subscribers does nothing
 * instead of throwing. Subscriptions sit in static fields, so they stay until a subscriber removes
 * itself or ClearEvents resets them.
 */
using UnityEngine;

namespace Calculator
{
    public static class EventManager
    {
        public delegate void AppEvent();
        /// <summary>
        /// Receives the character CalcButton takes from after the "Number" prefix; nothing checks
        /// it is a digit.
        /// </summary>
        public delegate void NumberEnteredDelegate(char number);
        /// <summary>
        /// Receives the character after the "Operator" prefix of the pressed button's name.
        /// </summary>
        public delegate void OperatorEnteredDelegate(char op);
        /// <summary>
        /// CalcButton passes true only for the button named exactly "SquareSqrt".
        /// </summary>
        public delegate void SquarePressedDelegate(bool isSqrt);

		public delegate void OrientationChangeDelegate(bool isLandscape);

		public delegate void UpdateButtonTextureDelegate(bool isFlat);
        /// <summary>
        /// Receives the last character of a Memory button's name.
        /// </summary>
        public delegate void MemoryPressedDelegate(char m);

        public static event AppEvent ShowHomeScreen;
		public static event AppEvent ClearPressed;
		public static event AppEvent AllClearPressed;
		public static event AppEvent DelPressed;
		public static event AppEvent EqualsPressed;
		public static event AppEvent SignPressed;
		public static event AppEvent PercentPressed;
		public static event AppEvent ReciprocalPressed;
		public static event NumberEnteredDelegate NumberEntered;
		public static event OperatorEnteredDelegate OperatorEntered;
		public static event SquarePressedDelegate SquarePressed;
		public static event OrientationChangeDelegate OrientationChange;
		public static event UpdateButtonTextureDelegate UpdateButtonTexture;
		public static event MemoryPressedDelegate MemoryPressed;

        public static void TriggerReciprocalPressed()
        {
            // Adding a handler with += makes the event non-null; removing the last one with -=
            // returns it to null, so this trigger then skips silently.
            if (ReciprocalPressed != null)
            { ReciprocalPressed(); }
        }
        public static void TriggerSignPressed()
        {
            if (SignPressed != null)
            { SignPressed(); }
        }
        public static void TriggerEqualsPressed()
        {
            if (EqualsPressed != null)
            { EqualsPressed(); }
        }
        public static void TriggerClearPressed()
        {
            if (ClearPressed != null)
            { ClearPressed(); }
        }
        public static void TriggerAllClearPressed()
        {
            if (AllClearPressed != null)
            { AllClearPressed(); }
        }
        public static void TriggerDelPressed()
        {
            if (DelPressed != null)
            { DelPressed(); }
        }
        public static void TriggerPercentPressed()
        {
            if (PercentPressed != null)
            { PercentPressed(); }
        }
        public static void TriggerNumberEntered(char number)
        {
            // The character is forwarded unchanged; each subscriber decides what an unexpected
            // value means.
            if (NumberEntered != null)
            { NumberEntered(number); }
        }
        public static void TriggerOperatorEntered(char op)
        {
            if (OperatorEntered != null)
            { OperatorEntered(op); }
        }
        public static void TriggerMemoryPressed(char m)
        {
            if (MemoryPressed != null)
            { MemoryPressed(m); }
        }
        public static void TriggerSquarePressed(bool isSqrt)
        {
            if (SquarePressed != null)
            { SquarePressed(isSqrt); }
        }
        public static void TriggerUpdateButtonTexture(bool isFlat)
        {
            if (UpdateButtonTexture != null)
			{
				UpdateButtonTexture (isFlat);
			}
        }
        public static void TriggerOrientationChange(bool isLandscape)
        {
            if (OrientationChange != null)
            { OrientationChange(isLandscape); }
        }

        /// <summary>
        /// Resets only ShowHomeScreen, OrientationChange and NumberEntered; handlers on every other
        /// event stay subscribed, so code needing a full reset must unsubscribe those itself.
        /// </summary>
        public static void ClearEvents()
        {
            ShowHomeScreen = null;
            OrientationChange = null;
			NumberEntered = null;
        }



    }
}
