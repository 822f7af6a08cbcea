/*
 * Spins this object about its local Y axis while the left mouse button drags from a point whose
 * raycast hits layer 15. It does nothing while Interfejs.copyActiveState is not -1.
 */
using UnityEngine;

public class RotacijaRuke : MonoBehaviour {

	public Camera mainCamera;
	GameObject clickedItem;
	GameObject releasedItem;
	bool isRotating = false;
	Vector3 prethodnaPozicija = new Vector3(0f,0f,0f);
	Vector3 defaultRotacija;
	// Use this for initialization
	void Start () {
		// Kept so ResetRotate can return to the starting rotation.
		defaultRotacija = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Interfejs.copyActiveState!=-1 )
			return;

		if(Input.GetMouseButtonDown(0)) 
		{
			prethodnaPozicija = Input.mousePosition;
			clickedItem = this.RaycastFunction(Input.mousePosition);
			if(clickedItem!=null)
			{
				isRotating = true;
			}else
			{
				isRotating = false;
			}
		}else if(Input.GetMouseButtonUp(0)) 
		{
			releasedItem = this.RaycastFunction(Input.mousePosition);
			if(releasedItem!=null && clickedItem!=null)
			{
				Debug.Log("releasedItem.name "+releasedItem.name);
				if(clickedItem.name==releasedItem.name)
				{
				}
			}

		}else if (Input.GetMouseButton(0) ) { 
			// Moves shorter than Screen.width/200 pixels are ignored; this is integer division, so
			// the threshold is 5 on a screen 1080 wide. The anchor point moves only when a step is
			// applied.
			if(Vector2.Distance(prethodnaPozicija,Input.mousePosition)>Screen.width/200 && isRotating)
			{
				float horizontal = (Input.mousePosition.x - prethodnaPozicija.x)/mainCamera.aspect;
				prethodnaPozicija = Input.mousePosition;
				RotateHand(horizontal);
			}
		}
	}
	public void ResetRotate()
	{
		transform.eulerAngles = defaultRotacija;
	}
	public void RotateHand(float speed)
	{
		// lefD is the y component of the quaternion for 90 degrees about Y, about 0.707, so each
		// unit of speed turns about 0.53 degrees.
		float lefD = Quaternion.Euler(0,90,0).y;
		gameObject.transform.Rotate(new Vector3(0f,1f,0f), speed*lefD*0.75f, Space.Self);
	}
	GameObject RaycastFunction(Vector3 vector)
	{
		// Only colliders on layer 15 within 500 units are hit.
		int layerMask = 1 << 15;
		Ray ray = mainCamera.ScreenPointToRay(vector);
		
		RaycastHit hit;
		// Casts the ray and get the first game object hit
		if(Physics.Raycast(ray, out hit, 500,layerMask))
		{
			return hit.collider.gameObject;
		}else
		{
			return null;
		}		
	}
}
