using UnityEngine;
using System.Collections.Generic;

#if NETFX_CORE
	using System;
	using Windows.Foundation;
	using Windows.Storage;
#elif  UNITY_METRO
	using System;
	using Windows.Storage;
#else
#endif

#pragma warning disable 162

using System.Collections;
using System;
using System.Linq;

public class GiftLogic : MonoBehaviour 
{
	private int[] dani = new int[]{2,2,2,2,2,2,2,2,2,2,2,2,2,2,2 };
    private Dictionary<string, int> dicNotifikacijeID;
    private Dictionary<string, string> dicNotifikacijeText;
    void Start() {

    }
    public void CheckGiftLogic() {
        Debug.Log("CheckGiftLogic : " + Parser.serverDateTime.ToString());
        if (Parser.serverDateTime != "----") {
            if (!PlayerPrefs.HasKey("LastStartTime")) {
                Debug.Log("+-------------------------------------------- Set________START_________LastStartTime: " + Parser.serverDateTime.ToString());
                DateTime serverTime = DateTime.Parse(Parser.serverDateTime, null, System.Globalization.DateTimeStyles.None);
                PlayerPrefs.SetString("LastStartTime", serverTime.ToString());
            }
            if (!PlayerPrefs.HasKey("LastDailyRewards")) {
                DateTime serverTime = DateTime.Parse(Parser.serverDateTime, null, System.Globalization.DateTimeStyles.None);
                Debug.Log("+-------------------------------------------- Set________START_________LastDailyRewards: " + serverTime.ToString());
                PlayerPrefs.SetString("LastDailyRewards", serverTime.ToString());
            }            
            CheckOnSale();
            ChecklNotificationDailyRewards();
        }        
    }
    public void SendNotification(string text, int secDuration)
    {
        Debug.Log("......................................................SendNotification " + text + " : " + DateTime.Now.AddSeconds(secDuration).ToString());

        try
        {

            int id = getId(text);
            text = getText(text);

            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    currentActivity.Call("SendNotification", text, secDuration, id);
                }
            }
        }
        
        catch
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju: " + text + " - za period: " + secDuration + " s");
        }
       
    }
    private int getId(string text)
    {
        if (dicNotifikacijeID == null)
        {
            dicNotifikacijeID = new Dictionary<string, int>();
            dicNotifikacijeID.Add("backGame", 1112330);
            dicNotifikacijeID.Add("novaDreska", 1112331);
            dicNotifikacijeID.Add("nextOnSale", 1112332);
            dicNotifikacijeID.Add("dailyRewards", 1112332);
        }
        if (dicNotifikacijeID.ContainsKey(text))
        {
            return dicNotifikacijeID[text];
        }
        return 1112334;
    }
    private string getText(string text)
    {
        if (dicNotifikacijeText == null)
        {
            dicNotifikacijeText = new Dictionary<string, string>();
        }
        else
        {
            dicNotifikacijeText.Clear();
        }
        dicNotifikacijeText.Add("backGame", "VRATI SE U IGRICU!");
        dicNotifikacijeText.Add("dailyRewards", LanguageManager.dailyAwards); 

        if (dicNotifikacijeText.ContainsKey(text))
        {
            return dicNotifikacijeText[text];
        }
        return dicNotifikacijeText["backGame"];
    }
   
	void Update() {

	}
    private void CheckOnSale() {
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            CheckAllNotification();
            if (PlayerPrefs.HasKey("DownLoadInstall") && PlayerPrefs.GetInt("DownLoadInstall") == 1)
            {
                MyPlayer.AddMoney(300);
                PlayerPrefs.SetInt("DownLoadInstall", 0);
                PlayerPrefs.Save();
            }
        }
    }
    IEnumerator WaitToAllLoad() {
        yield return new WaitForSeconds(1);
        ChecklNotificationDailyRewards();
    }
    IEnumerator WaitInterfaceNewDreske()
    {
        Debug.Log("oooooooooooooooooooooooooooooooooooooooooooooo-WaitInterfaceNewDreske");
        yield return null;
        yield return null;
    }

    IEnumerator ReciveNotification(int secDuration)
    {
        Debug.Log("=============================== Cekam notifikaciju: " + secDuration + " s");
        yield return new WaitForSeconds(secDuration);
        StartCoroutine(GetServerTime("checkDreske"));
    }
    private void ChecklNotificationDailyRewards()
    {
        if (PlayerPrefs.HasKey("LastStartTime"))
        {
            int dot = 1;
            DateTime lastDailyRewards = DateTime.Parse(PlayerPrefs.GetString("LastDailyRewards"));
            DateTime nextDailyRewards = lastDailyRewards.AddSeconds(dot * Parser.durationMultiPlicator); 
            Debug.Log("ChecklNotificationDailyRewards  " + lastDailyRewards.ToString());
            DateTime server = DateTime.Parse(Parser.serverDateTime, null, System.Globalization.DateTimeStyles.None);
            Debug.Log("ChecklNotificationDailyRewards  " + server.ToString());
            if (server > nextDailyRewards)
            {
                Debug.Log("Notifikacija daily rewards!");
                StartCoroutine(GetServerTime("setDaily"));
                StartCoroutine("WaitInterfaceDailyRewards", nextDailyRewards);
            }
            else
            {
                dot = (int)(nextDailyRewards - server).TotalSeconds;
                StopCoroutine("ReciveNotificationDailyRewards");
                StartCoroutine("ReciveNotificationDailyRewards", dot + 1);
            }
        }
        else
        {
            Debug.Log("- No Palyer Prefs LastStartTime - "); 
        }
    }
    IEnumerator WaitInterfaceDailyRewards(DateTime notifFireDate)
    {
        Debug.Log("oooooooooooooooooooooooooooooooooooooooooooooo-WaitInterfaceDailyRewards");
        yield return null;
        yield return null;
        GameObject.Find("IN App Holder desni").GetComponent<DailyRewards>().ShowDailyRewards(notifFireDate);
    }

    IEnumerator ReciveNotificationDailyRewards(int secDuration)
    {
        Debug.Log("=============================== Cekam ReciveNotificationDailyRewards: " + secDuration + " s");
        yield return new WaitForSeconds(secDuration);
        StartCoroutine(GetServerTime("checkDaily"));
    }

    private DateTime Next(DayOfWeek dayOfWeek)
    {
        int start = (int)DateTime.Now.DayOfWeek;
        int target = (int)dayOfWeek;
        if (target <= start)
            target += 7;
        return DateTime.Now.AddDays(target - start);
    }
    IEnumerator GetServerTime(string mode)
    {
        string url = "https://time.example/servertime";
        
        string result = string.Empty;
       
        if (url.Contains("://"))
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debug.Log("Nema vremena sa servera: " + www.error);
                yield break;
            }
            result = www.text;
        }
        result = result.Replace("\"", string.Empty);
        if (result.IndexOf('.') >= 0)
        {
            result = result.Substring(0, result.IndexOf('.'));
        }
        GameObject server = GameObject.Find("Server");
        if (server == null) {
            server = GameObject.Find("ParseInitializeBehaviour");
        }
        if (result != null && result != string.Empty && result != "failed")
        {
            Parser.serverDateTime = result;
            DateTime severDate = DateTime.Parse(result, null, System.Globalization.DateTimeStyles.None);
            Debug.Log(".....................................mode: " + mode + " ......................2.Datum sa servera je : " + severDate.ToString()); 
           
                switch (mode) {
                    case "checkAll":
                        CheckGiftLogic();
                        break;
                    case "checkDaily":
                        ChecklNotificationDailyRewards();
                        break;
                    case "setDaily":
                        server.GetComponent<ParseManager>().SetLastDailyRewards();
                        break; 
                    case "setDreske":
                         server.GetComponent<ParseManager>().SetLastStartTime();
                        break; 
                }      
        }
    }

    public void CheckAllNotification() {
        Debug.Log("____________________________________________________________________________________________________CheckAllNotification()");
        StartCoroutine(GetServerTime("checkAll"));
    }
}
