using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public class ScoreUI : MonoBehaviour
{
	//singeltons for quick refs
	public static ScoreUI self;
	static List<scorePoolObject> popups = new List<scorePoolObject>();	//a list of popups

	[SerializeField]
	GameObject scorePopupPrefab;

	void Awake()
	{
		//singeltons for quick ref
		if ( self == null )
			self = this;

		//this is the list of popups
		popups = new List<scorePoolObject>();	
		//just to make sure its set active so the coroutines can do their thingus.
		if ( !gameObject.activeSelf )
			gameObject.SetActive ( true );
	}

	//checks to see if a score popup already exists, if not will make a new one.
	public static scorePoolObject getPopup()
	{
		foreach ( scorePoolObject obj in popups )
		{
			if ( !obj.gameObject.activeInHierarchy )
			{
				return obj;
			}
		}
		//if this is mission control: WE HAVE A NEW OBJECT!
		scorePoolObject newObj = Instantiate<GameObject> ( self.scorePopupPrefab, self.gameObject.transform ).GetComponent<scorePoolObject>();
		popups.Add ( newObj );
		return newObj;
	}

	public static void TakePosition ( Vector3 enemyPos, int score )
	{
		
		if ( HealthBarGod.GetIsPlayerOnFire () )
			score *= 2;
		
		//adds animation plus position, then activtes the object, executing and setting the state machine.
		scorePoolObject newObj = getPopup();
		newObj.gameObject.SetActive(true);
		Vector3 appendScale = Vector3.one * 1.2f;
		int appendScore = score;
        //bad score
        if (score < 0)
        {
            newObj.transform.GetComponentInChildren<Text>().color = Color.red;
			appendScale = Vector3.one * 2.0f;
        }
        //yo, what score?
        else if (0 <= score && score <= 199)
        {
            newObj.transform.GetComponentInChildren<Text>().color = Color.green;
			appendScale = Vector3.one;
            //good score
        }
        else if (200 <= score && score <= 299)
        {
            newObj.transform.GetComponentInChildren<Text>().color = Color.yellow;
			appendScale = Vector3.one * 1.3f;
            //great score
        }
        else if (300 <= score && score <= 399)
        {
            newObj.transform.GetComponentInChildren<Text>().color = Color.cyan;
			
            //orgasmic score
        }
        else if (400 <= score && score <= 499)
        {
            newObj.transform.GetComponentInChildren<Text>().color = Color.magenta;
			
            //haho no
        }
        else if (500 <= score && score < 99999 )
        {
            newObj.transform.GetComponentInChildren<Text>().color = Color.white;
			
        }
		newObj.transform.localScale = appendScale;

		//make sure its above the enemy and then close the vertical gap.
		float dist = UnityEngine.Random.Range ( 1.1f, 1.9f );//the qjuietness makes them speed up and slow down a little
		enemyPos += Vector3.up * 2 * dist;
		newObj._transform.position = enemyPos;
		AudioRecycler.playSound ( 5, 1 );
		newObj._text.text = (score < 0 ? "" : "+") + score;
	}
}
