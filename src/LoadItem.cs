/*
 * Shows one saved design as a selectable card. setSaveItem stores the save, writes its index and
 * date into a text mesh, and starts DownloadImage to put the save's thumbnail on the ThumbLoad
 * renderer. clikOnMe keeps one selected card in the static InterfejsMain.pressedLoadItem. The
 * previous card's selection animation plays backward and the new card's plays forward.
 * LoadItemData hands the save to Parser.saveItemPressed and starts the scene change, and
 * DeleteItemData removes the save's files and its record and then resets the card. Thumbnail loads
 * share the static Parser.semafor counter with other loads, and loadNumber and isDirty let a newer
 * load or a clear discard an older load's result.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using System.IO;

public class LoadItem : MonoBehaviour {
	
	/// <summary>
	/// Null means the card is empty: clikOnMe ignores clicks and Refresh does nothing until
	/// setSaveItem gives the card a save.
	/// </summary>
	SaveItem mySave;
	GameObject loading;
	/// <summary>
	/// The material ThumbLoad starts with. clearItem restores it, and any other material on
	/// ThumbLoad was created by a load, so that material and its texture are destroyed.
	/// </summary>
	Material matThumbBase;
	/// <summary>
	/// Set by every clearItem and reset once a load takes a semafor slot. A load that finds it set
	/// after downloading drops its texture.
	/// </summary>
	bool isDirty = false;
	/// <summary>
	/// Incremented at the start of each DownloadImage, so only the most recent load for this card
	/// may apply its texture.
	/// </summary>
	int loadNumber = 0;
	
	// Use this for initialization
	void Awake () {
		matThumbBase = this.transform.FindChild("ThumbLoad").renderer.material; 
	}
	public void clikOnMe () {
		
		if(mySave!=null)
		{
			SoundManager.PlayClick();
			// Clicking the card that is already selected does nothing. Otherwise the previous
			// selection is animated back before this card takes its place.
			if(InterfejsMain.pressedLoadItem==null)
			{
				InterfejsMain.pressedLoadItem = this;
				gameObject.animation.PlayFromStart("Selektovana slika load");
			}
			else if(InterfejsMain.pressedLoadItem!=this)
			{
				InterfejsMain.pressedLoadItem.gameObject.animation.PlayFromEnd("Selektovana slika load");
				InterfejsMain.pressedLoadItem = this;
				gameObject.animation.PlayFromStart("Selektovana slika load");
			}
		}
	}
	public void LoadItemData() 
	{
		// Set before the coroutine starts so the painting scene can read which design to load.
		Parser.saveItemPressed = this.mySave;
		GameObject.Find("Interfejs kamera").GetComponent<InterfejsMain>().StartCoroutine("LoadFarbanjeScena");
		GameObject.Find("Main Camera").animation.PlayFromEnd("Meni ide ka load");
		GameObject.Find("Interfejs kamera").animation.PlayFromEnd("Meni ide ka load interfejs");
	}
	public void DeleteItemData() 
	{
		string filePath;
		// Deletes the thumbnail, the XML and two textures for each finger 1 to 5, all keyed by
		// indexName. For example, indexName 7 gives TexCrtanje1_7.png as the first texture. A
		// missing file is only logged.
		filePath = Application.persistentDataPath+"/thumbScreenShoot"+mySave.indexName.ToString()+".png";
		if(System.IO.File.Exists(filePath))
		{
			System.IO.File.Delete(filePath);
			Debug.Log("Delete file at : "+filePath);
		}else
		{
			Debug.Log("Nepostoji file at : "+filePath);
		}
		filePath = Application.persistentDataPath+"/Save/XML/SakaSave"+mySave.indexName.ToString()+".xml";
		if(System.IO.File.Exists(filePath))
		{
			System.IO.File.Delete(filePath);
			Debug.Log("Delete file at : "+filePath);
		}else
		{
			Debug.Log("Nepostoji file at : "+filePath);
		}
		for(int i=1;i<=5;i++)
		{
			filePath = Application.persistentDataPath+"/Save/Textures/TexCrtanje"+i.ToString()+"_"+mySave.indexName.ToString()+".png";
			if(System.IO.File.Exists(filePath))
			{
				System.IO.File.Delete(filePath);
				Debug.Log("Delete file at : "+filePath);
			}else
			{
				Debug.Log("Nepostoji file at : "+filePath);
			}
			filePath = Application.persistentDataPath+"/Save/Textures/TexMaskaSljokice"+i.ToString()+"_"+mySave.indexName.ToString()+".png";
			if(System.IO.File.Exists(filePath))
			{
				System.IO.File.Delete(filePath);
				Debug.Log("Delete file at : "+filePath);
			}else
			{
				Debug.Log("Nepostoji file at : "+filePath);
			}
		}
		// After the files are removed, the record is dropped, the selection is cleared and its
		// animation reversed, and the album is rebuilt so the cards re-read the shorter list.
		Parser.DeleteSaveItemXML(mySave);
		InterfejsMain.pressedLoadItem = null;
		this.gameObject.animation.PlayFromEnd("Selektovana slika load");
		this.ClearData();
		this.clearItem();
		GameObject.Find("Load Album").GetComponent<LoadKarticeManager>().Restart();
		GameObject.Find("Load Album").GetComponent<LoadKarticeManager>().OpenCategory();
	}
	public void ClearData()
	{
		this.transform.FindChild("New Text").GetComponent<TextMesh>().text = "- -";
		mySave = null;
	}
	public void clearItem()
	{
		// Marking the card dirty makes any load still in flight discard its result.
		isDirty = true;
		// Only a material created by a load is destroyed. The base material stored in Awake is
		// kept.
		if(this.transform.FindChild("ThumbLoad").renderer.material != matThumbBase)
		{
			Destroy(this.transform.FindChild("ThumbLoad").renderer.material.GetTexture("_node_2"));
			Destroy(this.transform.FindChild("ThumbLoad").renderer.material);
			this.transform.FindChild("ThumbLoad").renderer.material = matThumbBase;
		}
	}
	public void Refresh()
	{
		if(mySave != null)
		{
			this.setSaveItem(mySave);
		}
	}
	public void setSaveItem(SaveItem item)
	{
		mySave = item; 
		this.transform.FindChild("New Text").GetComponent<TextMesh>().text = item.indexName.ToString()+ ". " +item.date.ToString("MM/dd/yyyy",System.Globalization.CultureInfo.InvariantCulture);
		string fileUrl;
		// Indices 0 and 1 are bundled samples read from streaming assets. Other indices come from
		// persistent data, the same split LoadDesign uses.
		if(item.indexName==0 || item.indexName==1) //sample
		{
			fileUrl = Path.Combine(Application.streamingAssetsPath,"Save/Screenshoot/"+"thumbScreenShoot"+item.indexName+".png");
		}else
		{
			fileUrl = Application.persistentDataPath+"/thumbScreenShoot"+item.indexName.ToString()+".png";
		}
		
		// Each call starts a new coroutine. Overlapping loads are settled by loadNumber and
		// isDirty.
		this.StartCoroutine("DownloadImage",fileUrl);
	}
	IEnumerator DownloadImage (string urlThumb) 
	{
		// Only the newest load of this item may show its thumbnail.
		int myLoad = ++loadNumber;
		// Clearing first removes any earlier thumbnail and flags older loads as dirty.
		clearItem();
		yield return new WaitForEndOfFrame();
		// Parser.semafor counts loads in progress; while it is above the limit this load waits,
		// and stops if the item has since been cleared or given another save.
		while(Parser.semafor>Parser.semaforLimit)
		{
			if(mySave==null)
			{
				yield break;
			}
			string fileUrl;
			if(mySave.indexName==0 || mySave.indexName==1) //sample
			{
				fileUrl = Path.Combine(Application.streamingAssetsPath,"Save/Screenshoot/"+"thumbScreenShoot"+mySave.indexName+".png");
			}else
			{
				fileUrl = Application.persistentDataPath+"/thumbScreenShoot"+mySave.indexName.ToString()+".png";
			}
			if(urlThumb != fileUrl)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}

		{
			// The card is cleared again after the wait, and isDirty is reset afterward, so only a
			// clear made during the download spoils this load.
			clearItem();
			// Each yield break below and the normal end of the coroutine decrement semafor again,
			// so the slot is returned.
			Parser.semafor++;
			isDirty = false;
			
			Texture2D tex;
			if(urlThumb.Contains("://"))
			{
				WWW www = new WWW(urlThumb);
				yield return www; //Wait for download to complete
				
				if(www.error != null)
				{
					Debug.Log("--------------------------- " + www.error);
					www.Dispose();
					
					if(this.loading != null)
					{
						this.loading.animation.Stop("Ucitavanje");
						this.loading.renderer.enabled = false;
					}
					Parser.semafor--;
					yield break;
				}else
				{
					// Checked right after the download because the card may have been cleared or
					// reloaded while it waited.
					if(isDirty || myLoad!=loadNumber)
					{
						Debug.Log("1. Thumb is dirty!!!");
						Parser.semafor--;
						yield break;
					}else
					{
						tex = www.textureNonReadable;
						www.Dispose();
					}
				}
			}else
			{
				WWW www = new WWW("file://"+urlThumb);
				yield return www;
				//Wait for load www
				if(www.error != null)
				{
					Debug.Log("--------------------------- " + www.error);
					www.Dispose();
					Parser.semafor--;
					yield break;
				}else
				{
					tex = www.textureNonReadable;
					www.Dispose();
				}
			}
			yield return new WaitForEndOfFrame();
			
			if(isDirty || myLoad!=loadNumber)
			{
				Debug.Log("Thumb is dirty!!!");
				Parser.semafor--;
				yield break;
			}
			// Each thumbnail gets its own material named after the card, which lets clearItem tell
			// it apart from matThumbBase and destroy it.
			Material newMaterial = new Material(Shader.Find("Shader Forge/Thumb loading"));
			newMaterial.name = this.gameObject.name;
			newMaterial.SetTexture("_node_2",tex);
			newMaterial.color = Color.white;
			yield return new WaitForEndOfFrame();
			// A thumbnail an earlier load of this item put on goes with its texture.
			if(this.transform.FindChild("ThumbLoad").renderer.material != matThumbBase)
			{
				Destroy(this.transform.FindChild("ThumbLoad").renderer.material.GetTexture("_node_2"));
				Destroy(this.transform.FindChild("ThumbLoad").renderer.material);
			}
			this.transform.FindChild("ThumbLoad").renderer.material = newMaterial;
			
			
			yield return new WaitForEndOfFrame();
			Parser.semafor--;
		}
	}
	/// <summary>
	/// Holds the selection animation at its end for one frame while the language manager sets the
	/// Load? and Delete? labels, then returns the animation to its start.
	/// </summary>
	IEnumerator SetLanguage()
	{
		this.gameObject.animation.SetOnEnd("Selektovana slika load");  
		GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetLoadSave(this.transform.FindChild("Textura Dugmici_18").Find("Load?").gameObject); 
		GameObject.Find("LanguageManager").GetComponent<LanguageManager>().SetDeleteSave(this.transform.FindChild("Textura Dugmici_18").Find("Delete?").gameObject);
		
		yield return null;
		this.gameObject.animation.SetOnStart("Selektovana slika load");  
		
	}
}
