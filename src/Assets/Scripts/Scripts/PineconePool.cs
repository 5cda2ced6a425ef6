//depreciated code


using UnityEngine;
using System.Collections;

using com.minenix.kingofmaine;

public class PineconePool : MonoBehaviour {

	static Pinecone[] pineconePool = null;		//just a collection of pinecones

	static PineconePool self = null; //hard link to self so we dont have to GetComponent
	// Use this for initialization
	void Start () 
	{
		OnLevelWasLoaded();
	}
	
	public void OnLevelWasLoaded()
	{
		if ( self == null )
			self = this;
		//check to see if the pool still exsits, then check again for number of pinecones throughout the current level
		if ( pineconePool == null )
		{
			GameObject[] pineconeObjs = GameObject.FindGameObjectsWithTag("Pinecone");
			pineconePool = new Pinecone[pineconeObjs.Length];

			for( int i = 0; i < pineconePool.Length; i++ )
			{
				pineconePool[i] = pineconeObjs[i].GetComponent<Pinecone>();
			}
		}
	}

	IEnumerator spewPineconesAuto ()
	{
		foreach ( Pinecone p in pineconePool )
		{
			if ( p != null ) //at first it checks to see if the Pinecone is even in the scene
			{
				if ( p.gameObject.activeInHierarchy == false )  //then it sees if it is not being used currently
				{
					
				}
			}
		}
		yield return null; //we dont need the let go through bulletPool to slow things down
	}

	//reveive the call from the consumed character. 
	public static void spewPinecones ()
	{
		self.StartCoroutine ( self.spewPineconesAuto());
	}


}
