/*
 * Ends the chain: both handlers check the speed and do nothing.
 */
using UnityEngine;

public class AnimUndo : MonoBehaviour {

	void Start()
	{
	}

	public void StartEvent()
	{
		if(animation["Edit izlazi"].speed==-1)
		{
		}
	}

	public void EndEvent()
	{
		if(animation["Edit izlazi"].speed==1)
		{}
	}
}
