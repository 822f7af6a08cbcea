using UnityEngine;

/// <summary>The camera flash of the photo step.</summary>
public class Blic : MonoBehaviour
{
	public void opaliBlic()
	{
		animation.PlayFromStart("Blic");
		SoundManager.PlayShutter();
		GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().StartCoroutine("SetScreenShootShare");
	}
}
