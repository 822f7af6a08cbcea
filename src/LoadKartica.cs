/*
 * Drives one album card that holds two LoadItem slots. Setting MyCurrentCardNum wraps the number
 * into the range 0 to countKartice-1 and fills the slots from Parser.listSaveItem. A slot whose
 * index falls past the list is cleared. SetStartNum takes the starting number from the object's
 * name, and Update drops the selection when the card moves out of a vertical band.
 */
using UnityEngine;
using System.Collections;

public class LoadKartica : MonoBehaviour {
	
	LoadKarticeManager loadKarticaManager;
	
	public LoadItem loadItem0;
	public LoadItem loadItem1;
	
	public int MyCurrentCardNum
	{
		get{return myCurrentCardNum;}
		set{
			// Negative numbers are raised by countKartice until they are non-negative, so with 4
			// cards -1 becomes 3. Numbers at or above the count are taken modulo it, so 5 becomes
			// 1.
			int prevValue = myCurrentCardNum;
			myCurrentCardNum = value;
			if(myCurrentCardNum<0)
			{
				while(myCurrentCardNum<0)
				{
					myCurrentCardNum = loadKarticaManager.countKartice + myCurrentCardNum;
				}
			}else if(myCurrentCardNum>=loadKarticaManager.countKartice)
			{
				myCurrentCardNum = myCurrentCardNum % loadKarticaManager.countKartice;
			}
			// The slots are refilled only when the number changes, unless SetStartNum forces a
			// refill through isSetStartNum.
			if(prevValue!=myCurrentCardNum || isSetStartNum)
			{
				// thumbCount is the stride between cards. For example, card 2 with thumbCount 2
				// shows saves 4 and 5.
				if(myCurrentCardNum*loadKarticaManager.thumbCount<Parser.listSaveItem.Count)
				{
					loadItem0.setSaveItem(Parser.listSaveItem[myCurrentCardNum*loadKarticaManager.thumbCount]);
				}else
				{
					loadItem0.ClearData();
					loadItem0.clearItem();
				}
				if(myCurrentCardNum*loadKarticaManager.thumbCount+1<Parser.listSaveItem.Count)
				{
					loadItem1.setSaveItem(Parser.listSaveItem[myCurrentCardNum*loadKarticaManager.thumbCount + 1]);
				}else
				{
					loadItem1.ClearData();
					loadItem1.clearItem();
				}

				isSetStartNum = false;
			}
		}
	}
	
	/// <summary>
	/// The setter never leaves -1, so setting the field directly to -1 makes the next set differ
	/// from the previous value and trigger a refill.
	/// </summary>
	public int myCurrentCardNum = -1;

	// Use this for initialization
	void Awake () {
		loadKarticaManager = gameObject.transform.parent.GetComponent<LoadKarticeManager>();
		SetThumb();
	}
	public void SetThumb()
	{
		loadItem0 = null;
		loadItem1 = null;
		loadItem0 = this.transform.FindChild ("KARTICA LOAD 0").GetComponent<LoadItem>();
		loadItem1 = this.transform.FindChild ("KARTICA LOAD 1").GetComponent<LoadItem>();
	}
	public void SetLanguage()
	{
		if(loadItem0==null)
			SetThumb();
		loadItem0.GetComponent<LoadItem>().StartCoroutine("SetLanguage");
		loadItem1.GetComponent<LoadItem>().StartCoroutine("SetLanguage");
	}
	public void ClearThumb()
	{
		loadItem0.clearItem();
		loadItem1.clearItem();
	}
	public void Restart()
	{
		myCurrentCardNum = -1;
		isSetStartNum = false;
		this.ClearThumb();
	}
	void Start () {
		
	}
	
	bool isSetStartNum;
	/// <summary>
	/// After the delay, waits for the manager, then parses the third underscore-separated part of
	/// the name. A name like A_B_3 gives card 3, and the name needs at least three parts with an
	/// integer in the third.
	/// </summary>
	public IEnumerator SetStartNum(float wait)
	{
		yield return new WaitForSeconds(wait);
		while(loadKarticaManager==null)
		{
			yield return null;
		}
		
		this.myCurrentCardNum = -1;
		isSetStartNum = true;
		
		string[] imena = this.gameObject.name.Split('_');
		this.MyCurrentCardNum = int.Parse(imena[2]);
	}
	
	// Update is called once per frame
	void Update () {
		if(loadItem0!=null && loadItem1!=null && InterfejsMain.pressedLoadItem!=null)
		{
			// When the card's local y leaves the band from -8.9 to 10 and the card holds the
			// selection, the selection animation is reset and the selection cleared.
			if(transform.localPosition.y>10f || transform.localPosition.y <-8.9f)
			{
				if(InterfejsMain.pressedLoadItem == loadItem0.GetComponent<LoadItem>() || InterfejsMain.pressedLoadItem == loadItem1.GetComponent<LoadItem>())
				{
					InterfejsMain.pressedLoadItem.gameObject.animation.SetOnStart("Selektovana slika load");
					InterfejsMain.pressedLoadItem = null;
				}
			}
		}
	}
}
