/*
 * Reports the ends of "Izlazi photo dugme" to InterfejsAnimacije. The start reached backward calls
 * AnimacijaZavrsilaNaStart, and the end reached forward calls AnimacijaZavrsilaNaEnd.
 */
using UnityEngine;

public class AnimPhotoMeni : MonoBehaviour
{
	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void StartEvent()
	{
		if (gameObject.animation["Izlazi photo dugme"].speed == -1f)
		{
			interfaceAnimacije.AnimacijaZavrsilaNaStart();
		}
	}

	public void EndEvent()
	{
		if (gameObject.animation["Izlazi photo dugme"].speed == 1f)
		{
			interfaceAnimacije.AnimacijaZavrsilaNaEnd();
		}
	}
}
