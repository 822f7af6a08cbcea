using UnityEngine;

/// <summary>The alert popup: a text and a close button.</summary>
public class AlertMessage : MonoBehaviour
{
	public void SetAlertText(string text)
	{
		transform.FindChild("New Text").GetComponent<TextMesh>().text = text;
		animation.PlayFromStart("Popup reset");
		SoundManager.PlayPopout();
	}

	public void HideAlert()
	{
		animation.PlayFromEnd("Popup reset");
	}
}
