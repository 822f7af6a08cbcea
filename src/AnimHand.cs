/*
 * Runs the 'Edit izlazi' clip through PlayFromEnd, but only the object named Hand passes the
 * clip's direction on to the Reset object or requests a zoom-out with true. A static flag blocks
 * zoom-in from PlayAnimDugmiciOdlaze until StartEvent runs.
 */
using UnityEngine;

public class AnimHand : MonoBehaviour {

	bool changeMode;
	InterfejsAnimacije interfaceAnimacije;
	/// <summary>
	/// One flag shared by every instance, so any instance can set it and any StartEvent clears it,
	/// whatever the object's name.
	/// </summary>
	public static bool disableZoomIn=false;

	void Start()
	{
		interfaceAnimacije = GameObject.Find ("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void PlayAnimDugmiciOdlaze(bool isChangeMode)
	{
		Debug.Log ("PlayAnimDugmiciOdlaze _ " + name);
		changeMode = isChangeMode;
		animation.PlayFromEnd ("Edit izlazi");
		disableZoomIn = true;
	}
	public void StartEvent()
	{
		if(name.Equals("Hand") && animation["Edit izlazi"].speed==-1)
		{
			if(changeMode)
				interfaceAnimacije.ModZoomOutComand(true);
		}
		Debug.Log ("END-PlayAnimDugmiciOdlaze _ " + name);
		disableZoomIn=false;
	}
	public void EndEvent()
	{
		if(name.Equals("Hand"))
		{
			if(animation["Edit izlazi"].speed==1)
			{
				GameObject.Find("Reset").animation.PlayFromStart("Edit izlazi");
			}
			else if(animation["Edit izlazi"].speed==-1)
			{
				GameObject.Find("Reset").animation.PlayFromEnd("Edit izlazi");
			}
		}
	}
}
