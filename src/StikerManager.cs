/*
 * Spawns stickers and rhinestones on nails and clears them again. The editor overloads parent a
 * clone under the StikerHolder or CirkonHolder of the static currentNail, raycast it onto a layer
 * 9 surface and place it just above that surface, facing it. The overloads that take a nail
 * Transform rebuild a decoration on that nail from item data, with no raycast. The Clear methods
 * and HaveCirkonStiker read the same two holders, on one nail or on the five nails from
 * Parser.getSakaObject.
 */
using UnityEngine;

public class StikerManager : MonoBehaviour {
	public GameObject stiker;
	public GameObject cirkon;
	private Vector3 startPosition;
	/// <summary>
	/// Set by name in Start; the overloads without a nail argument attach here, so they need Start
	/// to have run first.
	/// </summary>
	public static Transform currentNail;
	private int count;


	void Start () {
		currentNail = GameObject.Find("2IndexEdgeNAIL_OBJ").transform;
		startPosition =  new Vector3(0.1082497f,1.2429569f,0.1245143f);
		// Clones take their position from startPosition, so moving the template 500 units along x
		// does not affect where they appear.
		stiker.transform.position = new Vector3(stiker.transform.position.x - 500 , stiker.transform.position.y, stiker.transform.position.z);
	}

	void Update () {
		if(count < 7)
			count++;
	}

	public void AddSticker(Stiker stikerGO){
		
		GameObject gvir = (GameObject) Instantiate(stiker , startPosition ,stiker.transform.rotation );
		gvir.name = "Stiker";
        gvir.transform.parent = currentNail.FindChild("StikerHolder").transform ;
		// Local z is reduced by 0.1 in the nail's space, giving the raycast below a starting point
		// before the surface.
		gvir.transform.localPosition =  new Vector3(startPosition.x,startPosition.y, startPosition.z-0.1f);
		
		gvir.transform.localScale = stikerGO.transform.localScale;
		gvir.transform.localRotation = stikerGO.transform.localRotation;
		gvir.GetComponent<LastRotation>().lastRotationPosZ = Stikerovanje.lastRotationPosZ;
		
		gvir.GetComponent<Stiker>().SetStiker( stikerGO.dataItem.GetCopy() );
		
		gameObject.GetComponent<Stikerovanje>().ShowStikerCommandHolder(gvir);
		
		
		
		// The clone's position is projected to a screen pixel, and a ray from Main Camera through
		// that pixel tests layer 9 only; a hit places the clone 0.002 units off the surface with
		// forward set to minus the normal, while a miss leaves it at the local start point.
		RaycastHit hit= new RaycastHit();
		int mask = 1 << 9;
		Vector3 screenPos = GameObject.Find("Main Camera").camera.WorldToScreenPoint( gvir.transform.position );
		if (	Physics.Raycast(GameObject.Find("Main Camera").camera.ScreenPointToRay(screenPos), out hit, 500f,mask)) {
			gvir.transform.position  = hit.point+hit.normal*0.002f;
            gvir.transform.forward =  -hit.normal;
		}
		
		
		
		// Setting forward from the normal overwrites the rotation, so the shared lastRotationPosZ
		// spin is applied again afterwards.
		gvir  .transform.eulerAngles = new Vector3( gvir.transform.eulerAngles.x,gvir.transform.eulerAngles.y,Stikerovanje.lastRotationPosZ );

	}

	/// <summary>
	/// Unlike the overload above, this one copies no scale or rotation from a source object and
	/// does not restore the z spin.
	/// </summary>
	public void AddSticker(StikerItem data){
		
		GameObject gvir = (GameObject) Instantiate(stiker , startPosition ,stiker.transform.rotation );
		gvir.name = "Stiker";
		
		gvir.transform.parent = currentNail.FindChild("StikerHolder").transform ;
		
		gvir.transform.localPosition =  new Vector3(startPosition.x,startPosition.y, startPosition.z-0.1f);
		

		gvir.GetComponent<Stiker>().SetStiker( data.GetCopy() );
		
		gameObject.GetComponent<Stikerovanje>().ShowStikerCommandHolder(gvir);
		
		
		
		RaycastHit hit= new RaycastHit();
		int mask = 1 << 9;
		Vector3 screenPos = GameObject.Find("Main Camera").camera.WorldToScreenPoint( gvir.transform.position );
		if (	Physics.Raycast(GameObject.Find("Main Camera").camera.ScreenPointToRay(screenPos), out hit, 500f,mask)) {
			gvir.transform.position  = hit.point+hit.normal*0.002f;
			gvir.transform.forward =  -hit.normal;
		}
		
	}

    /// <summary>
    /// No position is set and no raycast runs; SetStikerXML takes position, scale and rotation from
    /// the data.
    /// </summary>
    public void AddSticker(StikerItem data, Transform nailObject)
    {

        GameObject gvir = (GameObject)Instantiate(stiker, startPosition, stiker.transform.rotation);
        gvir.name = "Stiker";
        gvir.transform.parent = nailObject.FindChild("StikerHolder").transform;
        gvir.GetComponent<Stiker>().SetStikerXML(data.GetCopy());


    }

