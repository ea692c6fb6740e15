/*
 * Sets up the home screen. If no promotion instance exists, it reloads scene 0. Otherwise it binds
 * the more button's renderer, schedules a translated local notification, sets the button click
 * sound and notifies the exit popup. Update sends that popup notice again each time Escape is
 * released.
 */
using UnityEngine;
using PRIDALIN;
using com.telmelio.wpnmanager;
using PRIDALIN.Promotion;


public class HomeManager : MonoBehaviour
{
	public AudioClip buttonClickClip;
	public GameObject moreBtn;

	// Use this for initialization
	void Start()
	{
		if (!PRIDALINPromotion.Instance)
		{
			// The return keeps the remaining calls in Start from running while scene 0 reloads.
			Application.LoadLevel(0);
			return;
		}
		MoreButtonManager.instance.SetMoreButton(this.moreBtn.GetComponent<Renderer>());
		PRIDALINPromotion.Instance.AtGameStart();

		PRIDALINAndroidNotification.Instance.ScheduleLocalNotification(PRIDALINLocalizationExtended.TranslateIfAvailable("Crazy Slingshot Dead Zombie"),PRIDALINLocalizationExtended.TranslateIfAvailable("Hey, Lets Kill The Zombie Earn Coins"));

		PRIDALINPromotionExtraConfig.Instance.SetConfig(this.buttonClickClip, 1);
		
		PRIDALINExitPopupInteraction.HomeViewStarted();
	}
	
	
	// Update is called once per frame
	void Update()
	{
		//in case of moving with phone Back button
		if (PRIDALIN.InputX.GetKeyUp(KeyCode.Escape))
		{
			PRIDALINExitPopupInteraction.HomeViewStarted();
		}
	}
}
