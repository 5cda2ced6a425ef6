/*
 * Empty Unity component: Start and Update run but do nothing.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour
{


	void Start ()
	{
	
	}
	

	void Update ()
	{
		
	}
		
}
