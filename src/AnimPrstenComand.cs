/*
 * When "Bira prst" finishes playing forward, moves the object on to its "bira prst idle" clip.
 */
using UnityEngine;

public class AnimPrstenComand : MonoBehaviour
{
	private Interfejs interfaceObj;

	private void Start()
	{
		interfaceObj = GameObject.Find("Interfejs kamera").GetComponent<Interfejs>();
	}

	public void StartEvent()
	{
	}

	public void EndEvent()
	{
		if (gameObject.animation["Bira prst"].speed == 1f)
		{
			gameObject.animation.PlayFromStart("bira prst idle");
		}
	}
}
