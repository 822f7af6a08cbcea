/*
 * Controls two slide-out panels, poses and backgrounds, so that one is out at a time. Clicking the
 * other button plays the open panel back from its end, and when that reversal reaches its start,
 * the matching StartEvent plays the other panel forward. Both panel colliders are disabled for
 * every transition and re-enabled when either clip finishes forward. SetPoza applies the chosen
 * pose to the hand's Animator, and SetPozadina applies the chosen background to "WorldSphere".
 */
using UnityEngine;

public class AnimPozePozadine : MonoBehaviour
{
	private bool isPosesPresed;

	private bool isPozadinePresed;

	private string lastPoza = "Poza1";

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnClickPoze()
	{
		// Closing backgrounds here clears its flag; StartEventPozadine then sets isPosesPresed and
		// opens poses.
		if (isPozadinePresed)
		{
			isPozadinePresed = false;
			DisableColliders();
			gameObject.animation.PlayFromEnd("Pozadine izlaze");
		}
		else if (!isPosesPresed)
		{
			isPosesPresed = true;
			DisableColliders();
			gameObject.animation.PlayFromStart("Poze izlaze");
		}
		else
		{
			Debug.Log("PozePretisnute");
		}
	}

	public void OnClickPozadine()
	{
		if (isPosesPresed)
		{
			isPosesPresed = false;
			DisableColliders();
			animation.PlayFromEnd("Poze izlaze");
		}
		else if (!isPozadinePresed)
		{
			isPozadinePresed = true;
			DisableColliders();
			gameObject.animation.PlayFromStart("Pozadine izlaze");
		}
	}

	private void DisableColliders()
	{
		transform.FindChild("POZADINE").GetComponent<BoxCollider>().enabled = false;
		transform.FindChild("POZE").GetComponent<BoxCollider>().enabled = false;
	}

	private void EnableColliders()
	{
		transform.FindChild("POZADINE").GetComponent<BoxCollider>().enabled = true;
		transform.FindChild("POZE").GetComponent<BoxCollider>().enabled = true;
	}

	public void StartEventPozadine()
	{
		if (gameObject.animation["Pozadine izlaze"].speed == -1f)
		{
			isPosesPresed = true;
			DisableColliders();
			gameObject.animation.PlayFromStart("Poze izlaze");
		}
	}

	public void StartEventPoze()
	{
		if (gameObject.animation["Poze izlaze"].speed == -1f)
		{
			isPozadinePresed = true;
			DisableColliders();
			gameObject.animation.PlayFromStart("Pozadine izlaze");
		}
	}

	public void EndEventPozadine()
	{
		if (gameObject.animation["Pozadine izlaze"].speed == 1f)
		{
			EnableColliders();
		}
	}

	public void EndEventPoze()
	{
		if (gameObject.animation["Poze izlaze"].speed == 1f)
		{
			EnableColliders();
		}
	}

	public void SetPoza(string pozaName)
	{
		// lastPoza starts as "Poza1", so a first call with "Poza1" is skipped.
		if (lastPoza != pozaName)
		{
			Debug.Log("SetPoza " + pozaName);
			lastPoza = pozaName;
			int integer = GameObject.Find("HandLoRezNailsHiRezLinked06 1").GetComponent<Animator>().GetInteger("flagPoza");
			// "flag" becomes the old flagPoza plus 2: from flagPoza 1, choosing "Poza3" sets flag
			// to 3 and then flagPoza to 3. A name outside the four cases still updates lastPoza
			// and flag but leaves flagPoza unchanged.
			GameObject.Find("HandLoRezNailsHiRezLinked06 1").GetComponent<Animator>().SetInteger("flag", integer + 2);
			switch (pozaName)
			{
			case "Poza1":
				GameObject.Find("HandLoRezNailsHiRezLinked06 1").GetComponent<Animator>().SetInteger("flagPoza", 1);
				break;
			case "Poza2":
				GameObject.Find("HandLoRezNailsHiRezLinked06 1").GetComponent<Animator>().SetInteger("flagPoza", 2);
				break;
			case "Poza3":
				GameObject.Find("HandLoRezNailsHiRezLinked06 1").GetComponent<Animator>().SetInteger("flagPoza", 3);
				break;
			case "Poza4":
				GameObject.Find("HandLoRezNailsHiRezLinked06 1").GetComponent<Animator>().SetInteger("flagPoza", 4);
				break;
			}
		}
		else
		{
			Debug.Log("Ista Poza");
		}
	}

	public void SetPozadina(string pozadinaName)
	{
		Color color = new Color(17f / 255f, 4f / 255f, 17f / 255f, 1f);
		Texture2D texture2D = null;
		// A name outside the four cases keeps the default color and loads no texture, so only the
		// color is applied.
		switch (pozadinaName)
		{
		case "pozadina1":
			texture2D = (Texture2D)Resources.Load("Texture/back_Default");
			break;
		case "pozadina2":
			texture2D = (Texture2D)Resources.Load("Texture/back_Svetalca");
			color = new Color(109f / 255f, 28f / 255f, 56f / 255f, 1f);
			break;
		case "pozadina3":
			texture2D = (Texture2D)Resources.Load("Texture/back_Towel");
			color = new Color(75f / 255f, 54f / 255f, 8f / 255f, 1f);
			break;
		case "pozadina4":
			texture2D = (Texture2D)Resources.Load("Texture/back_WhiteSatin");
			color = new Color(18f / 255f, 47f / 255f, 71f / 255f, 1f);
			break;
		}
		// Resources.Load yields null when no asset exists at the path; the sphere's texture is
		// then left as it was, while its color is still set.
		if (texture2D != null)
		{
			GameObject.Find("WorldSphere").renderer.material.SetTexture("_node_2", texture2D);
		}
		GameObject.Find("WorldSphere").renderer.material.SetColor("_node_41", color);
	}
}
