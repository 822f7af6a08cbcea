/*
 * Connects the game to the Facebook SDK for initialization, login with a one-time coin bonus,
 * photo posting, a page-like reward and canvas payments. Awake starts FB.Init, and OnInitComplete
 * runs any login that AutoLogin asked for too early. LoginCallback finishes every login through
 * SetLogedIn. When the login was started by SharePost or OpenPage instead of UserLogin, it then
 * resumes that action according to isOpenPage. For the like reward, OpenPage opens the page,
 * OnApplicationPause queries the user's likes on return, and UserLikesCallback grants nagrada once
 * per stranica, recorded in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using System;

public class FacebookManager : MonoBehaviour
{
    public static string stranica = string.Empty;
    /// <summary>
    /// Set by OpenPage and cleared on the first resume afterwards, which then sends exactly one
    /// likes query.
    /// </summary>
    private static bool otisaoDaLajkuje = false;
    public static string IDstranice = string.Empty;
    /// <summary>
    /// Set by UserLikesCallback when a liked id matches IDstranice, and reset before the reward is
    /// handled.
    /// </summary>
    private static bool lajkovao = false;
    /// <summary>
    /// Coin reward for the page like; OpenPage sets it to 120 only after saving the previous value
    /// to PlayerPrefs.
    /// </summary>
    private static int nagrada = 0;
    public static string lokacijaProvere = "Shop";
    /// <summary>
    /// True only for a login started by UserLogin; LoginCallback resumes a pending share or page
    /// visit only while this is false.
    /// </summary>
    private static bool isLogin = false;

    private string buyWhat = string.Empty;
    /// <summary>
    /// Set to 50 when a payment reports "initiated", and lowered by one on each completed
    /// CheckNewInApps wait.
    /// </summary>
    private int i = 1; 

    private bool isInit;
    public static bool Ulogovan = false;
    private DateTime timeToShowNextElement;
    /// <summary>
    /// Set when the app pauses; otvaranjeStranice reads it to tell whether the native Facebook app
    /// took over.
    /// </summary>
    private bool leftApp = false;
    private GameObject likeFacebook;
    /// <summary>
    /// Records a login request made before FB.Init finished, so OnInitComplete can perform it.
    /// </summary>
    private bool callLogin;

    /// <summary>
    /// The label is chosen from FB.IsLoggedIn, and nothing changes unless the first menu object is
    /// in the scene.
    /// </summary>
    public void SetLoginButtonText(bool isLogin)
    {
        GameObject meni = GameObject.Find("MENI prvi");
        if (meni != null)
        {
            if (FB.IsLoggedIn)
            {
                LanguageManager.logInStatus = LanguageManager.logOut;
            }
            else
            {
                LanguageManager.logInStatus = LanguageManager.logIn; 
            }

            GameObject.Find("LanguageManager").GetComponent < LanguageManager>().SetLogInOut(meni.transform.FindChild("Dugme Back").GetChild(0).gameObject);
        }
    }
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Keeps one manager across scene loads; any extra instance found at Awake destroys its own
        // object.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        Parser.readXMLShopItems();
        FB.Init(OnInitComplete, OnHideUnity);

        // This is read right after FB.Init is started, so Ulogovan holds the state at that moment;
        // OnInitComplete checks the login state again.
        if (FB.IsLoggedIn)
        {
            Ulogovan = true;
            Debug.Log("Ulogovan: " + Ulogovan);
        }
        else
        {
            Ulogovan = false;
            Debug.Log("Ulogovan: " + Ulogovan);
        }
    }
    private void Start()
    {
        SetLoginButtonText(Ulogovan);
    }
    /// <summary>
    /// A null button keeps the cached one, so later calls can pass null. The button stays hidden
    /// whenever the "LikeStranica" key exists, whatever the flag is.
    /// </summary>
    public void SetActiveLikeFacebook(GameObject likeButton , bool flag)
    {
        if (likeButton != null)
        {
            likeFacebook = likeButton;
        }
        if (likeFacebook != null)
        {
            if (PlayerPrefs.HasKey("LikeStranica"))
            {
                likeFacebook.SetActive(false);
            }
            else
            {
                likeFacebook.SetActive(flag);
            }
        }
    } 

    private void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        isInit = true;
        if (callLogin)
        {
            UserLogin();
        }
        // A user who is still not logged in once init completes is shown the login popup.
        if(!FB.IsLoggedIn){
            ShowLogInPopUp();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }
    public void FacebookLogin()
    {
        FB.Login("email, user_likes, user_photos", LoginCallback);
    }
    public void AutoLogin()
    {
        if (isInit)
        {
            UserLogin();
        }
        else
        {
            callLogin = true;
        }

    }
    public void SetLogedIn()
    {
        SetLoginButtonText(true);
        // The server user sync runs three seconds later through Invoke, not inside the login
        // callback.
        Invoke("UpdateDataToParse", 3f);
        Debug.Log("Login successfull");
        GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.loginSuccesufull);
        HideLogInPopUp();

        // The 200-coin bonus is keyed by Facebook user id, so each different account that logs in
        // on the device gets it once.
        if (!PlayerPrefs.HasKey("LogInPrice_" + FB.UserId))
        {
            MyPlayer.AddMoney(200);
            PlayerPrefs.SetInt("LogInPrice_" + FB.UserId, 1);
            PlayerPrefs.Save();
        }

    }
    public void UserLogin()
    {
        isLogin = true;
        FacebookLogin();
    }
    public void UserLogOut()
    {
        FB.Logout();
        SetLoginButtonText(false);
    }
    public void LoginCallback(FBResult result)
    {
        Debug.Log("LoginCallback");
       
        // There are three outcomes: an error shows an alert, a cancel shows the popup only for
        // logins not started by UserLogin, and success always runs SetLogedIn.
        if (result.Error != null)
        {
            Debug.Log("Login error: " + result.Error.ToString());
            GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.loginError);
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Login canceled by user");
            if (!isLogin)
            {
                ShowLogInPopUp();
            }
        }
        else
        {
            SetLogedIn();
            // A login started by SharePost or OpenPage continues with that action here, because
            // both of them clear isLogin.
            if (!isLogin)
            {
                if (isOpenPage)
                {
                    OpenPage();
                }
                else
                {
                    SharePost();
                }
            }
           
        }
    }
    private void UpdateDataToParse()
    {
        Debug.Log("UpdateDataToParse()");
        GameObject parseObject = GameObject.Find("Server");
        if (parseObject == null)
        {
            parseObject = GameObject.Find("ParseInitializeBehaviour");
        }
        parseObject.GetComponent<ParseManager>().GetUser(FB.UserId);
    }
    private void UploadPhotoOnFacebook()
    {
        Transform photoFrame = GameObject.Find("PHOTO MODE SHARE").transform;
        // The image to post is taken from the main texture of the material on Photo_0's first
        // child.
        Texture2D textureToBePublished = photoFrame.FindChild("Photo_0").GetChild(0).renderer.material.mainTexture as Texture2D;

        byte[] textureToBytes = textureToBePublished.EncodeToPNG();

        if (textureToBePublished == null)
        {
            Debug.Log("Textura je prazna");
        }
        else
        {
            Debug.Log("Textura je :" + textureToBytes.Length.ToString());
        }
        WWWForm wwwForm = new WWWForm();
        // The form sends the PNG as "photo" and the TextEditor's "New Text" mesh text as "message"
        // to me/photos.
        wwwForm.AddBinaryData("photo", textureToBytes, "screenshoot.png");
        wwwForm.AddField("message", GameObject.Find("TextEditor").transform.FindChild("New Text").GetComponent<TextMesh>().text);
      
        FB.API("me/photos", HttpMethod.POST, PhotoCallback, wwwForm);
        Debug.Log("UploadPhotoOnFacebook " + GameObject.Find("TextEditor").transform.FindChild("New Text").GetComponent<TextMesh>().text);
    }
    private void PhotoCallback(FBResult result)
    {
        if (result.Error == null)
        {
            GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.postImage);
        }
        else
        {
            Debug.Log("result.Error: " + result.Error.ToString());
            GameObject.Find("PopupAlert").GetComponent<AlertMessage>().SetAlertText(LanguageManager.postError);
        }
        Debug.Log("PhotoCallback : " + result.Text);
    }

    public void SharePost()
    {
        // Clearing both flags makes a LoginCallback triggered from here resume SharePost again,
        // not OpenPage.
        isOpenPage = false;
        isLogin = false;

        if (FB.IsLoggedIn)
        {
            // Example: publish_actions is listed as declined. The first pass sets
            // isAlreadyCallGetPermisson and asks for it through FB.Login. LoginCallback then
            // reruns SharePost. If it is still declined, the flag flips back to false and no
            // further login is requested, which stops the cycle.
            FB.API("/me/permissions", HttpMethod.GET, ((response) =>
            {
                Debug.Log(response.Text.ToString());
                Dictionary<string, object> responseObject = Json.Deserialize(response.Text) as Dictionary<string, object> ;
                bool isRequiredPermsionNotPresent = true;
                foreach (Dictionary<string,object> permission in (List<object>) responseObject["data"])
                {
                    if (permission["permission"].ToString() == "publish_actions")
                    {
                        if (permission["status"].ToString() == "granted")
                        {
                            UploadPhotoOnFacebook();
                        }
                        else if (!isAlreadyCallGetPermisson)
                        {
                            isAlreadyCallGetPermisson = true;
                            FB.Login("publish_actions", LoginCallback);
                        }
                        else
                        {
                            isAlreadyCallGetPermisson = false;
                        }
                        isRequiredPermsionNotPresent = false;
                        break;
                    }
                }
                // If publish_actions is missing from the list entirely, the same one-retry toggle
                // applies.
                if (isRequiredPermsionNotPresent)
                {
                    if (!isAlreadyCallGetPermisson)
                    {
                        isAlreadyCallGetPermisson = true;
                        FB.Login("publish_actions", LoginCallback);
                    }
                    else
                    {
                        isAlreadyCallGetPermisson = false;
                    }
                }
            }), null);
        }
        else
        {
            // A user who is not logged in logs in first; LoginCallback then calls SharePost again
            // because isLogin is false.
            FacebookLogin();
        }

    }
    private static bool isOpenPage = false;
    private bool isAlreadyCallGetPermisson = false;
    public void OpenPage()
    {
        isOpenPage = true;
        isLogin = false;
        if (FB.IsLoggedIn)
        {
            otisaoDaLajkuje = true;
            // The pending reward, page id and name are saved before they are replaced;
            // UserLikesCallback deletes these keys when it grants the reward.
            PlayerPrefs.SetInt("otisaoDaLajkuje", nagrada);
            PlayerPrefs.SetString("IDstranice", IDstranice);
            PlayerPrefs.SetString("stranica", stranica);
            PlayerPrefs.Save();

            // The target page values are assigned only after the previous ones have been saved
            // above.
            stranica = "Stranica";
            IDstranice = "000000000000000";
            nagrada = 120;
            StartCoroutine(otvaranjeStranice("https://www.facebook.com/pages/Example-Page/000000000000000"));
        }
        else
        {
            FacebookLogin();
        }

    }
    /// <summary>
    /// Tries the native app's page link, then waits one second. If the app paused during that
    /// second, the native app is assumed to have opened. Otherwise the web url is opened.
    /// </summary>
    IEnumerator otvaranjeStranice(string url) {
        leftApp = false;
        Application.OpenURL("fb://page/" + IDstranice);
        Debug.Log("poceo da otvara");
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);

        while (System.DateTime.Now < timeToShowNextElement) {
            yield return null;
        }
        
        if (leftApp) {
            leftApp = false;
            Debug.Log("ima facebook aplikaciju trebalo bi");
        }
        else {
            Application.OpenURL(url);
            Debug.Log("nema facebook aplikaciju izgleda, otvara url");
        }
        
    }
    private void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus){
            // Returning from the page visit triggers one likes query to decide the reward.
            if (otisaoDaLajkuje) {
                    otisaoDaLajkuje = false;
                    FB.API("/" + FB.UserId + "/likes", HttpMethod.GET, UserLikesCallback);
            }
            else {
                // On any other resume, the login popup appears only when the user is logged out
                // and the first menu is present.
                if (!FB.IsLoggedIn && GameObject.Find("MENI prvi") != null)
                {
                    ShowLogInPopUp();  
                }                
            }            
        } else {
            // A pause marks leftApp so that a running otvaranjeStranice knows the app was left.
            leftApp = true;
            if (otisaoDaLajkuje) {
                Debug.Log("Trenutno lajkuje...");
            }
        }
    }
    public void CheckLikes() {
            FB.API("/" + FB.UserId + "/likes", HttpMethod.GET, UserLikesCallback);
    }
    public void UserLikesCallback(FBResult result) {
        if (result.Error != null) {
            Debug.Log("Nije pokupio lajkove: " + result.Error);
        }
        else {
            // Expects a "data" list of objects with an "id" field; the loop stops at the first id
            // equal to IDstranice.
            Dictionary<string,object> responseObject = Json.Deserialize(result.Text) as Dictionary<string,object> ;
            Debug.Log("juju: " + responseObject["paging"].ToString());
            List<object> listaLajkova = (List<object>)responseObject["data"];

            Debug.Log((listaLajkova.Count > 0 ? listaLajkova[0].ToString() : "") + " --> " + listaLajkova.Count);

            for (int index = 0; index < listaLajkova.Count; index++) {
                Dictionary<string, object> objekatLajka = listaLajkova[index] as Dictionary<string, object>;
                Debug.Log("id " + index + ": " + objekatLajka["id"] + ", target: " + IDstranice);

                if (objekatLajka["id"].ToString() == IDstranice){    
                        Debug.Log("Uleteo gde treba");
                        lajkovao = true;
                        break;
                    }
            }
            // The reward is paid once per stranica through the "Like"+stranica key. The saved
            // pending keys are cleared, and the cached like button is hidden by calling
            // SetActiveLikeFacebook with null. Then nagrada coins are added.
            if (lajkovao) {
                lajkovao = false;

                if (!PlayerPrefs.HasKey("Like" + stranica))
                {
                    Debug.Log("STVARNO LAJKOVAO, TREBA DA SE ISPOSHTUJE!");
                    
                    if (PlayerPrefs.HasKey("otisaoDaLajkuje"))
                    {
                        PlayerPrefs.DeleteKey("otisaoDaLajkuje");
                        PlayerPrefs.DeleteKey("IDstranice");
                        PlayerPrefs.DeleteKey("stranica");
                    }
                    PlayerPrefs.SetInt("Like" + stranica, 1);
                    PlayerPrefs.Save();

                    SetActiveLikeFacebook(null, false);
                    MyPlayer.AddMoney(nagrada);
                }
                else
                {
                    Debug.Log("Vec lajkovao, ne moze 100 puta");
                }
            }
            else {
                Debug.Log("Nije lajkovao, sramota...");
            }
        }
    }

    public void ShowLogInPopUp() {
        Transform popup = GameObject.Find("Popup  Log in").transform;

        // The popup goes to a different spot depending on whether the first menu exists. On the
        // menu, nothing animates when the main camera's local x is above 0.1.
        if (GameObject.Find("MENI prvi") != null){
            popup.localPosition = new Vector3(-108.92f, 1.252f, 18.944f);
            if (GameObject.Find("Main Camera").transform.localPosition.x > 0.1f) {
                return;
            }
        }
        else {
            popup.localPosition = new Vector3(-167.026f, 1.252f, 6.944f);   
        }
        popup.animation.PlayFromStart("Popup reset");     
    }

    public void HideLogInPopUp() {
        Transform popup = GameObject.Find("Popup  Log in").transform;
        // Moves the popup to its hidden position and plays the reset animation from its end.
        popup.localPosition = new Vector3(-108.92f, 19.1f, 27.22f);
        popup.animation.PlayFromEnd("Popup reset");
    }

    public void BuyInApp(string what) {
        // Nothing happens when the user is logged out. Any value other than "medium" or "large"
        // uses the default pack. The random request id comes from Random.Range, whose upper bound
        // is exclusive.
        if (FB.IsLoggedIn) {
            int price = 140000;
            string cena = "14000";
            buyWhat = what;
            if (what == "medium") {
                price = 2500;
                cena = "2000";
            }
            else if (what == "large") {
                price = 6000;
                cena = "6000";
            }
            Debug.Log("Usao u product dialog " + price);
            Debug.Log("URL: https://shop.example/coins" + cena + ".html");
            FB.Canvas.Pay("https://shop.example/coins" + cena + ".html", "purchaseitem", 1, 1, 1, UnityEngine.Random.Range(151111, 999999).ToString(), null, null, ProductDialogResult);
        }
    }

    private void ProductDialogResult(FBResult result) {
        Debug.Log("izaso u product dialog: " + result.Error + "$$" + result.Text);

        // An error only logs. Otherwise the "status" text is matched by substring: "completed"
        // only logs, and "initiated" starts the purchase wait.
        if (!string.IsNullOrEmpty(result.Error)) {
            Debug.Log("ERROR PRODUCT DIALOG: " + result.Error);
        }
        else {
            Dictionary<string, object> dictResult = Json.Deserialize(result.Text) as Dictionary<string, object> ;
            if (dictResult.ContainsKey("status")) {
                Debug.Log(dictResult["status"] + "###def");
                
                if (dictResult["status"].ToString().Contains("completed")) {
                    Debug.Log(dictResult["status"] + "###comp");
                    Debug.Log("kupovina");
                }
                if (dictResult["status"].ToString().Contains("initiated")) {
                    Debug.Log(dictResult["status"] + "###ini");
                    // The coroutine is stopped and restarted by name, so only one wait runs and
                    // the counter starts again at 50.
                    StopCoroutine("CheckNewInApps");
                    i = 50;
                    StartCoroutine("CheckNewInApps");
                }
            }
        }
    }
    /// <summary>
    /// Each run waits five seconds and then lowers i by one, never below zero.
    /// </summary>
    IEnumerator CheckNewInApps()
    {
        yield return new WaitForSeconds(5);
        if (i > 0)
        {
            i = i - 1; 
        }
    }
    /// <summary>
    /// The result of a purchase check: new purchases add the coins and push an update through
    /// ParseManager, and no new purchases start another wait.
    /// </summary>
    public void Parse_NewInApps(bool isNewInApps,int coins)
    {
        StopCoroutine("CheckNewInApps");
        if (isNewInApps)
        {
            MyPlayer.AddMoney(coins);
            GameObject.Find("ParseManager").GetComponent<ParseManager>().UpdateData();
        }
        else
        {
            StartCoroutine("CheckNewInApps");
        }
    } 
}
