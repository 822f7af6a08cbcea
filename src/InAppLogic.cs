/*
 * Controls the in-app panel and the darkening mask behind it. The same script runs on several
 * objects. Only the one named by Parser.GetInAppHolderName() caches its Invite, Share and Log in
 * children and stays active, and every other instance deactivates itself in Start. Showing and
 * hiding play the In app levi animation forwards or backwards, StartEvent and EndEvent set a fade
 * step, and Update applies that step to the mask's alpha each frame.
 */
using System.Linq;
using UnityEngine;

public class InAppLogic : MonoBehaviour
{
	// PUBLIC

    public GameObject maska;

    public GameObject invate;
    public GameObject share;
    public GameObject login;

    /// <summary>
    /// With the starting value of 6, alpha plus 6 is never below the cap, so Update changes nothing
    /// until StartEvent or EndEvent sets a small step.
    /// </summary>
    private float alphaGradient = 6;

    void Awake()
    {
        maska = GameObject.Find("MaskaInAppInterface");


        // da se dode da li je to holder
        if (gameObject.name ==  Parser.GetInAppHolderName())
        {
            invate = gameObject.transform.FindChild("Invite").gameObject;
            share = gameObject.transform.FindChild("Share").gameObject;
            login= gameObject.transform.FindChild("Log in").gameObject;


        }

        
        
    }


	// Use this for initialization

	void Start () {

        if (gameObject.name == Parser.GetInAppHolderName())
        {
            maska.SetActive(false);
            SetUserLogIn(false);
        }
        else
        {
            gameObject.SetActive(false);
        }

	}
	// Update is called once per frame

	void Update () {

        if (maska.activeSelf)
        {
            
            // A step of 0.0235294 is 6/255, so from alpha 0 the mask rises 33 steps to 198/255 and
            // stops, because the next step would pass 200/255. A negative step lowers the alpha
            // until the next step would reach 0, and then the mask is deactivated.
            if (maska.renderer.material.color.a + alphaGradient > 0)
            {
                // 200 do 255
                if (maska.renderer.material.color.a + alphaGradient < 0.78431372f)
                {

                    maska.renderer.material.color = new Color(maska.renderer.material.color.r, maska.renderer.material.color.g, maska.renderer.material.color.b, maska.renderer.material.color.a + alphaGradient);

                }
            }
            else
            {
                maska.SetActive(false);
            }
        }
        
	}

    #region PUBLIC

    public void StartEvent() {

        if (gameObject.animation["In app levi"].speed == 1f)
        {
            alphaGradient = 0.0235294117647059f;


            maska.SetActive(true);

            SoundManager.PlayPopout();
        }

    }

    public void EndEvent()
    {
        if (gameObject.animation["In app levi"].speed == -1f)
        {
            alphaGradient = -0.0235294117647059f;
        }
    }


    public void ShowInAppHolder()
    {
        maska.SetActive(true);

        GameObject.Find(Parser.GetInAppHolderName()).animation.PlayFromStart("In app levi");

        // The login field is cached only on the holder instance, so this method must be called on
        // that instance.
        if (FB.IsLoggedIn)
        {
            login.SetActive(false);
        }
        else
        {
            login.SetActive(true);
        }

        
        

    }

    public void HideInAppHolder()
    {
        // play anima from end, da se desavaju stvari
        maska.SetActive(false);

        GameObject.Find(Parser.GetInAppHolderName()).animation.PlayFromEnd("In app levi");
    }

    public void SetUserLogIn(bool isLogIn)
    {
        if (isLogIn)
        {
            invate.SetActive(true);
            share.SetActive(true);
            login.SetActive(false);
        }
        else
        {
            invate.SetActive(false);
            share.SetActive(false);
            login.SetActive(true);
        }
    }

    #endregion
}
