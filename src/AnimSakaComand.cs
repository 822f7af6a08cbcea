/*
 * Plays "Kartica nokti izlazi" back from its end and, if the caller asked for a mode change, calls
 * ModZoomOutComand(false) when the reversal reaches the clip's start.
 */
using UnityEngine;

public class AnimSakaComand : MonoBehaviour
{
	private bool changeMode;

	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void PlayAnimDugmiciOdlaze(bool isChangeMode)
	{
		// Read by StartEvent when the reversal reaches the start.
		changeMode = isChangeMode;
		gameObject.animation.PlayFromEnd("Kartica nokti izlazi");
	}

	public void StartEvent()
	{
		if (gameObject.animation["Kartica nokti izlazi"].speed == -1f && changeMode)
		{
			interfaceAnimacije.ModZoomOutComand(false);
		}
	}

	public void EndEvent()
	{
		if (gameObject.animation["Kartica nokti izlazi"].speed == 1f)
		{
		}
	}
}
