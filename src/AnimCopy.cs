/*
 * Passes the 'Edit izlazi' clip's direction on to the sibling ResetAll. When the clip runs in
 * reverse (speed -1) and PlayAnimDugmiciOdlaze was given true, StartEvent asks the
 * InterfejsAnimacije on "Interfejs kamera" to zoom out with false.
 */
using UnityEngine;

public class AnimCopy : MonoBehaviour {

	bool changeMode;
	InterfejsAnimacije interfaceAnimacije;

	void Start()
	{
		interfaceAnimacije = GameObject.Find ("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void PlayAnimDugmiciOdlaze(bool isChangeMode)
	{
		changeMode = isChangeMode;
		animation.PlayFromEnd ("Edit izlazi");
	}
	public void StartEvent()
	{
		if(animation["Edit izlazi"].speed==-1)
		{
			if(changeMode)
				interfaceAnimacije.ModZoomOutComand(false);
		}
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
