/*
 * Reports the ends of the "Interfejs desni se sklanja" clip to InterfejsAnimacije. The start
 * reached backward calls AnimacijaZavrsilaNaStart, and the end reached forward calls
 * AnimacijaZavrsilaNaEnd and then ModPaletaZavrsilaAnimacijuChangeMod, in that order.
 */
using UnityEngine;

public class AnimInterfejsRight : MonoBehaviour
{
	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	private void Update()
	{
	}

	public void StartEvent()
	{
		if (gameObject.animation["Interfejs desni se sklanja"].speed == -1f)
		{
			interfaceAnimacije.AnimacijaZavrsilaNaStart();
		}
	}

	public void EndEvent()
	{
		if (gameObject.animation["Interfejs desni se sklanja"].speed == 1f)
		{
			interfaceAnimacije.AnimacijaZavrsilaNaEnd();
			interfaceAnimacije.ModPaletaZavrsilaAnimacijuChangeMod();
		}
	}
}
