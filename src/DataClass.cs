/*
 * Plain data holders for a saved nail design. A hand (SakaItem) holds the skin colour index, nail
 * shape and nails, and each nail (NokatItem) holds textures, rhinestones, stickers and an optional
 * jewel. The item types carry ids, mesh or texture names, prices and local transforms.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataClass
{
	public DataClass()
	{}
}

public class LakItem
{
	public string idLak;
	public string meshPoklopac;
	public string meshBocica;
	public string type;

	public int price;
	public Color mainColor;

	public LakItem()
	{}
}

public class CirkonItem
{
	public string idCirkon;
	public string mesh;
	public int price;
	
	public Color baseColor;
	public Color refractionColor;
	//Transformacije
	public Vector3 localPosition;
	public Vector3 localScale;
	public Vector3 localRotation;
	
	public CirkonItem()
	{
	}

	/// <summary>
	/// Copies every field except idCirkon, which stays null in the copy. Vector3 and Color are
	/// structs, so the copy's transforms and colours are independent of the source.
	/// </summary>
	public CirkonItem GetCopy()
	{
		CirkonItem copiedItem = new CirkonItem ();
		copiedItem.mesh = mesh;
		copiedItem.price = price;
		copiedItem.baseColor = baseColor;
		copiedItem.refractionColor = refractionColor;
		copiedItem.localPosition = localPosition;
		copiedItem.localScale = localScale;
		copiedItem.localRotation = localRotation;
		return copiedItem;
	}
}

public class StikerItem
{
	public string idStiker;
	public string materialTextura;
	public int texOffsetX;
	public int texOffsetY;
	public int price;
	
	//Transformacije
	public Vector3 localPosition;
	public Vector3 localScale;
	public Vector3 localRotation;
	
	
	public StikerItem()
	{
	}

	/// <summary>
	/// Likewise copies every field except idStiker, which stays null in the copy.
	/// </summary>
	public StikerItem GetCopy()
	{
		StikerItem copiedStiker = new StikerItem ();
		copiedStiker.materialTextura = materialTextura;
		copiedStiker.texOffsetX = texOffsetX;
		copiedStiker.texOffsetY = texOffsetY;
		copiedStiker.price = price;
		copiedStiker.localPosition = localPosition;
		copiedStiker.localScale = localScale;
		copiedStiker.localRotation = localRotation;
		return copiedStiker;
	}
}

public class PaternItem
{
	public string idPatern;
	public string materialTextura;
	public int texOffsetX;
	public int texOffsetY;
	public int price;
	
	public Color mainColor;
	
	public PaternItem()
	{
		
	}
}

public class JewelItem
{
	public string idJewel;
	public string mesh;
	public int price;
	public string materialDragulj0;
	public string materialDragulj1;
	public string materialDragulj2;
	/// <summary>
	/// Created empty in the constructor, so a new JewelItem never has a null list, and its price
	/// starts at 0.
	/// </summary>
	public List<CirkonItem> listCirkon;
	
	public JewelItem()
	{
		price = 0;
		listCirkon = new List<CirkonItem> ();
	}
}


public class NokatItem
{
	public int indexNokat;
	public Texture2D texFarbanje;
	public Texture2D texMaskaSljokice;
	public List<CirkonItem> listCirkoni;
	public List<StikerItem> listStikeri;
	public JewelItem jewel;
	
	public NokatItem(int ind)
	{
		indexNokat =  ind;
		listCirkoni = new List<CirkonItem> ();
		listStikeri = new List<StikerItem> ();
		// Null means the nail has no jewel, and both lists start empty.
		jewel = null;
	}
}

public class SakaItem
{
	public int bojaKozeIndex;
	public string noktiShape;
	public List<NokatItem> listNokti;
	
	public SakaItem()
	{
		listNokti = new List<NokatItem> ();
	}
}

public class SaveItem
{
	public int indexName;
	public string userName;
	public System.DateTime date;

	public SaveItem()
	{
		// Starts at a fixed date set here, not DateTime's default value.
		date = new System.DateTime (2000,1,1);
	}
}

/// <summary>
/// A value type, so assigning a Point copies x and y.
/// </summary>
public struct Point 
{
	public int x;
	public int y;
	public Point(int px,int py)
	{
		x=px;
		y=py;
	}
}
