/*
 * Caches the InterfejsAnimacije from "Interfejs kamera"; its handlers test which way "Kartica
 * nokti izlazi" is playing but take no action in either case.
 */
using UnityEngine;

public class AnimOblikNoktaDesni : MonoBehaviour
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
		}
	}

	public void EndEvent()
	{
		if (gameObject.animation["Kartica nokti izlazi"].speed == 1f)
		{
		}
	}
}
