/*
 * When "Intro privanex" finishes forward, plays "Lak iz menija nestaje" on "Holder lakova meni",
 * then "Lakovi meni idle" half a second later.
 */
using UnityEngine;

public class AnimLoadingIntro : MonoBehaviour
{
	public void EndEvent()
	{
		if (gameObject.animation["Intro privanex"].speed == 1f)
		{
			GameObject.Find("Holder lakova meni").animation.PlayFromEnd("Lak iz menija nestaje");
			Invoke("WaitForIdle", 0.5f);
		}
	}

	private void WaitForIdle()
	{
		GameObject.Find("Holder lakova meni").animation.PlayFromEnd("Lakovi meni idle");
	}
}
