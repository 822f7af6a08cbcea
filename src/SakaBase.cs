/*
 * Holds the hand being designed in the static sakaItem and keeps the five nail objects from
 * Parser.getSakaObject in step with it. Start either sets a default shape and skin or, when
 * Parser.saveItemPressed is set, loads that save's XML and textures. SaveDesign writes the XML,
 * the textures and the save record, renders one frame through ThumbCamera alone, shrinks it and
 * stores it as the thumbnail LoadItem shows. RefreshListNokti rebuilds sakaItem.listNokti from the
 * live nails before the list is saved or copied.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine;
using System.Linq;

public class SakaBase : MonoBehaviour {
	
	public static SakaItem sakaItem;
	
	GameObject holderNoktiMesh;

	string dataPathScreenshoot;

	Camera thumbCamera;
	Camera mainCamera;
	Camera interfejsCamera;

	/// <summary>
	/// Lets the first SetShape run even when the requested shape matches the one already in a fresh
	/// SakaItem.
	/// </summary>
	bool isSetFirstTime;

	void Awake()
	{
		dataPathScreenshoot = Application.persistentDataPath;
		holderNoktiMesh = GameObject.Find ("HolderNoktiMesh");
		sakaItem = new SakaItem ();

		thumbCamera = GameObject.Find ("ThumbCamera").camera;
		thumbCamera.enabled = false;

		mainCamera = GameObject.Find("Main Camera").camera;
		interfejsCamera = GameObject.Find("Interfejs kamera").camera;
	}

	// Use this for initialization
	void Start () 
	{
		if(Parser.saveItemPressed==null)
		{
			this.SetShape("New1" );
			this.SetBojaKoze(0);
		}else
		{
			this.LoadDesign(Parser.saveItemPressed);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public bool SetShape(  string shape)
	{
		if(sakaItem.noktiShape!=shape || !isSetFirstTime)
		{
			isSetFirstTime = true;
			sakaItem.noktiShape = shape;
			for(int i=1;i<=5;i++)
			{
				GameObject myGameObject = Parser.getSakaObject(i);

				// The render mesh and the collider both take the mesh of the named child of
				// HolderNoktiMesh. Then only the matching child under the nail's first child stays
				// active.
				myGameObject.GetComponent<MeshFilter>().mesh = holderNoktiMesh.transform.Find (sakaItem.noktiShape).GetComponent<MeshFilter>().mesh;
				myGameObject.GetComponent<MeshCollider>().sharedMesh = holderNoktiMesh.transform.Find (sakaItem.noktiShape).GetComponent<MeshFilter>().mesh;

				foreach(Transform child in myGameObject.transform.GetChild(0))
				{
					child.gameObject.SetActive(false);
				}
				myGameObject.transform.GetChild(0).FindChild(sakaItem.noktiShape).gameObject.SetActive(true);
			}
			return true;
		}else
		{
			Debug.Log("Isti oblik nokta");
			return false;
		}
	}
	public void SetBojaKoze(int kozaIndex)
	{
		sakaItem.bojaKozeIndex = kozaIndex;
		this.gameObject.renderer.material.SetColor("_Color",Parser.getSakaColor(kozaIndex));
	}
	
	public void SetSaka(SakaItem saka)
	{
		// SetShape runs before sakaItem is replaced, so it compares against the old shape.
		// listNokti must hold at least five items.
		this.SetShape(saka.noktiShape);
		sakaItem = saka;
		this.SetBojaKoze(sakaItem.bojaKozeIndex);
		for(int i = 1; i<=5; i++)
		{
			GameObject myGameObject = Parser.getSakaObject(i);
			myGameObject.GetComponent<NokatBase>().SetNokat(sakaItem.listNokti[i-1],false);
		}
		
	}
	public void CopyFromTo(int from,int to)
	{
		// The list is rebuilt from the live nails first so that index from-1 holds the current
		// state of finger from. Fingers are numbered 1 to 5.
		this.RefreshListNokti(true);
		GameObject myGameObject = Parser.getSakaObject(to);
		myGameObject.GetComponent<NokatBase>().SetNokat(sakaItem.listNokti[from-1],true);
		GameObject.Find("Farbanje").GetComponent<Farbanje>().LoadTextureFromHand();
	}
	public void LoadDesign(SaveItem save)
	{
		string result;
		string path = string.Empty;
		Debug.Log("LoadDesign : "+save.indexName.ToString());
		if(save.indexName==0 || save.indexName==1) //sample 
		{
			TextAsset txasset = (TextAsset)Resources.Load("XML/SakaSave"+save.indexName);
			result = txasset.ToString();
		}else
		{
			path = Path.Combine(Parser.GetDataPath(),"Save/XML/"+"SakaSave"+save.indexName+".xml");
			using (var streamReader = new StreamReader(path))
			{
				result = streamReader.ReadToEnd();
			}
		}
		Debug.Log("result: "+result);
		Debug.Log("path: "+path);
		SakaItem saka = Parser.ReadXMLsakaDesign(result);
		// If parsing returns null, the current design is left unchanged.
		if(saka!=null)
		{
			this.SetSaka(saka);
			this.LoadTextureNokti(save.indexName);
			GameObject.Find("Farbanje").GetComponent<Farbanje>().LoadTextureFromHand();
		}
	}
	IEnumerator SaveDesign()
	{
		// SetSaveIndex runs first so the XML, the textures and the thumbnail all use the same
		// Parser.saveIndex.
		Parser.SetSaveIndex();
		this.RefreshListNokti(false);
		Parser.SaveXMLsakaDesign(sakaItem);
		this.SaveTextureNokti();
		Parser.AddSaveItemXML();
		
		// With the main and interface cameras off, the frame read after WaitForEndOfFrame comes
		// from ThumbCamera alone.
		thumbCamera.enabled = true;
		mainCamera.enabled = false;
		interfejsCamera.enabled = false;
		
		yield return new WaitForEndOfFrame();
		
		//create a texture
		Texture2D texture = new Texture2D(Screen.width, Screen.height,TextureFormat.RGB24 , false);
		
		//get screeshoot
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply(false);
		yield return new WaitForEndOfFrame();
		// Scaled to a quarter in each direction, so 1920x1080 becomes 480x270 before PNG encoding.
		TextureScale.Bilinear(texture,Screen.width/4,Screen.height/4);
		yield return new WaitForEndOfFrame();
		//intialize png
		byte[] bytes = texture.EncodeToPNG();
		System.IO.File.WriteAllBytes(Parser.GetDataPath()+"/thumbScreenShoot" +Parser.saveIndex.ToString()+ ".png", bytes);
		Debug.Log("CaptureScreenshot : "+Parser.GetDataPath()+"/thumbScreenShoot" +Parser.saveIndex.ToString()+ ".png");
		GameObject.Find("Interfejs kamera").GetComponent<InterfejsAnimacije>().Invoke("LoadMainScena",1f);

		thumbCamera.enabled = false;
		mainCamera.enabled = true;
		interfejsCamera.enabled = true;

		Parser.ShowAd("Save");
	}
	void RefreshListNokti(bool copy)
	{
		// copy is passed to each nail's GetNokatItem. CopyFromTo passes true and SaveDesign passes
		// false.
		sakaItem.listNokti.Clear();
		for(int i=1;i<=5;i++)
		{
			GameObject myGameObject = Parser.getSakaObject(i);
			sakaItem.listNokti.Add(myGameObject.GetComponent<NokatBase>().GetNokatItem(copy));
		}
	}
	void SaveTextureNokti()
	{
		for(int i=1;i<=5;i++)
		{
			GameObject myGameObject = Parser.getSakaObject(i);
			myGameObject.GetComponent<NokatBase>().SaveTexture(Parser.saveIndex.ToString());
		}
	}
	void LoadTextureNokti(int loadIndex)
	{
		for(int i=1;i<=5;i++)
		{
			GameObject myGameObject = Parser.getSakaObject(i);
			myGameObject.GetComponent<NokatBase>().LoadTexture(loadIndex.ToString());
		}
	}
}
