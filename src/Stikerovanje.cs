using UnityEngine;

/// <summary>
/// Placed stickers and rhinestones: a tap selects one and shows its command holder, a press
/// elsewhere deselects it, a drag moves it over its nail, and the command buttons turn, scale,
/// copy and remove it.
/// </summary>
public class Stikerovanje : MonoBehaviour
{
	public static bool isInStikerovanjeMode = false;
	/// <summary>The turn of the last piece turned, kept for the next piece placed.</summary>
	public static float lastRotationPosZ = 0;

	private Camera kamera;
	private GameObject stiker;
	private GameObject pritisnut;

	void Awake()
	{
		kamera = GameObject.Find("Main Camera").camera;
	}

	void Update()
	{
		if (!InterfejsAnimacije.isInEditMode || !isInStikerovanjeMode || GameObject.Find("MaskaScroll") != null)
			return;
		// While a command button is held nothing moves or deselects.
		if (Interfejs.isStikerRotationMode || Interfejs.isStikerZoomMode || Interfejs.isStikerRemovePresed || Interfejs.isStikerCopyPresed)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			pritisnut = PronadjiStiker();
			if (pritisnut != null)
				ShowStikerCommandHolder(pritisnut);
			else if (stiker != null)
			{
				stiker = null;
				GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetStikerComandHolder(new Vector3(-500, -500, 0));
			}
		}
		else if (Input.GetMouseButton(0) && pritisnut != null && pritisnut == stiker)
		{
			RaycastHit hit;
			Transform nokat = stiker.transform.parent.parent;
			if (Physics.Raycast(kamera.ScreenPointToRay(Input.mousePosition), out hit, 500f, 1 << 9) && hit.collider.transform == nokat)
			{
				stiker.transform.position = hit.point + hit.normal * 0.002f;
				stiker.transform.forward = -hit.normal;
				stiker.transform.eulerAngles = new Vector3(stiker.transform.eulerAngles.x, stiker.transform.eulerAngles.y, stiker.GetComponent<LastRotation>().lastRotationPosZ);
				ShowStikerCommandHolder(stiker);
			}
		}
		else if (Input.GetMouseButtonUp(0))
			pritisnut = null;
	}

	/// <summary>Placed pieces answer rays on layer 10.</summary>
	GameObject PronadjiStiker()
	{
		RaycastHit hit;
		if (Physics.Raycast(kamera.ScreenPointToRay(Input.mousePosition), out hit, 500f, 1 << 10))
			return hit.collider.gameObject;
		return null;
	}

	public void ShowStikerCommandHolder(GameObject piece)
	{
		stiker = piece;
		GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetStikerComandHolder(kamera.WorldToScreenPoint(piece.transform.position));
	}

	public void RemoveStiker()
	{
		if (stiker != null)
			Destroy(stiker);
		stiker = null;
	}

	public void CopyStiker()
	{
		if (stiker == null)
			return;
		StikerManager stikerManager = GetComponent<StikerManager>();
		if (stiker.GetComponent<Stiker>() != null)
			stikerManager.AddSticker(stiker.GetComponent<Stiker>());
		else
			stikerManager.AddCirkon(stiker.GetComponent<Cirkon>());
	}

	public void ZoomStiker(float razlika)
	{
		if (stiker == null)
			return;
		float faktor = Mathf.Clamp(1 + razlika * 0.01f, 0.5f, 1.5f);
		Vector3 s = stiker.transform.localScale * faktor;
		if (s.x > 0.2f && s.x < 5f)
			stiker.transform.localScale = s;
	}

	public void RotateStiker(float razlika)
	{
		if (stiker == null)
			return;
		stiker.transform.Rotate(Vector3.forward, razlika, Space.Self);
		lastRotationPosZ = stiker.transform.eulerAngles.z;
		stiker.GetComponent<LastRotation>().lastRotationPosZ = lastRotationPosZ;
	}
}
