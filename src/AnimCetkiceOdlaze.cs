/*
 * Plays the "Odlaze cetkice" clip and, when it ends while playing forward, reports either
 * ModPaletaZavrsilaAnimacijuChangeMod or ModPaletaZavrsilaAnimacijuPrevNext to InterfejsAnimacije,
 * as the caller chose.
 */
using UnityEngine;

public class AnimCetkiceOdlaze : MonoBehaviour
{
	private bool changeMode;

	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	private void Update()
	{
	}

	public void PlayAnimCetkiceOdlaze(bool isChangeMode)
	{
		// Stored before playback starts, so EndEvent sees the caller's choice when the clip
		// finishes.
		changeMode = isChangeMode;
		gameObject.animation.PlayFromStart("Odlaze cetkice");
	}

	public void EndEvent()
	{
		if (gameObject.animation["Odlaze cetkice"].speed == 1f)
		{
			if (changeMode)
			{
				interfaceAnimacije.ModPaletaZavrsilaAnimacijuChangeMod();
			}
			else
			{
				interfaceAnimacije.ModPaletaZavrsilaAnimacijuPrevNext();
			}
		}
	}
}
