/*
 * Reports the ends of "Kartica nokti izlazi" to InterfejsAnimacije. Its start reached while
 * playing backward (speed -1) calls AnimacijaZavrsilaNaStart, and its end reached while playing
 * forward (speed 1) calls AnimacijaZavrsilaNaEnd.
 */
using UnityEngine;

public class AnimOblikNoktaLevi : MonoBehaviour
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
