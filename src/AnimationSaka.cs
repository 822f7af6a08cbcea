using UnityEngine;

/// <summary>
/// The camera on the hand. Target 0 is the whole hand, 1-5 a finger, 6 the copy view, 7 the photo
/// view. Going between the hand and a finger while painting swaps the zoom panels once the camera
/// arrives.
/// </summary>
public class AnimationSaka : MonoBehaviour
{
	private int target = 0;
	private int prethodni = 0;
	private float pomeraj = 1;
	private Vector3 odPozicije;
	private GameObject pritisnutNokat;

	public int Target
	{
		get { return target; }
		set
		{
			if (value >= 1 && value <= 5 && AnimHand.disableZoomIn)
				return;
			prethodni = target;
			target = value;
			Parser.isZoomOut = target == 0;
			if (target >= 1 && target <= 5)
			{
				Parser.lastPrstPresed = target;
				StikerManager.currentNail = Parser.getSakaObject(target).transform;
				GameObject.Find("Farbanje").GetComponent<Farbanje>().rendererTrenutnogNokta = Parser.getSakaObject(target).renderer;
			}
			odPozicije = transform.position;
			pomeraj = 0;
		}
	}

	Vector3 Pogled(int t)
	{
		if (t >= 1 && t <= 5)
			return Parser.getSakaObject(t).transform.position + new Vector3(0, 0, -4);
		Vector3 saka = Parser.getSakaObject(0).transform.position;
		return saka + (t == 7 ? new Vector3(0, 0.5f, -10) : new Vector3(0, 0.5f, -12));
	}

	void Update()
	{
		if (pomeraj < 1)
		{
			pomeraj = Mathf.Min(1, pomeraj + Time.deltaTime / 0.5f);
			transform.position = Vector3.Lerp(odPozicije, Pogled(target), pomeraj);
			bool prst = target >= 1 && target <= 5, bioPrst = prethodni >= 1 && prethodni <= 5;
			if (pomeraj >= 1 && InterfejsAnimacije.isInEditMode && ((prethodni == 0 && prst) || (bioPrst && target == 0)))
				GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().MoveCurrentZoomOutComand();
			return;
		}

		// A tap on a nail while on the whole hand zooms to it.
		if (!InterfejsAnimacije.isInEditMode || !Parser.isZoomOut || Interfejs.copyActiveState != -1 || GameObject.Find("MaskaScroll") != null)
			return;
		if (Input.GetMouseButtonDown(0))
			pritisnutNokat = PronadjiNokat();
		else if (Input.GetMouseButtonUp(0))
		{
			GameObject nokat = PronadjiNokat();
			if (nokat != null && nokat == pritisnutNokat)
				Target = nokat.GetComponent<NokatBase>().index;
			pritisnutNokat = null;
		}
	}

	GameObject PronadjiNokat()
	{
		RaycastHit hit;
		if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 500f, 1 << 9) && hit.collider.GetComponent<NokatBase>() != null)
			return hit.collider.gameObject;
		return null;
	}
}
