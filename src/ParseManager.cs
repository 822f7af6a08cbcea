/*
 * Keeps a player's record in the Parse class "NailArtUser" in step with MyPlayer state and
 * PlayerPrefs. GetUser looks the record up by facebookID. If one is found, DataValidation is
 * enqueued and copies the record's coins, items, dressed items and reward times into local
 * storage. If none is found, a flag makes Update call AddUser on the next frame, which builds and
 * saves a new record. The shared field userParse holds the current record. SetLastDailyRewards,
 * SetLastStartTime and UpdateData write to the server only once it is set, and pausing pushes
 * pending changes through UpdateData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Parse;
using System.Text;

public class ParseManager : MonoBehaviour
{
	public ParseObject userParse;
	/// <summary>
	/// Set inside the query continuation and cleared by Update, so AddUser runs from Update rather
	/// than from inside the Task continuation.
	/// </summary>
	bool callAddUser=false;
	/// <summary>
	/// Blocks a second query while one is pending; the continuation clears it after both the failed
	/// and the successful branch.
	/// </summary>
	bool isInGetUser = false;
	/// <summary>
	/// Carries the ID from the query continuation to AddUserInvoke, because Update has no way to
	/// pass it.
	/// </summary>
	string tempFBID="0";
		
    void Start()
	{
		Debug.Log("-------------------------------------------- Start");
	}
		
	void Update()
	{
		if(callAddUser)
		{
			callAddUser=false;
			AddUserInvoke();
		}
	}

	public void GetUser(string fbID)
	{

		if(isInGetUser){
			return;
		}
		isInGetUser=true;
		Debug.Log("GetUser");

		var query = ParseObject.GetQuery("NailArtUser").WhereEqualTo("facebookID", fbID);



		query.FindAsync().ContinueWith(t => {



			if (t.IsFaulted)
				Debug.Log ("-------------------------------------------- Greska pri upitu!!!");
			else
			{
				Debug.Log ("-------------------------------------------- Uspesan upit!!!");
				bool isEmpty=true;

				// Only the first match is used, and break stops there, so extra records with the
				// same facebookID are ignored.
				foreach (var parseObject in t.Result)
				{
					isEmpty=false;
					userParse=parseObject;
					Debug.Log ("Broj vracenih rezultata: "+parseObject.Get<int>("coins"));
					break;
				}
				if(isEmpty)
				{
					Debug.Log("-------------------------------------------- Ne Postoji Korisnik sa "+fbID+" !!!");

					tempFBID=fbID;
					callAddUser=true;
				}
				else
				{
					DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
						DataValidation();
						});
				}	
			}
			
			isInGetUser=false;
		});
		
		
	}

	void AddUserInvoke()
	{
		Debug.Log("AddUserInvoke");
		AddUser(tempFBID);
	}
	void AddUser(string fbID)
	{
		Debug.Log("AddUser");
		int money=0;
		List<string> listItem=new List<string>(); 

		// A different stored user means a new account. A "guest" keeps its coins and pending
		// items, while any other user starts at 1000 coins. The same ID uploads local coins and
		// items as they are.
		if(MyPlayer.myUser!=fbID)
		{
			Debug.Log("-------------------------------------------- !!!"+MyPlayer.myUser+" !!! "+MyPlayer.myDataUpdateParseList);
			//ako dodaje gost
			if(MyPlayer.myUser=="guest")
			{
				Debug.Log("AddUser1-------------------------------------------- !!!"+MyPlayer.myUser+" !!! "+MyPlayer.myDataUpdateParseList);
				money=MyPlayer.myMoney;
				// Pending items are one '#'-joined string, with "clear" or empty meaning none; for
				// example "a#b" becomes ["a","b"].
				if(MyPlayer.myDataUpdateParseList!="clear" && MyPlayer.myDataUpdateParseList!= string.Empty)
				{
					string[] tempList=MyPlayer.myDataUpdateParseList.Split('#');
					listItem.AddRange(tempList);
				}

			}
			else
			{
				Debug.Log("AddUser2-------------------------------------------- !!!"+MyPlayer.myUser+" !!! "+MyPlayer.myDataUpdateParseList);
				money=1000;
				MyPlayer.myMoney=1000;
				MyPlayer.SetMyMoney(0);
			}

			MyPlayer.myUser=fbID;
			MyPlayer.SetMyUser();


		}
		else
		{
			//ako je korisnik duplirao fb i android nalog onoda ga stvarno azuriraj
			money=MyPlayer.myMoney;
			if(MyPlayer.myDataUpdateParseList!="clear" && MyPlayer.myDataUpdateParseList!= string.Empty)
			{
				string[] tempList=MyPlayer.myDataUpdateParseList.Split('#');
				listItem.AddRange(tempList);
			}
		}






		Debug.Log("-------------------------------------------- START!!!"+fbID+"!"+listItem.Count+"!"+money);
		// Always builds a fresh object rather than updating an existing one.
		userParse = new ParseObject("NailArtUser");
		userParse["facebookID"] = fbID;
		userParse["listItem"] =listItem;
		userParse["coins"] =money;
		// Stored exactly as the "contentLines" PlayerPrefs string; SetDataFromParse writes it back
		// to the same key.
		userParse["dressedItem"] =PlayerPrefs.GetString("contentLines");
		
		userParse.SaveAsync().ContinueWith(t => {
			
			
			if (t.IsFaulted)
				Debug.Log ("-------------------------------------------- Greska pri uploadu!!!");
			else
			{
				
				Debug.Log ("+-------------------------------------------- Save uspesan !!!");
				DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
				MyPlayer.myDataUpdateAt=userParse.UpdatedAt.ToString();
				MyPlayer.SetMyDataUpdateAt();
				MyPlayer.myDataUpdateParseList="clear";
				MyPlayer.SetMyDataUpdateParse();
				SetItemListFromParse();


				// CreatedAt exists only after the first save succeeds, so the reward fields are
				// written in a second save. The local start and reward times are then set to that
				// same creation time.
				userParse["dailyRewadsLevel"] =PlayerPrefs.GetInt("DailyRewadsLevel");
				userParse["lastDailyRewards"] =userParse.CreatedAt.Value;
				userParse["lastStartTime"] =userParse.CreatedAt.Value;
				userParse.SaveAsync();
					PlayerPrefs.SetString("LastStartTime",userParse.CreatedAt.Value.ToString());
					PlayerPrefs.SetString("LastDailyRewards",userParse.CreatedAt.Value.ToString());
					PlayerPrefs.SetInt("DailyRewadsLevel",0);
					PlayerPrefs.Save();
				});
			}
			
		});


		Debug.Log("-------------------------------------------- END!!!");
	}
	
	public	void SetLastDailyRewards(){
		// Uses the current culture because the provider is null; DateTime.Parse throws
		// FormatException if the server string does not parse.
		DateTime time= DateTime.Parse(Parser.serverDateTime,null, System.Globalization.DateTimeStyles.None);
		Debug.Log("+-------------------------------------------- SetLastDailyRewards: "+time.ToString());
		PlayerPrefs.SetString("LastDailyRewards",time.ToString());
		GetComponent<GiftLogic>().SendNotification("dailyRewards",1 * Parser.durationMultiPlicator);


		// The local time is stored even when no record is loaded; the server copy is written only
		// once userParse exists.
		if(userParse!=null)
		{
			userParse["lastDailyRewards"] =time;
			userParse["dailyRewadsLevel"] =PlayerPrefs.GetInt("DailyRewadsLevel");
			userParse.SaveAsync();
		}
		
	}
	
	public	void SetLastStartTime(){
		DateTime time= DateTime.Parse(Parser.serverDateTime,null, System.Globalization.DateTimeStyles.None);

		Debug.Log("+-------------------------------------------- SetLastStartTime: "+time.ToString());
		PlayerPrefs.SetString("LastStartTime",time.ToString());
		if(userParse!=null)
		{
			userParse["lastStartTime"] =time;
			userParse.SaveAsync();
		}
	}

	void OnApplicationPause(bool  pauseStatus)//kada se pauzira aplikacija onda se cuvaju pozivaju se funkcije za save na server
	{
		Debug.Log("OnApplicationPause");
		// Guests and sessions without a loaded record do nothing on either pause or resume.
		if(MyPlayer.myUser!="guest" && userParse!=null)
		{
			// False means the app is resuming, so notifications are rechecked; pausing saves data
			// instead.
			if(pauseStatus==false)
			{
				GameObject  server = GameObject.Find ("Server");
				if(server == null)
				{		
					server = GameObject.Find ("ParseInitializeBehaviour");
				}

				server.GetComponent<GiftLogic>().CheckAllNotification();
			}
			else
			{
				UpdateData();
			}
		}
	}
	public void UpdateData()
	{
		if(MyPlayer.myUser!="guest" && userParse!=null)
		{
			Debug.Log("UpdateData");
			bool isAnyDataUpdate=false;
			// Compares with the coins last held on the record, so a save happens only when coins
			// or pending items changed.
			if(MyPlayer.myMoney!=userParse.Get<int>("coins"))
			{
				isAnyDataUpdate=true;
				Debug.Log("UpdateData1");
				userParse["coins"] =MyPlayer.myMoney;
			}

			if(MyPlayer.myDataUpdateParseList!="clear" && MyPlayer.myDataUpdateParseList!= string.Empty)
			{
				isAnyDataUpdate=true;
				string[] tempList=MyPlayer.myDataUpdateParseList.Split('#');
				// Appends the pending items to the server's listItem array instead of replacing
				// the array.
				userParse.AddRangeToList("listItem",tempList);
				Debug.Log("UpdateData2");
			}
			
			Debug.Log("UpdateData3");


			if(isAnyDataUpdate)
			{
			userParse.SaveAsync().ContinueWith(t => {
				
				
				if (t.IsFaulted)
					Debug.Log ("-------------------------------------------- Greska pri uploadu!!!");
				else
				{
					DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
					MyPlayer.myDataUpdateAt=userParse.UpdatedAt.ToString();
					MyPlayer.SetMyDataUpdateAt();
					// Resetting to "clear" only after a successful save keeps failed uploads
					// pending, so they are retried on the next pause.
					MyPlayer.myDataUpdateParseList="clear";
					MyPlayer.SetMyDataUpdateParse();
					});
				}
				
			});
			}
		}
		else
		{
			Debug.Log("UpdateData EMPTY");
		}
	}
	
	
	public void SetItemListFromParse()
	{
		if(userParse==null)
		{
			Debug.Log("SetItemListFromParse - NULL");
			return;
		}

		// The null check runs before queueing, but the list is read when the queued action runs.
		DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {

		Debug.Log("SetItemListFromParse");
		IList<string> tempList=userParse.Get<IList<string>>("listItem");
		
		if(tempList!=null)
		{
			
			foreach (var item in tempList)
			{
				// Marks each owned item with an int key made of the item name, "_" and the user
				// ID; for example item "x" for user "123" sets "x_123" to 1. Keys are only ever
				// set here, never removed.
				PlayerPrefs.SetInt(item+"_"+MyPlayer.myUser,1);
				Debug.Log("+"+item+"_"+MyPlayer.myUser);
			}
			Parser.SetFreeItems();
		}
		});
	}
	void SetDataFromParse()
	{
		// Server values overwrite local coins, items, dressed items and reward data; local values
		// are not merged in.
		MyPlayer.myMoney=userParse.Get<int>("coins");
		MyPlayer.SetMyMoney(0);
		SetItemListFromParse();
		Debug.Log ("+SetDataFromParse");
		MyPlayer.myDataUpdateAt=userParse.UpdatedAt.ToString();
		MyPlayer.SetMyDataUpdateAt();
		Debug.Log ("+SetDataFromParse2");
		PlayerPrefs.SetString("contentLines",userParse.Get<string>("dressedItem"));
		PlayerPrefs.Save();
		// These fields exist on records from AddUser only after its second save succeeds.
		PlayerPrefs.SetString("LastStartTime",userParse.Get<DateTime>("lastStartTime").ToString());
		PlayerPrefs.SetString("LastDailyRewards",userParse.Get<DateTime>("lastDailyRewards").ToString());

		PlayerPrefs.SetInt("DailyRewadsLevel",userParse.Get<int>("dailyRewadsLevel"));
		PlayerPrefs.Save();

	
		GameObject  server = GameObject.Find ("Server");
		if(server == null)
		{		
			server = GameObject.Find ("ParseInitializeBehaviour");
		}
       	
		server.GetComponent<GiftLogic>().CheckAllNotification();
	}
	
	void DataValidation()
	{
		Debug.Log ("DataValidation");
		if(userParse != null)
		{
			// On a mismatch the stored user is switched to the record's ID first, so item keys are
			// written under that ID.
			if(MyPlayer.myUser==userParse.Get<string>("facebookID"))
			{
					SetDataFromParse();
					
			}
			else
			{
				MyPlayer.myUser=userParse.Get<string>("facebookID");
				MyPlayer.SetMyUser();
				SetDataFromParse();
			}
		}
		else
		{
			Debug.Log ("DataValidation------NULL");
		}
			Debug.Log ("DataValidation-END");
			
	}

}
