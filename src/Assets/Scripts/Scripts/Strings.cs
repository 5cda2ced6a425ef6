/*
 * Holds only empty WelcomeMenu and MainMenu regions; defines no members.
 */
using UnityEngine;

public class Strings : MonoBehaviour {
	#region WelcomeMenu
	
	#endregion
	#region MainMenu
	
	#endregion
}
