/*
 * Plays "Kartica nokti izlazi" back from its end and, when a mode change was requested, calls
 * ModZoomOutComand(true) once the reversal reaches the clip's start; reaching the end does
 * nothing.
 */
using UnityEngine;

public class AnimSingleNokatComand : MonoBehaviour
{
	private bool changeMode;

	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void PlayAnimDugmiciOdlaze(bool isChangeMode)
	{
		changeMode = isChangeMode;
		gameObject.animation.PlayFromEnd("Kartica nokti izlazi");
	}

	public void StartEvent()
	{
		if (gameObject.animation["Kartica nokti izlazi"].speed == -1f && changeMode)
		{
			interfaceAnimacije.ModZoomOutComand(true);
		}
	}

	public void EndEvent()
	{
	}
}
