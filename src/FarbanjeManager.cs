/*
 * Drives the brush and polish-bottle visuals of the painting screen and passes each choice on to
 * the Farbanje component. Awake looks up every scene object by its exact name, and Start then
 * selects the large brush. Each brush method starts AnimCetkica with a clip name and tells
 * farbanje which brush to use. AnimCetkica first runs AnimaAllReset over all five brush clips, one
 * per frame, and only then plays the chosen clip. ChangeColor and ChangeMeshBocica restyle the
 * bottle and brushes, and ChangeColor also pushes the colour to farbanje, Parser and two shelf
 * Patern objects.
 */
using UnityEngine;
using System.Collections;

public class FarbanjeManager : MonoBehaviour
{
    // PUBLIC FIELDOVI

    public Farbanje farbanje;

    // PRIVATE FIELDOVI

    private GameObject cetkicaHolder;  // holder svih cetkica, u animaciji!
    private GameObject cetkicaLarge;
    private GameObject cetkicaMedium;
    private GameObject cetkicaSmall;
    private GameObject cetkicaTackasta;
    private GameObject cetkicaSprej;

    private GameObject bocica;


    /// <summary>
    /// Runs before Start, so every reference here is set before GetLargeBrush uses farbanje and
    /// cetkicaHolder. If an object is renamed or missing, GameObject.Find returns null and the
    /// lookup throws here.
    /// </summary>
    void Awake()
    {
        farbanje = GameObject.Find("Farbanje").GetComponent<Farbanje>();

        cetkicaHolder = GameObject.Find("Cetkice_0").gameObject;
        cetkicaLarge = GameObject.Find("Cetkice_4").gameObject;
        cetkicaMedium = GameObject.Find("Cetkice_2").gameObject;
        cetkicaTackasta = GameObject.Find("Cetkice_3").gameObject;
        cetkicaSmall = GameObject.Find("Cetkice_1").gameObject;
        cetkicaSprej =  GameObject.Find("Cetkice_14").gameObject;
        // The bottle is the OPI child of the Lak holder object, and ChangeColor and
        // ChangeMeshBocica reach its OPILak, OPIStaklo and poklopac parts through it.
        bocica = GameObject.Find("Lak holder").gameObject.transform.FindChild("OPI").gameObject; 
    }

	// Use this for initialization
	void Start () {

        // Makes the large brush, size 40, the selection when the scene opens.
        GetLargeBrush();
       
	}

    // Update is called once per frame
    void Update()
    {

    }

    #region PUBLIC

    /// <summary>
    /// Sets farbanje.rendererTrenutnogNokta to the renderer of the nail object with the given name.
    /// </summary>
    private void SetNailForPaint(string name)
    {
        GameObject obj = GameObject.Find(name);
        farbanje.rendererTrenutnogNokta = obj.renderer;
    }

    /// <summary>
    /// The texture and colour come from the _node_2 and _node_7 properties of the Quad child's
    /// material, and the offsets come from the object's Patern data item. All four are passed
    /// together to farbanje.SetPatern.
    /// </summary>
    public void SetPatern(string paternName)
    {
        GameObject paternObj = GameObject.Find(paternName);
        Texture2D tex = (Texture2D)paternObj.transform.FindChild("Quad").renderer.material.GetTexture("_node_2");
        int x = paternObj.GetComponent<Patern>().dataItem.texOffsetX;
        int y = paternObj.GetComponent<Patern>().dataItem.texOffsetY;
        Color c = paternObj.transform.FindChild("Quad").renderer.material.GetColor("_node_7");

        farbanje.SetPatern(tex, x, y, c);
    }

    /// <summary>
    /// The three parametric brushes differ only in their clip and in the number given to
    /// SetParametarskuCetkicu: 7 for small, 21 for medium and 40 for large.
    /// </summary>
    public void GetSmallBrush()
    {
        // The coroutine is started by its name, so the clip string is passed as its single
        // argument.
        StartCoroutine("AnimCetkica", "izabrana tanka cetkica");
        farbanje.SetParametarskuCetkicu(7);
    }

    public void GetMediumBrush()
    {
        StartCoroutine("AnimCetkica", "Izlazi srednja cetkica");
        farbanje.SetParametarskuCetkicu(21);
    }

    public void GetLargeBrush()
    {
        StartCoroutine("AnimCetkica", "Izabrana velika cetkica");
        farbanje.SetParametarskuCetkicu(40);
    }


