/*
 * Fades the "MaskaScroll" overlay in step with the "SHOP izlazi" clip. A forward start shows the
 * mask with a positive alpha step, a backward end makes the step negative, and Update applies the
 * step once per frame while the mask is active.
 */
using UnityEngine;

public class AnimCeoShop : MonoBehaviour
{
	public GameObject maskaScroll;

	private float alphaGradient = 6f;

	private void Start()
	{
		maskaScroll = GameObject.Find("MaskaScroll");
		maskaScroll.SetActive(false);
	}

	private void Update()
	{
		if (maskaScroll.activeSelf)
		{
			// Example: rising by 6/255 per frame stops at 198/255, since one more step would reach
			// 200/255; falling from there deactivates the mask at 6/255.
			if (maskaScroll.renderer.material.color.a + alphaGradient > 0f)
			{
				if (maskaScroll.renderer.material.color.a + alphaGradient < 200f / 255f)
				{
					maskaScroll.renderer.material.color = new Color(maskaScroll.renderer.material.color.r, maskaScroll.renderer.material.color.g, maskaScroll.renderer.material.color.b, maskaScroll.renderer.material.color.a + alphaGradient);
				}
			}
			else
			{
				maskaScroll.SetActive(false);
			}
		}
	}

	public void StartEvent()
	{
		if (gameObject.animation["SHOP izlazi"].speed == 1f)
		{
			alphaGradient = 6f / 255f;
			maskaScroll.SetActive(true);
		}
	}

	public void EndEvent()
	{
		if (gameObject.animation["SHOP izlazi"].speed == -1f)
		{
			alphaGradient = -6f / 255f;
			if (ModeManager.mode == "LAKOVI" || ModeManager.mode == "PATERNS")
			{
				Debug.Log("izalzi lak");
				GameObject.Find("Lak holder").animation.PlayFromStart("izalzi lak");
			}
		}
	}
}
