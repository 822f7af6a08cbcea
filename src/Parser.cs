/*
 * Holds static state that scripts read and write across scenes, along with the saving and reading
 * of files. The list of saved designs lives in memory and is written out whole as SavedItems.xml
 * on every add or delete. Each design goes through a reflection writer into SakaSave<n>.xml, with
 * its textures saved separately. The shop catalogue is read once from the bundled Shop XML with
 * the same reflection reader, and items the player owns get price 0 in place. ClearAll sets the
 * interface state back before the menu loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// The game's shared state and files: the saved designs, the shop catalogue, the scene objects by
/// number and the interface state the scripts hand each other.
/// </summary>
public static class Parser
{
	/// <summary>
	/// ReadXMLsavedDesign fills this list, and AddSaveItemXML and DeleteSaveItemXML change it.
	/// </summary>
	public static List<SaveItem> listSaveItem = new List<SaveItem>();
	public static SaveItem saveItemPressed = null;
	/// <summary>
	/// This names the design's files, such as SakaSave5.xml, and is set by SetSaveIndex.
	/// </summary>
	public static int saveIndex;

	public static bool isFirstStart = true;
	public static int lastCirkonPresed = -1;
	public static int lastPrstPresed = 2;
	public static bool isZoomOut = false;

	public static string serverDateTime = "----";
	/// <summary>Seconds in the daily unit.</summary>
	public static int durationMultiPlicator = 86400;

	public static int semafor = 0;
	public static int semaforLimit = 2;

	/// <summary>
	/// Null until the first read; the keys are category element names such as "CIRKONI".
	/// </summary>
	static Dictionary<string, List<object>> shopItems;

	/// <summary>
	/// Entry 0 is the whole hand and entries 1 to 5 the nails, whose leading digits match these
	/// positions.
	/// </summary>
	static string[] sakaObjects = { "HandLoRezNailsHiRezLinked06 1", "1ThumbEdgeNAIL_OBJ", "2IndexEdgeNAIL_OBJ", "3MiddleEdgeNAIL_OBJ", "4RingEdgeNAIL_OBJ", "5PinkyEdgeNAIL_OBJ" };
	static Color[] sakaColors = { new Color(0.98f, 0.87f, 0.78f), new Color(0.94f, 0.76f, 0.62f), new Color(0.82f, 0.62f, 0.47f), new Color(0.64f, 0.45f, 0.31f), new Color(0.45f, 0.3f, 0.2f), new Color(0.3f, 0.2f, 0.13f) };
	/// <summary>Where the Change/Place panel stands beside each shelf slot: 0-2 the tab's shelf, 3 and 4 the pattern shelves.</summary>
	static Vector3[] changePlaceVectors = { new Vector3(-3.3f, 2.2f, -1f), new Vector3(-3.3f, 0.2f, -1f), new Vector3(-3.3f, -1.8f, -1f), new Vector3(-3.3f, 0.2f, -1f), new Vector3(-3.3f, -1.8f, -1f) };

	#region Files and saved designs

	public static string GetDataPath()
	{
		return Application.persistentDataPath;
	}

	public static void ReadXMLsavedDesign(string xml)
	{
		// The list is cleared first, so a second read replaces the entries instead of adding to
		// them.
		listSaveItem.Clear();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);
		foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("SaveItem"))
		{
			SaveItem item = new SaveItem();
			item.indexName = int.Parse(e.GetAttribute("indexName"));
			item.userName = e.GetAttribute("userName");
			// The date is read invariantly in the "s" pattern that SaveXMLsavedDesign writes.
			item.date = DateTime.Parse(e.GetAttribute("date"), CultureInfo.InvariantCulture);
			listSaveItem.Add(item);
		}
	}

	public static void SaveXMLsavedDesign()
	{
		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement("SavedItems");
		doc.AppendChild(root);
		foreach (SaveItem item in listSaveItem)
		{
			XmlElement e = doc.CreateElement("SaveItem");
			e.SetAttribute("indexName", item.indexName.ToString());
			e.SetAttribute("userName", item.userName);
			e.SetAttribute("date", item.date.ToString("s", CultureInfo.InvariantCulture));
			root.AppendChild(e);
		}
		// The whole list is rewritten, so the file always matches memory after an add or delete.
		doc.Save(Path.Combine(GetDataPath(), "Save/XML/SavedItems.xml"));
	}

	/// <summary>The design being saved takes the next number; a first start set it to 2, after the samples.</summary>
	public static void SetSaveIndex()
	{
		// The first call returns 2 and stores 3, and the next call returns 3; numbers 0 and 1 stay
		// free for the samples.
		saveIndex = PlayerPrefs.GetInt("SaveIndex", 2);
		PlayerPrefs.SetInt("SaveIndex", saveIndex + 1);
		PlayerPrefs.Save();
	}

	public static void AddSaveItemXML()
	{
		SaveItem item = new SaveItem();
		item.indexName = saveIndex;
		item.userName = MyPlayer.myUser;
		item.date = DateTime.Now;
		listSaveItem.Add(item);
		SaveXMLsavedDesign();
	}

	public static void DeleteSaveItemXML(SaveItem item)
	{
		listSaveItem.Remove(item);
		SaveXMLsavedDesign();
	}

	public static void SaveXMLsakaDesign(SakaItem saka)
	{
		XmlDocument doc = new XmlDocument();
		doc.AppendChild(WriteItem(doc, saka));
		doc.Save(Path.Combine(GetDataPath(), "Save/XML/SakaSave" + saveIndex + ".xml"));
	}

	/// <summary>The design back from its XML, or null when the text is no design.</summary>
	public static SakaItem ReadXMLsakaDesign(string xml)
	{
		try
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			// A root of any other name gives null, and so does any error in reading, through the
			// catch below.
			if (doc.DocumentElement.Name != "SakaItem")
				return null;
			return (SakaItem)ReadItem(doc.DocumentElement);
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// An item as an element: its text, number, colour and vector fields as attributes, its lists
	/// and items as child elements. Textures are saved apart, as PNGs.
	/// </summary>
	static XmlElement WriteItem(XmlDocument doc, object item)
	{
		// The element is named by the runtime type, which is the name ReadItem looks for among its
		// seven types.
		XmlElement e = doc.CreateElement(item.GetType().Name);
		foreach (FieldInfo f in item.GetType().GetFields())
		{
			object v = f.GetValue(item);
			if (v == null || v is Texture)
				continue;
			// Lists are tested first: the list is an element named by the field, and each entry
			// becomes an element named by its own type.
			if (v is IList)
			{
				XmlElement list = doc.CreateElement(f.Name);
				foreach (object o in (IList)v)
					list.AppendChild(WriteItem(doc, o));
				e.AppendChild(list);
			}
			else if (v is string || v is int)
				e.SetAttribute(f.Name, v.ToString());
			else if (v is Color)
			{
				Color c = (Color)v;
				// Red is written as "1,0,0,1"; the "R" format lets the floats read back unchanged.
				e.SetAttribute(f.Name, Join(c.r, c.g, c.b, c.a));
			}
			else if (v is Vector3)
			{
				Vector3 p = (Vector3)v;
				e.SetAttribute(f.Name, Join(p.x, p.y, p.z));
			}
			else
			{
				XmlElement child = doc.CreateElement(f.Name);
				child.AppendChild(WriteItem(doc, v));
				e.AppendChild(child);
			}
		}
		return e;
	}

	static object ReadItem(XmlElement e)
	{
		Type type = Array.Find(new[] { typeof(SakaItem), typeof(NokatItem), typeof(CirkonItem), typeof(StikerItem), typeof(JewelItem), typeof(LakItem), typeof(PaternItem) }, t => t.Name == e.Name);
		// NokatItem is made with 0 while the other types use no arguments; any saved attributes
		// then overwrite fields below.
		object item = type == typeof(NokatItem) ? new NokatItem(0) : Activator.CreateInstance(type);
		foreach (FieldInfo f in type.GetFields())
		{
			if (e.HasAttribute(f.Name))
			{
				string a = e.GetAttribute(f.Name);
				// The split runs only on comma lists, so "1,0,0,1" becomes four floats while a
				// plain number gives null.
				float[] n = a.Contains(",") ? Array.ConvertAll(a.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture)) : null;
				if (f.FieldType == typeof(int))
					f.SetValue(item, int.Parse(a));
				else if (f.FieldType == typeof(Color))
					f.SetValue(item, new Color(n[0], n[1], n[2], n[3]));
				else if (f.FieldType == typeof(Vector3))
					f.SetValue(item, new Vector3(n[0], n[1], n[2]));
				else
					f.SetValue(item, a);
			}
			else if (e[f.Name] != null && typeof(IList).IsAssignableFrom(f.FieldType))
			{
				// The list is filled in place, so the type's constructor has to have made it
				// already.
				IList list = (IList)f.GetValue(item);
				foreach (XmlNode child in e[f.Name].ChildNodes)
					if (child is XmlElement)
						list.Add(ReadItem((XmlElement)child));
			}
			else if (e[f.Name] != null && e[f.Name].FirstChild is XmlElement)
				f.SetValue(item, ReadItem((XmlElement)e[f.Name].FirstChild));
		}
		return item;
	}

	static string Join(params float[] values)
	{
		return string.Join(",", Array.ConvertAll(values, v => v.ToString("R", CultureInfo.InvariantCulture)));
	}

	#endregion

	#region Shop catalogue and coins

	/// <summary>Reads the shipped catalogue once; every scene load calls it.</summary>
	public static void readXMLShopItems()
	{
		// Every scene load calls this, but the catalogue is read and its owned prices set only
		// once per run.
		if (shopItems != null)
			return;
		shopItems = new Dictionary<string, List<object>>();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("XML/Shop")).text);
		foreach (XmlElement category in doc.DocumentElement.ChildNodes)
		{
			List<object> items = new List<object>();
			foreach (XmlNode e in category.ChildNodes)
				if (e is XmlElement)
					items.Add(ReadItem((XmlElement)e));
			shopItems[category.Name] = items;
		}
		SetFreeItems();
	}

	public static List<object> GetCategoryShop(string cat)
	{
		return shopItems[cat];
	}

	static string GetId(object item)
	{
		if (item is LakItem) return ((LakItem)item).idLak;
		if (item is CirkonItem) return ((CirkonItem)item).idCirkon;
		if (item is StikerItem) return ((StikerItem)item).idStiker;
		if (item is PaternItem) return ((PaternItem)item).idPatern;
		// Anything that is none of the four types above is treated as a JewelItem.
		return ((JewelItem)item).idJewel;
	}

	/// <summary>Items the player owns cost nothing.</summary>
	public static void SetFreeItems()
	{
		foreach (List<object> items in shopItems.Values)
			foreach (object item in items)
				if (PlayerPrefs.HasKey(GetId(item) + "_" + MyPlayer.myUser))
					item.GetType().GetField("price").SetValue(item, 0);
	}

	/// <summary>Pays from the player's coins; false when there are too few.</summary>
	public static bool buyItem(string id, int price)
	{
		// Equal money is enough: 100 coins buy an item priced 100 and leave 0.
		if (MyPlayer.myMoney < price)
			return false;
		MyPlayer.SetMyMoney(-price);
		PlayerPrefs.SetInt(id + "_" + MyPlayer.myUser, 1);
		// The first id after a cloud save replaces "clear"; later ids are appended, so "a" and
		// then "b" give "a#b".
		if (MyPlayer.myDataUpdateParseList == "clear" || MyPlayer.myDataUpdateParseList == string.Empty)
			MyPlayer.myDataUpdateParseList = id;
		else
			MyPlayer.myDataUpdateParseList += "#" + id;
		MyPlayer.SetMyDataUpdateParse();
		SoundManager.PlayBuy();
		return true;
	}

	public static void SetFirstItemsFromDictionary()
	{
		for (int i = 0; i < 3; i++)
		{
			// Slots 0 to 2 of each interface row take the first three items of their category.
			GameObject.Find("Rhinestone_" + i).GetComponent<Cirkon>().SetCirkon((CirkonItem)shopItems["CIRKONI"][i]);
			GameObject.Find("StikerInterface_" + i).GetComponent<Stiker>().SetStiker((StikerItem)shopItems["STICKERS"][i]);
			GameObject.Find("RingInterface_" + i).GetComponent<Jewel>().SetJewel((JewelItem)shopItems["JEWELS"][i]);
		}
		GameObject.Find("Polica za kupovinu nova_5").GetComponent<Patern>().SetPatern((PaternItem)shopItems["PATERNS"][0]);
		GameObject.Find("drugaPolica za kupovinu nova_5").GetComponent<Patern>().SetPatern((PaternItem)shopItems["PATERNS"][1]);
	}

	public static void SetListPaternColor(Color color)
	{
		// Catalogue items are shared objects, so every holder of a pattern item sees the new
		// colour.
		foreach (PaternItem item in shopItems["PATERNS"])
			item.mainColor = color;
	}

	#endregion

	#region Interface state

	/// <summary>The tapped slot becomes the last pressed one; its Change/Place panel position.</summary>
	public static Vector3 getInterfaceChangePlaceVector(int slot)
	{
		// Slots 3 and 4 share the positions of slots 1 and 2; slot 3, for example, gives (-3.3,
		// 0.2, -1).
		lastCirkonPresed = slot;
		return changePlaceVectors[slot];
	}

	/// <summary>Drops the design's state before the menu loads.</summary>
	public static void ClearAll()
	{
		// listSaveItem, saveIndex, isFirstStart and the catalogue are left as they are.
		saveItemPressed = null;
		lastCirkonPresed = -1;
		lastPrstPresed = 2;
		isZoomOut = false;
		ModeManager.mode = "LAKOVI";
		Farbanje.isInFarbanjeMode = true;
		Stikerovanje.isInStikerovanjeMode = false;
		Interfejs.copyActiveState = -1;
		ShopKarticeManager.pressedShopItem = null;
		AnimHand.disableZoomIn = false;
	}

	#endregion

	#region Scene objects

	public static GameObject getSakaObject(int i)
	{
		// The object is searched by name on each call; index 0 is the whole hand.
		return GameObject.Find(sakaObjects[i]);
	}

	public static Color getSakaColor(int i)
	{
		return sakaColors[i];
	}

	public static Mesh GetMeshLak(string name)
	{
		return GameObject.Find("LakMesh").transform.FindChild(name).GetComponent<MeshFilter>().mesh;
	}

	public static Mesh GetMeshStaklo(string name)
	{
		return GameObject.Find("StakloMesh").transform.FindChild(name).GetComponent<MeshFilter>().mesh;
	}

	public static Mesh getMeshPoklopca(int index)
	{
		return GameObject.Find("PoklopacMesh").transform.FindChild(index.ToString()).GetComponent<MeshFilter>().mesh;
	}

	#endregion

	#region Services

	public static void ShowAd(string placement)
	{
		ZenvirixCMS.Instance.StartCMSAction(placement);
	}

	public static string GetInAppHolderName()
	{
		return "IN App Holder levi";
	}

	/// <summary>The first shipped install link not opened yet, or "null".</summary>
	public static string GetUrlDownloadInstall()
	{
		// Each line is trimmed, and a link counts as opened once PlayerPrefs holds a key equal to
		// it; the result "null" is a string.
		foreach (string line in ((TextAsset)Resources.Load("XML/InstallLinks")).text.Split('\n'))
			if (line.Trim() != string.Empty && !PlayerPrefs.HasKey(line.Trim()))
				return line.Trim();
		return "null";
	}

	#endregion
}
