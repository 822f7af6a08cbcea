/*
 * Passes the 'Edit izlazi' clip on to the sibling ResetAll in the same direction. Speed 1 goes
 * through PlayFromStart and speed -1 through PlayFromEnd; any other speed passes nothing, and
 * StartEvent does nothing.
 */
using UnityEngine;

public class AnimPreview : MonoBehaviour {

	InterfejsAnimacije interfaceAnimacije;

	void Start()
	{
		interfaceAnimacije = GameObject.Find ("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void StartEvent()
	{
		if(animation["Edit izlazi"].speed==-1)
		{}
	}

	public void EndEvent()
	{
		if(animation["Edit izlazi"].speed==1)
		{
			transform.parent.FindChild("ResetAll").animation.PlayFromStart("Edit izlazi");
		}
		else if(animation["Edit izlazi"].speed==-1)
		{
			transform.parent.FindChild("ResetAll").animation.PlayFromEnd("Edit izlazi");
		}
	}
}
