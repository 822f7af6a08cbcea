/*
 * Plays "Cirkoni odlaze" and, once it ends while playing forward, reports
 * ModPaletaZavrsilaAnimacijuChangeMod or ModPaletaZavrsilaAnimacijuPrevNext to InterfejsAnimacije,
 * as the caller chose.
 */
using UnityEngine;

public class AnimPaleteOdlaze : MonoBehaviour
{
	private bool changeMode;

	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void PlayAnimPaleteOdlaze(bool isChangeMode)
	{
		// Must be set before the clip starts, because EndEvent reads it when the clip finishes.
		changeMode = isChangeMode;
		gameObject.animation.PlayFromStart("Cirkoni odlaze");
	}

	public void EndEvent()
	{
		if (gameObject.animation["Cirkoni odlaze"].speed == 1f)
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