    /// <summary>
    /// The three point-brush methods share one clip and pass 1, 2 or 4 to SetTeksturaCetkicu.
    /// </summary>
    public void GetPointBrushFull()
    {
        StartCoroutine("AnimCetkica", "izabrana za tackice");
        farbanje.SetTeksturaCetkicu(1);

        print("GetPointBrushFull()");
    }


    public void GetPointBrushHalf()
    {
        StartCoroutine("AnimCetkica", "izabrana za tackice");
        farbanje.SetTeksturaCetkicu(2);

        print("GetPointBrushHalf()");
    }

    public void GetPointBrushQuater()
    {
        StartCoroutine("AnimCetkica", "izabrana za tackice");
        farbanje.SetTeksturaCetkicu(4);

        print("GetPointBrushQuater()");
    }

    public void GetSprejCetkicu()
    {
        StartCoroutine("AnimCetkica", "izabran sprej");
        farbanje.SetSprejCetkicu();
    }

    /// <summary>
    /// Applies one colour everywhere it shows: the bottle's polish, the Cetkice_6 tip sprite of all
    /// five brushes, farbanje's brush, Parser's pattern list and both shelf pickers. The type is
    /// stored as farbanje.lakType.
    /// </summary>
    public void ChangeColor(Color32 color, string type)
    {
        // promeni boju bocice
        bocica.transform.FindChild("OPILak").renderer.material.SetColor("_BaseColor", color);

        cetkicaLarge.transform.FindChild("Cetkice_6").GetComponent<SpriteRenderer>().color = color;
        cetkicaMedium.transform.FindChild("Cetkice_6").GetComponent<SpriteRenderer>().color = color;
        cetkicaSmall.transform.FindChild("Cetkice_6").GetComponent<SpriteRenderer>().color = color;
        cetkicaTackasta.transform.FindChild("Cetkice_6").GetComponent<SpriteRenderer>().color = color;
        cetkicaSprej.transform.FindChild("Cetkice_6").GetComponent<SpriteRenderer>().color = color;
     

        farbanje.SetBrush(color);
        farbanje.lakType = type;


        Parser.SetListPaternColor(color);

        // promeni boju u pod skup za picker
        GameObject.Find("Polica za kupovinu nova_5").GetComponent<Patern>().SetColor(color);
        GameObject.Find("drugaPolica za kupovinu nova_5").GetComponent<Patern>().SetColor(color);

        
    }

    /// <summary>
    /// Swaps the bottle's three meshes, which Parser builds from the item's meshBocica and
    /// meshPoklopac values, and then swaps its materials. meshPoklopac is a string, and int.Parse
    /// throws if it is not a whole number.
    /// </summary>
    public void ChangeMeshBocica(LakItem dataItem, Material matLak, Material matStaklo, Material matPoklopac)
    {
        bocica.transform.FindChild("OPILak").GetComponent<MeshFilter>().mesh = Parser.GetMeshLak(dataItem.meshBocica);
        bocica.transform.FindChild("OPIStaklo").GetComponent<MeshFilter>().mesh = Parser.GetMeshStaklo(dataItem.meshBocica);
        bocica.transform.FindChild("poklopac").GetComponent<MeshFilter>().mesh = Parser.getMeshPoklopca(int.Parse(dataItem.meshPoklopac));

        // promeni i materijale
        bocica.transform.FindChild("OPILak").renderer.material = matLak;
        bocica.transform.FindChild("poklopac").renderer.material = matPoklopac;

        // A null glass material leaves the current glass material in place, while the polish and
        // cap materials are always replaced.
        if (matStaklo != null)
        {
            bocica.transform.FindChild("OPIStaklo").renderer.material = matStaklo;
        }
    }

    #endregion

    /// <summary>
    /// Calls SetOnStart on each of the five brush clips and waits one frame after each one, so a
    /// full reset takes five frames.
    /// </summary>
    IEnumerator AnimaAllReset()
    {
        print("AnimaAllReset()");
        cetkicaHolder.animation.SetOnStart("Izabrana velika cetkica");
        yield return 0;
        cetkicaHolder.animation.SetOnStart("Izlazi srednja cetkica");
        yield return 0;
        cetkicaHolder.animation.SetOnStart("izabrana za tackice");
        yield return 0;
        cetkicaHolder.animation.SetOnStart("izabrana tanka cetkica");
        yield return 0;
        cetkicaHolder.animation.SetOnStart("izabran sprej");
        yield return 0;
    }

    IEnumerator AnimCetkica(string clip)
    {
        // Waits for the whole reset to finish, so the chosen clip starts only after those five
        // frames.
        yield return StartCoroutine(AnimaAllReset());

        cetkicaHolder.animation.PlayFromStart(clip);

    }
}
