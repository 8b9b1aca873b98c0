using UnityEngine;

namespace Calculator
{
	/// <summary>
	/// Carries no behaviour of its own, because Start and Update are empty.
	/// </summary>
	public class HelpPanel : MonoBehaviour
	{

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
	}
}
