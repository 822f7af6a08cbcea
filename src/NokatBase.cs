/*
 * Each nail takes its number from its object name's first character in Awake, and two new
 * 128-pixel textures that its material shows as _MainTex and _Maska. GetNokatItem and SetNokat
 * turn the nail into a NokatItem and back, and copy chooses between new texture copies and shared
 * texture objects. SaveTexture and LoadTexture write and read the two textures as PNG files named
 * by nail and save number.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// One nail (1 thumb to 5 little finger): its paint and glitter textures, its rhinestones and
/// stickers (children of CirkonHolder and StikerHolder) and the ring of its finger.
/// </summary>
public class NokatBase : MonoBehaviour
{
	public const int velicinaTeksture = 128;

	public int index;
	public Texture2D texFarbanje;
	public Texture2D texMaskaSljokice;

	void Awake()
	{
		// "3MiddleEdgeNAIL_OBJ" gives 3; only a single leading digit is read.
		index = int.Parse(gameObject.name.Substring(0, 1));
		// These are made in Awake so that Farbanje's Start finds them ready.
		SetTeksture(new Texture2D(velicinaTeksture, velicinaTeksture), new Texture2D(velicinaTeksture, velicinaTeksture));
	}

	void SetTeksture(Texture2D farbanje, Texture2D maska)
	{
		texFarbanje = farbanje;
		texMaskaSljokice = maska;
		renderer.material.SetTexture("_MainTex", texFarbanje);
		renderer.material.SetTexture("_Maska", texMaskaSljokice);
	}

	/// <summary>The ring slot of this finger; the thumb has none. Slot k sits on finger k + 2.</summary>
	Jewel GetRing()
	{
		if (index < 2)
			return null;
		// Index 2 maps to "RingInstanca_0" and index 5 to "RingInstanca_3".
		return GameObject.Find("RingInstanca_" + (index - 2)).GetComponent<Jewel>();
	}

	public NokatItem GetNokatItem(bool copy)
	{
		NokatItem item = new NokatItem(index);
		// Without copy, the item and the nail share the same texture objects, so later painting
		// changes the item as well.
		item.texFarbanje = copy ? Kopija(texFarbanje) : texFarbanje;
		item.texMaskaSljokice = copy ? Kopija(texMaskaSljokice) : texMaskaSljokice;
		foreach (Transform child in transform.FindChild("CirkonHolder"))
			item.listCirkoni.Add(child.GetComponent<Cirkon>().GetDataItem());
		foreach (Transform child in transform.FindChild("StikerHolder"))
			item.listStikeri.Add(child.GetComponent<Stiker>().GetDataItem());
		if (GetRing() != null)
			item.jewel = GetRing().GetJewel();
		return item;
	}

	public void SetNokat(NokatItem item, bool copy)
	{
		// An item without a paint texture keeps the nail's current textures, but its decorations
		// and ring are still replaced below.
		if (item.texFarbanje != null)
			SetTeksture(copy ? Kopija(item.texFarbanje) : item.texFarbanje, copy ? Kopija(item.texMaskaSljokice) : item.texMaskaSljokice);

		StikerManager stikerManager = GameObject.Find("Farbanje").GetComponent<StikerManager>();
		// The nail's old decorations are removed first, so the item's decorations replace them
		// rather than add to them.
		stikerManager.Clear(gameObject);
		foreach (CirkonItem cirkon in item.listCirkoni)
			stikerManager.AddCirkon(cirkon, transform);
		foreach (StikerItem stiker in item.listStikeri)
			stikerManager.AddSticker(stiker, transform);

		if (GetRing() != null)
		{
			if (item.jewel != null)
				GetRing().SetJewel(item.jewel);
			else
				GetRing().RemoveJewel();
		}
	}

	public void ClearJewel()
	{
		if (GetRing() != null)
			GetRing().RemoveJewel();
	}

	static Texture2D Kopija(Texture2D tex)
	{
		Texture2D kopija = new Texture2D(tex.width, tex.height);
		kopija.SetPixels(tex.GetPixels());
		kopija.Apply();
		return kopija;
	}

	string ImeTeksture(string ime, string saveIndex)
	{
		// Name "TexCrtanje", nail 2 and save "5" give "TexCrtanje2_5.png".
		return ime + index + "_" + saveIndex + ".png";
	}

	public void SaveTexture(string saveIndex)
	{
		string folder = Path.Combine(Parser.GetDataPath(), "Save/Textures");
		File.WriteAllBytes(Path.Combine(folder, ImeTeksture("TexCrtanje", saveIndex)), texFarbanje.EncodeToPNG());
		File.WriteAllBytes(Path.Combine(folder, ImeTeksture("TexMaskaSljokice", saveIndex)), texMaskaSljokice.EncodeToPNG());
	}

	/// <summary>The bundled samples 0 and 1 keep their textures beside their thumbnails in streaming assets.</summary>
	public void LoadTexture(string saveIndex)
	{
		string folder = saveIndex == "0" || saveIndex == "1"
			? Path.Combine(Application.streamingAssetsPath, "Save/Screenshoot")
			: Path.Combine(Parser.GetDataPath(), "Save/Textures");
		SetTeksture(Ucitaj(Path.Combine(folder, ImeTeksture("TexCrtanje", saveIndex))), Ucitaj(Path.Combine(folder, ImeTeksture("TexMaskaSljokice", saveIndex))));
	}

	static Texture2D Ucitaj(string path)
	{
		Texture2D tex = new Texture2D(velicinaTeksture, velicinaTeksture);
		// A missing file leaves a new blank 128-pixel texture; LoadImage sizes the texture to the
		// image it reads.
		if (File.Exists(path))
			tex.LoadImage(File.ReadAllBytes(path));
		return tex;
	}
}
