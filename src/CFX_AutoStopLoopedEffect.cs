/*
 * Each time the object is enabled, it counts down effectDuration, then stops the particle system
 * and any CFX_Demo_Translate on it.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]

public class CFX_AutoStopLoopedEffect : MonoBehaviour {

	public	float				effectDuration = 2.5f;

	private	float				d;


	private void OnEnable()
	{
		d = effectDuration;
	}


	private void Update () {
		// The d > 0 guard makes the stop run once per enable.
		if (d > 0) 
		{
			d-=Time.deltaTime;
			if (d <= 0) 
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate t=gameObject.GetComponent<CFX_Demo_Translate>();
				if(t!=null)
					t.enabled=false;
			}
		}
	}
}
