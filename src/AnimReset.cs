/*
 * Passes the 'Edit izlazi' direction on to a sibling named Undo only when one exists, so a reset
 * without an Undo sibling ends the chain. StartEvent and the cached InterfejsAnimacije take no
 * action.
 */
using UnityEngine;

public class AnimReset : MonoBehaviour {

	InterfejsAnimacije interfaceAnimacije;

	void Start()
	{
		interfaceAnimacije = GameObject.Find ("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void StartEvent()
	{
		if(animation["Edit izlazi"].speed==-1)
		{
		}
	}

	public void EndEvent()
	{
		if(transform.parent.FindChild ("Undo") != null)
		{
			if(animation["Edit izlazi"].speed==1)
			{
				transform.parent.FindChild("Undo").animation.PlayFromStart("Edit izlazi");
			}
			else if(animation["Edit izlazi"].speed==-1)
			{
				transform.parent.FindChild("Undo").animation.PlayFromEnd("Edit izlazi");
			}
		}
	}
}
