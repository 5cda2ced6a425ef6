using UnityEngine;

public class ScoreTextAnimator : TextAnimator {

	// Use this for initialization
	void Start ()
	{
	}
	
	public override void Animate(string newValue)
	{
		//evoke a response on score being added
		int dif = 0;
		// Both strings must parse as integers or int.Parse throws.
		dif = int.Parse ( newValue ) - int.Parse ( text.text );

		//super fancy shit
		if ( HealthBarGod.GetIsPlayerOnFire() )
			anim.SetBool ( "RainbowBox", true );
		else 
			anim.SetBool("RainbowBox",false);
		
		// Checked in order, so TIER_THREE must be below TIER_TWO for tier 2 to be reachable.
		// Resetting first drops a pending trigger.
		if ( 0 < dif && dif <= Score.TIER_THREE )
		{
			anim.ResetTrigger("EvokeTier3");
			anim.SetTrigger("EvokeTier3");
		} else if ( 0 < dif && dif <= Score.TIER_TWO )
		{
			anim.ResetTrigger("EvokeTier2");
			anim.SetTrigger("EvokeTier2");
		} else if ( 0 < dif )
		{
			anim.ResetTrigger("EvokeTier1");
			anim.SetTrigger("EvokeTier1");
		} else if ( dif <= 0 )
		{
			//this is basically mixing two different paths of incramentation... might need to keep for
			//future difffitities.
			anim.ResetTrigger("EvokeTier0");
			anim.SetTrigger("EvokeTier0");
		}
		
		base.Animate(newValue);
	}
}