	public void AddCirkon(Cirkon cirkonGO){
		
		GameObject gvir = (GameObject) Instantiate(cirkon ,startPosition ,cirkon.transform.rotation );

		gvir.transform.parent = currentNail.FindChild("CirkonHolder").transform ;
		
		gvir.transform.localPosition  = startPosition;
		gvir.transform.localRotation = new Quaternion(0,0,0,0); 
		
		gvir.transform.localScale = cirkonGO.transform.localScale;
		gvir.transform.localRotation = cirkonGO.transform.localRotation;

		gvir.GetComponent<LastRotation>().lastRotationPosZ = Stikerovanje.lastRotationPosZ;
		
		
		gvir.GetComponent<Cirkon>().SetCirkon( cirkonGO.dataItem.GetCopy() );



		gameObject.GetComponent<Stikerovanje>().ShowStikerCommandHolder(gvir);
		

		RaycastHit hit= new RaycastHit();
		int mask = 1 << 9;
		Vector3 screenPos = GameObject.Find("Main Camera").camera.WorldToScreenPoint( gvir.transform.position );
		if (	Physics.Raycast(GameObject.Find("Main Camera").camera.ScreenPointToRay(screenPos), out hit, 500f,mask)) {
			gvir.transform.position  = hit.point+hit.normal*0.002f;
			gvir.transform.forward =  -hit.normal;
		}
		
		// As with stickers, the shared z spin is reapplied after aligning to the surface.
		gvir.transform.eulerAngles = new Vector3( gvir.transform.eulerAngles.x,gvir.transform.eulerAngles.y,Stikerovanje.lastRotationPosZ );
	}

	public void AddCirkon(CirkonItem data){
		
		GameObject gvir = (GameObject) Instantiate(cirkon ,startPosition ,cirkon.transform.rotation );
		gvir.transform.parent = currentNail.FindChild("CirkonHolder").transform ;
		
		gvir.transform.localPosition  = startPosition;
		gvir.transform.localRotation = Quaternion.identity; 

		gvir.GetComponent<Cirkon>().SetCirkon( data.GetCopy() );

		
		gameObject.GetComponent<Stikerovanje>().ShowStikerCommandHolder(gvir);
		
		
		RaycastHit hit= new RaycastHit();
		int mask = 1 << 9;
		Vector3 screenPos = GameObject.Find("Main Camera").camera.WorldToScreenPoint( gvir.transform.position );
		if (	Physics.Raycast(GameObject.Find("Main Camera").camera.ScreenPointToRay(screenPos), out hit, 500f,mask)) {
			gvir.transform.position  = hit.point+hit.normal*0.002f;
			gvir.transform.forward =  -hit.normal;
			}
	}

    /// <summary>
    /// Rebuilds a rhinestone on the given nail from data alone, without a raycast.
    /// </summary>
    public void AddCirkon(CirkonItem data, Transform nailObject)
    {

        GameObject gvir = (GameObject)Instantiate(cirkon, startPosition, cirkon.transform.rotation);

        gvir.transform.parent = nailObject.FindChild("CirkonHolder").transform;

        gvir.GetComponent<Cirkon>().SetCirkonXML(data.GetCopy());
    }
	/// <summary>
	/// Destroy is deferred to the end of the frame, so HaveCirkonStiker called in the same frame
	/// still sees these children.
	/// </summary>
	public void Clear(){

		foreach (Transform child in currentNail.FindChild("CirkonHolder").transform)
		{
			GameObject.Destroy(child.gameObject);			
		}
		foreach (Transform child in currentNail.FindChild("StikerHolder").transform)
		{
			GameObject.Destroy(child.gameObject);			
		}
	}
	public void Clear(GameObject nokat){
		
		foreach (Transform child in nokat.transform.FindChild("CirkonHolder").transform)
		{
			GameObject.Destroy(child.gameObject);			
		}
		foreach (Transform child in nokat.transform.FindChild("StikerHolder").transform)
		{
			GameObject.Destroy(child.gameObject);			
		}
	}

	public void ClearAll(){

		// Nails are indexed from 1 to 5 inclusive.
		for (int i = 1; i <= 5; i++) {
			
			Transform nokat = Parser.getSakaObject(i).transform;

			foreach (Transform child in nokat.FindChild("CirkonHolder").transform)
			{
				GameObject.Destroy(child.gameObject);			
			}
			foreach (Transform child in nokat.FindChild("StikerHolder").transform)
			{
				GameObject.Destroy(child.gameObject);			
			}
		}
	}

    /// <summary>
    /// Returns true at the first of the five nails that has any child in either holder.
    /// </summary>
    public bool HaveCirkonStiker()
    {

        for (int i = 1; i <= 5; i++)
        {

            Transform nokat = Parser.getSakaObject(i).transform;

            if (nokat.FindChild("CirkonHolder").childCount > 0)
            {
                return true;

            }
            if (nokat.FindChild("StikerHolder").childCount > 0)
            {
                return true;

            }
        }
        return false;
    }
}
