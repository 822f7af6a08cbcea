/*
 * When "Loading vrti dolazi" finishes playing forward, switches the object to the "Loading vrti"
 * clip; any speed other than 1 does nothing.
 */
using UnityEngine;

public class AnimLoadingCircle : MonoBehaviour
{
	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void StartEvent()
	{
	}

	public void EndEvent()
	{
		if (gameObject.animation["Loading vrti dolazi"].speed == 1f)
		{
			gameObject.animation.PlayFromStart("Loading vrti");
		}
	}
}
