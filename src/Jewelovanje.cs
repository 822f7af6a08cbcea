using UnityEngine;

public class Jewelovanje : MonoBehaviour {
	public Camera kamera;//referenca za transformisanja za 3d u 2D screen oder 2Dscreen u 3d
    //referenca za raycast poziva this.colider i ,transform, position
	private RaycastHit pogodak;
    public static bool isInJewelMode = false;
    //reference za ringove lokalno skladistenje kada se stavljaju novi, menjaju il reomove
	private GameObject jewel;
    private Vector3 prethodnaPozicija = new Vector3(0f,0f,0f);
    //referenaca za prelazak u editmode
    public GameObject maskaScroll;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Taps are ignored unless in edit mode, with no remove in progress and the scroll mask
        // hidden.
        if (Interfejs.isJewelRemovePresed || !InterfejsAnimacije.isInEditMode || maskaScroll.activeSelf){
            return;
        }
		if (Input.GetMouseButtonDown(0)){
            prethodnaPozicija = Input.mousePosition;
            jewel = PronadjiJewel(Input.mousePosition);
            if (jewel != null){
				ShowJewelEditCommandHolder(jewel);
            }else{
                // Tapping empty space parks the panel at screen point (-500, -500), off screen.
                GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetJewelEditComandHolder(new Vector3(-500, -500, 0));
            }
		}
	}
	//vraca gameobject klika na poziciji mouse i vraca na null ukoliko je preocitao nesto sto nije nakit
	private GameObject PronadjiJewel(Vector3 rayVector){
        // Only colliders on layer 16 count as rings; the ray reaches 500 units.
        int layerMaskJewel = 1 << 16;
		Ray ray = kamera.ScreenPointToRay(rayVector);
        if (Physics.Raycast(ray, out pogodak,500f,layerMaskJewel)){
            return pogodak.collider.gameObject;
		}else{
			return null;
		}
	}
	//metoda koja stavlja u referncu prsten i salje ga u gui contradler
	public void ShowJewelEditCommandHolder(GameObject tempJewel){
        jewel = tempJewel;
        // The panel is placed at the ring's world position converted to screen coordinates by this
        // camera.
        GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().SetJewelEditComandHolder(kamera.WorldToScreenPoint(jewel.transform.position));
	}
	public void RemoveJewel(){
		// Clears whichever ring was last tapped or set; throws if none has been yet.
		jewel.GetComponent<Jewel>().RemoveJewel();
	}
}
