using UnityEngine;
//ovaj skript je zakaceni na ringove, nalazice se na ringovima u gameobject sausage i na svim mestima gde se stavlja nakit
public class Jewel : MonoBehaviour {
    /// <summary>
    /// Set by SetJewel and kept after RemoveJewel; GetJewel decides from the renderer state whether
    /// it counts.
    /// </summary>
    public JewelItem dataItem;//refrenca gde se skladisti podatak
    private Transform ringsMesh;//transform gde se skladisti renderovanje prstena

    private void Awake(){
        // Every slot starts empty: ring and rhinestone hidden and the collider off, so raycasts
        // cannot hit it.
        RemoveJewel();//metodui prazni
        ringsMesh = GameObject.Find("RingsMesh").transform;//referenca je na gameobject gde se skladisti mesh u meu gameobjectima i u ovom slucaju findujemo ga i stavljamo ga u referencu
    }
    //vazna metoda koja vraca itemData ukoliko postoji jer user uzima nakit nakon stavljanja na pesak, na mesto je null
    public JewelItem GetJewel(){
        // The RingWithStone renderer is the single flag for an occupied slot, so a cleared slot
        // returns null even though dataItem is still set.
        if (transform.FindChild("RingWithStone").renderer.enabled){//ako mesh renderer je trenutno aktivan role he u hijerarhiji
            return dataItem;//vratici na item data
        }else{
            return null;
        }
    }
    //main metoda je promenu ili menjanje mesha na prsten
    public void SetJewel(JewelItem data){
        dataItem = data;//prima dataitem i skladisti ga u lokalnu
        // Each name is looked up under Resources/Material; a missing name yields a null material
        // in the array.
        Material mat0 = (Material)Resources.Load("Material/"+dataItem.materialDragulj0);//skladisti se u referencu na materijal Jewel0
        Material mat1 = (Material)Resources.Load("Material/"+dataItem.materialDragulj1);
        Material mat2 = (Material)Resources.Load("Material/"+dataItem.materialDragulj2);

        Material[] materials = new Material[]{mat0, mat1, mat2};//skladista se na niz materijala
        //ukoliko se update ne izvrsi ispod deaktivacije jewel ne bi radio, ova metoda je obzbeda i ukoliko ga update reset
        if(ringsMesh == null){
            ringsMesh = GameObject.Find("RingsMesh").transform;
        }
        //na svakom jewelu se juvelniku stavlja meh filter mesh prema podatak u dataitemu polje mesh, i materijal
        transform.FindChild("RingWithStone").GetComponent<MeshFilter>().mesh = ringsMesh.FindChild(dataItem.mesh).GetComponent<MeshFilter>().mesh;        
        transform.FindChild("RingWithStone").GetComponent<MeshRenderer>().materials = materials;
        transform.FindChild("RingWithStone").renderer.enabled = true;//i tu je metoda aktivira
        // The collider is enabled together with the renderer so the ring becomes clickable for the
        // edit panel.
        collider.enabled = true;
        
        //azuriranje cirkona
        if (dataItem.listCirkon.Count>0){
            // Only the first rhinestone in the list is shown; any further entries are ignored
            // here.
            CirkonItem cirkonTemp = dataItem.listCirkon[0];
            transform.FindChild("Rhinestone").GetComponent<MeshFilter>().mesh = GameObject.Find("RhinestonesMesh").transform.FindChild(cirkonTemp.mesh).GetComponent<MeshFilter>().mesh;
            transform.FindChild("Rhinestone").renderer.material.SetColor("_BaseColor", cirkonTemp.baseColor);
            transform.FindChild("Rhinestone").renderer.enabled = true;
        }else{
            transform.FindChild("Rhinestone").renderer.enabled = false;
        }
        // Setting a ring immediately opens the edit panel beside it.
        GameObject.Find("Farbanje").GetComponent<Jewelovanje>().ShowJewelEditCommandHolder(this.gameObject);
    }
    public void RemoveJewel(){
        Debug.Log("RemoveJewel "+transform.name);
        transform.FindChild("RingWithStone").renderer.enabled = false;
        transform.FindChild("Rhinestone").renderer.enabled = false;
        collider.enabled = false;
    }
    public void StartEvent() {
        // The idle animation starts only when the appear clip is set to play backwards.
        if(gameObject.animation["Gem se pojavljuje"].speed == -1)
            gameObject.animation.PlayFromStart("Idle Gems");
    }
}
