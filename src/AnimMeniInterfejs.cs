/*
 * Chains two clips on one object: once "Meni izlazi" or "Settings izlazi" has played backward to
 * its start, the other clip starts forward.
 */
using UnityEngine;

public class AnimMeniInterfejs : MonoBehaviour
{
	private InterfejsAnimacije interfaceAnimacije;

	private void Start()
	{
		interfaceAnimacije = GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>();
	}

	public void StartEvent()
	{
		if (gameObject.animation["Meni izlazi"].speed == -1f)
		{
			gameObject.animation.PlayFromStart("Settings izlazi");
			// Each swap passes the "New Text" child of "Dugme inventori" to
			// LanguageManager.SetSettings, with true after the Meni clip and false after the
			// Settings clip.
			GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetSettings(GameObject.Find("Dugme inventori").transform.FindChild("New Text").gameObject, true);
		}
	}

	public void StartEventSettings()
	{
		if (gameObject.animation["Settings izlazi"].speed == -1f)
		{
			gameObject.animation.PlayFromStart("Meni izlazi");
			GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetSettings(GameObject.Find("Dugme inventori").transform.FindChild("New Text").gameObject, false);
		}
	}
}
