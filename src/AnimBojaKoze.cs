/*
 * Relays the ends of the "Kartica nokti izlazi" clip to the InterfejsAnimacije on "Interfejs
 * kamera". Reaching the start while playing backward (speed -1) calls AnimacijaZavrsilaNaStart,
 * and reaching the end while playing forward (speed 1) calls AnimacijaZavrsilaNaEnd.
 */
using UnityEngine;

public class AnimBojaKoze : MonoBehaviour
{
	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void StartEvent()
	{
		if (gameObject.animation["Kartica nokti izlazi"].speed == -1f)
		{
			interfaceAnimacije.AnimacijaZavrsilaNaStart();
		}
	}

	public void EndEvent()
	{
		if (gameObject.animation["Kartica nokti izlazi"].speed == 1f)
		{
			interfaceAnimacije.AnimacijaZavrsilaNaEnd();
		}
	}
}
