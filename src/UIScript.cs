using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;

public class UIScript : MonoBehaviour
{

	public Camera UiCam;

	public static int Current_Level;
	public GameObject DonotDeleteUi;

	public GameObject Player;
	public static bool Created;

	public PRIDALINAnimationCurve ac;
	public PRIDALINAnimationCurve ac2;
	public PRIDALINAnimationCurve acX;
	public Transform PausePopoup;
	public static UIScript Instance;

	public GameObject PowerPopup;

	public static int power;
	public GameObject Magic_Stick;
	public Transform FullDestrionImagePopup;

	public GameObject RocketButton;
	public GameObject BombButton;
	public GameObject BatButton;
	public TextMesh RocketCounter;
	public TextMesh BombCounter;
	public TextMesh BatCounter;

	public GameObject PauseImage;

	public GameObject CaughtPopup;
	public TextMesh Score;
	public static long sc;
	public static int Current_Coin;
	public static int Current_Coin2;
	public Texture2D PauseTexture;

	public GameObject BuyPowerPopup;
	public GameObject Grade;

	public GameObject WindPowerCutOff;
	public Transform WindCutOffObj;

    public List<ParticleSystem> FreeListPart50;
	public List<ParticleSystem> InuseListPart50;

	public List<ParticleSystem> FreeListPart100;
	public List<ParticleSystem> InuseListPart100;

	public List<ParticleSystem> FreeListPart200;
	public List<ParticleSystem> InuseListPart200;

	public List<GameObject> FreeThrowIndication;
	public List<GameObject> InUseThrowIndication;


	public List<GameObject> FreeHeadShotText;
	public List<GameObject> InUseHeadShotText;


	public TextMesh HighScore;
	public TextMesh MyScore;
	public TextMesh LocalCoins;
	public TextMesh LocalCoinsCaught;
	 public TextMesh LocalCoins2;
	public TextMesh PowerPerText;
	public TextMesh PowerPerText2;
	public TextMesh PowerRequiredPer;

	public GameObject PauseButton;

	public GameObject PowerAddButton;

	public GameObject CoinPurchaseScreen;
	public TextMesh AllGameCoins;

	public GameObject SoundButton;
	public Texture2D SoundOn;
	public Texture2D SoundOff;

	private string[] Productid = {"", "com.eltetix.crazyslingshotdeadzombie.1000Coins", "com.eltetix.crazyslingshotdeadzombie.2500Coins", "com.eltetix.crazyslingshotdeadzombie.5000Coins", "com.eltetix.crazyslingshotdeadzombie.10000Coins", "com.eltetix.crazyslingshotdeadzombie.removead"};

	public AudioSource OtherSounds;
	public AudioSource BackgroundSounds;
	public AudioListener Alistener;
	public AudioClip OtherButton;
	public AudioClip LevelComplate;
	public AudioClip LevelFailed;
	public AudioClip ShockSound;
	public bool ShokEffectOn;
	public int ScreenNo;

public GameObject FbButton;
public GameObject FbButton2;

	[HideInInspector]
	public bool p;
	private string scoreText;

	UIScript()
	{
		Instance = this;
	}

	void Awake()
	{
	}

	int ScoreIncrement;

	void Start()
	{
		ScoreIncrement = (int)sc;
		StartCoroutine("ContinueScore");
		ExtraPower.Load_Data();
		WindPowerCutOff.GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", 1f - (ExtraPower.data.WindPower1 / 100f));
		PowerPerText.text = ExtraPower.data.WindPower1 + "%";
		PowerPerText2.text = PowerPerText.text;
		HighScore.text = ExtraPower.data.Score.ToString();

		LocalCoins.text = Current_Coin2.ToString();
		LocalCoins2.text = Current_Coin2.ToString();
		AllGameCoins.text = ExtraPower.data.Coins.ToString();
		if(MainScUi.Sound)
		{
			SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture = SoundOn;	//On Button	
			AudioListener.volume = 1f;
		}
		else
		{
			AudioListener.volume = 0f;
			SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture = SoundOff;	//Off Button	
		}
		if(PRIDALINMultiplayerSocialManager.Instance.isLoggedIn){
		FbButton.SetActive(true);
		FbButton2.SetActive(true);
		}else{
					FbButton.SetActive(false);
		FbButton2.SetActive(false);
		}
	}

	public void PowerCheck()
	{
		if(DrawLine.FullDestrotionLevel == true)
		{
			WindPowerCutOff.SetActive(false);
			PowerButtonsOnOff(false);
		}
		else
		{

			if (ExtraPower.data.Bat > 0)
			{
				BatCounter.text = ExtraPower.data.Bat.ToString();
				BatButton.SetActive(true);
			}
			else
			{
				BatButton.SetActive(true);
				BatCounter.text = "0";
			}
			if (ExtraPower.data.Bomb > 0)
			{
				BombCounter.text = ExtraPower.data.Bomb.ToString();
				BombButton.SetActive(true);
			}
			else
			{
				BombButton.SetActive(true);
				BombCounter.text = "0";
			}
			if (ExtraPower.data.Rocket > 0)
			{
				RocketCounter.text = ExtraPower.data.Rocket.ToString();
				RocketButton.SetActive(true);
			}
			else
			{
				RocketButton.SetActive(true);
				RocketCounter.text = "0";
			}
		}
	}

	public void PowerButtonsOnOff(bool b)
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		if (b == false)		// false means deactive all buttos
		{
			RocketButton.SetActive(false);
			BombButton.SetActive(false);
			BatButton.SetActive(false);
		}
		else
		{
			PowerCheck();
		}
	}

	void Update()
	{
		ButtonXExtension.ProcessInput(this, UiCam);
	
		if (InputX.GetKeyUp(KeyCode.Escape))
		{
			if (ScreenNo == 1 || ScreenNo == 2)
			{
				Action_Stop();
			}
			else if (ScreenNo == 3)
			{
				Action_Power_Close();
			}
			else if (ScreenNo == 4)
			{
				Action_BuyPopup_Close();
			}
			else if (ScreenNo == 5 || ScreenNo == 6)
			{
				Action_MainMenu();
			}
		}
	}

	private void Action_Replay()
	{

		DrawLine.Level3Counter = 0;
		DrawLine.Level2Counter = 0;
		DrawLine.Level1Counter = 0;
		DrawLine.lcounter = 0;
		sc = 0;
		Current_Coin = 0;
		Current_Coin2 = 0;
		ScoreIncrement = 0;
		Score.text = "00000";
		Monster_AI.Attacked = false;
		Score.text = "000000";
		DrawLine.Instance.ResetLevel();

		PauseCome(false);
		p = DrawLine.Pause = false;
	}

	private void Action_Main()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(0);

	}

	void OnLevelWasLoaded(int level)
	{
		InputX.enabled = true;
	}


	public void PauseCome(bool show)
	{
		StartCoroutine("OnOffInput", 0.6f);
		if (show == true)
		{
			Animation2D.DoAnimate(PausePopoup, new Vector3(0f, 0f, 10f), Animation2D.AnimationMode.LocalPosition, false, 0f, this.ac, 0.5f);
		}
		else
		{
			Animation2D.DoAnimate(PausePopoup, new Vector3(0f, 10f, 10f), Animation2D.AnimationMode.LocalPosition, false, 0f, this.ac, 0.5f);
		}
	}

	public void Action_Stop()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		if (p == false)
		{
			ScreenNo = 2;
			AI1Level.PauseMe = true;
			p = true;
			DrawLine.Pause = true;
			PauseButtonDeactive(true);
			PauseCome(p);
			PauseImageActive(p);
			DrawLine.Instance.ShlingOnOff(false);
			ZombiesManagment.Instance.Stop2();
			DrawLine.Instance.PauseEffect(true);
			if (DrawLine.HelpShowing == true)
			{
				DrawLine.Instance.StopHelpShow();
			}
		}
		else
		{
			ScreenNo = 1;
			AI1Level.PauseMe = false;
			p = false;
			PauseButtonDeactive(false);
			PauseCome(p);
			DrawLine.Pause = false;
			PauseImageActive(p);
			DrawLine.Instance.ShlingOnOff(true);
			ZombiesManagment.Instance.Resume2();
			DrawLine.Instance.PauseEffect(false);
		}
	}

	public void ComePowerScreen()
	{
		PowerPopup.SetActive(true);
	}

	public void ComeCaughtScreen()
	{
		if (sc > ExtraPower.data.Score)
		{
			HighScore.text = sc.ToString();	
			MyScore.text = sc.ToString();
			ExtraPower.data.Score = sc;
			if (FB.IsLoggedIn)
			{
				GameOverLeaderBoardController.Instance.UploadScore(ExtraPower.data.Score);
				PRIDALINMultiplayerSocialManager.Instance.RefreshMyAndFriendsScores();
			}
		}
		else
		{
			HighScore.text = ExtraPower.data.Score.ToString();
			MyScore.text = sc.ToString();
		}
		LocalCoinsCaught.text = ExtraPower.data.Coins.ToString();
		ExtraPower.save_Data();
		PowerPopup.SetActive(false);
		PauseImageActive(true);
		DrawLine.Instance.StopCameraMovment();
		Animation2D.DoAnimate(CaughtPopup.transform, new Vector3(0f, 0f, 10f), Animation2D.AnimationMode.LocalPosition, false, 0f, ac2, 1f);
		ScreenNo = 5;
	}

	public void Action_Power()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		int cost = ZombiesManagment.Instance.GetShockedZombie();
		if (ExtraPower.data.WindPower1 >= (cost * 10))
		{
			ShokEffectOn = true;
			ZombiesManagment.Instance.ShokZombie();
			DrawLine.Instance.StopAttackEffect();
			PowerPopup.SetActive(false);
			Magic_Stick.SetActive(true);
			Animation2D.DoAnimate(Magic_Stick.transform, new Vector3(10f, 0f, 0f), Animation2D.AnimationMode.LocalEulerAngles, true, 0f, this.ac, 0.3f);
			Invoke("HideStickEffect", 1.5f);
			WindPowerCutOff.GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", 1f - (ExtraPower.data.WindPower1 / 100f));
			WindCutOffObj.localPosition = new Vector3(1f - (ExtraPower.data.WindPower1 / 100f), 0f, 0f);
			ExtraPower.data.WindPower1 -= (cost * 10);
			PowerPerText.text = ExtraPower.data.WindPower1 + "%";
			PowerPerText2.text = PowerPerText.text;
			ExtraPower.save_Data();
			Animation2D.DoAnimate(WindCutOffObj.transform, new Vector3(1f - (ExtraPower.data.WindPower1 / 100f), 0f, 0f), Animation2D.AnimationMode.LocalPosition, false, 0f, ac, 0.5f);
			StartCoroutine("WindPowerDec");
			Invoke("StopWindPower", 0.7f);
			GetComponent<AudioSource>().PlayOneShot(ShockSound);
			ScreenNo = 0;
		}
		else
		{
			ScreenNo = 4;
			PowerPopup.SetActive(false);
			PauseImageActive(true);
			Animation2D.DoAnimate(BuyPowerPopup.transform, new Vector3(0f, 0f, 6f), Animation2D.AnimationMode.LocalPosition, false, 0f, this.acX, 0.5f);
		}
		DrawLine.Instance.Stop_ResumeCaught(false);
	}

	public void Action_Power_Close()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		DrawLine.Instance.Stop_ResumeCaught(false);
		PowerPopup.SetActive(false);
		PauseImageActive(true);
		ComeCaughtScreen();
	}

	public void Action_BuyPopup_Close()
	{
		ScreenNo = 3;
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		Animation2D.DoAnimate(BuyPowerPopup.transform, new Vector3(12f, 0f, 6f), Animation2D.AnimationMode.LocalPosition, false, 0f, this.acX, 0.5f);
		DrawLine.Instance.Stop_ResumeCaught(true);
		PauseImageActive(false);
	}

	private void HideStickEffect()
	{
		Animation2D.StopAndRemoveAllAnimations(Magic_Stick.transform);
		Magic_Stick.transform.localEulerAngles = Vector3.zero;
		Magic_Stick.SetActive(false);
	}

	public void Action_UseBomb()
	{
		if (CreateBall.Instance.PowerBomb == false && CreateBall.Instance.RocketShoot == false && CreateBall.Instance.BatShoot == false && ExtraPower.data.Bomb >= 1)
		{
			GetComponent<AudioSource>().PlayOneShot(OtherButton);
			CreateBall.Instance.PowerBomb = true;
			CreateBall.Instance.ActiveDummyBomb();
			CreateBall.Instance.MainBall.transform.GetComponent<Renderer>().enabled = false;
			ExtraPower.data.Bomb--;
			ExtraPower.save_Data();
			PowerCheck();
		}
	}

	public void Action_UseBat()
	{
		if (CreateBall.Instance.PowerBomb == false && CreateBall.Instance.RocketShoot == false && CreateBall.Instance.BatShoot == false && ExtraPower.data.Bat >= 1)
		{
			GetComponent<AudioSource>().PlayOneShot(OtherButton);
			CreateBall.Instance.BatShoot = true;
			CreateBall.Instance.BatDummy.SetActive(true);
			CreateBall.Instance.MainBall.transform.GetComponent<Renderer>().enabled = false;
			ExtraPower.data.Bat--;
			ExtraPower.save_Data();
			PowerCheck();
		}
	}

	public void Action_UseRocket()
	{
		if (CreateBall.Instance.PowerBomb == false && CreateBall.Instance.RocketShoot == false && CreateBall.Instance.BatShoot == false && ExtraPower.data.Rocket >= 1)
		{
			GetComponent<AudioSource>().PlayOneShot(OtherButton);
			CreateBall.Instance.RocketShoot = true;
			CreateBall.Instance.RocketDummy.SetActive(true);
			CreateBall.Instance.MainBall.transform.GetComponent<Renderer>().enabled = false;
			ExtraPower.data.Rocket--;
			ExtraPower.save_Data();
			PowerCheck();
		}
	}

	public void Action_Sling()
	{
		DrawLine.Instance.ChangeSling();
	}

	public void DestrotionImage()
	{
		StartCoroutine("OnOffInput", 1.2f);
		Grade.transform.localScale = Vector3.zero;
		Animation2D.DoAnimate(FullDestrionImagePopup, new Vector3(0f, 0f, 10f), Animation2D.AnimationMode.LocalPosition, false, 0f, this.ac, 0.5f);
		Animation2D.DoAnimate(Grade.transform, Vector3.one, Animation2D.AnimationMode.LocalScale, false, 0.5f, this.ac, 0.5f);
		float movedPercent;
		if (Current_Level == 2)
		{
			movedPercent = Room1Object.Instance.GetFullDestrotionPoint();
		}
		else
		{
			movedPercent = Room2Object.Instance.GetFullDestrotionPoint();
		}
		if (movedPercent < 0f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "F";
		}
		else if (movedPercent < 10f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "E";
		}
		else if (movedPercent < 15f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "D";
		}
		else if (movedPercent < 20f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "D";
		}
		else if (movedPercent < 30f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "C";
		}
		else if (movedPercent < 40f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "C+";
		}
		else if (movedPercent < 50f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "B";
		}
		else if (movedPercent < 55f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "B+";
		}
		else if (movedPercent < 60f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "A";
		}
		else if (movedPercent >= 60f)
		{
			Grade.transform.GetChild(0).GetComponent<TextMesh>().text = "A+";
		}
	}

	public void Action_Continue()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		Object.Destroy(DrawLine.Instance.AfterDestrotion.mainTexture);
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		if (Current_Level == 2)
		{
			Application.LoadLevel(3);
			Current_Level = 3;
		}
		else if(Current_Level == 3)
		{
			Application.LoadLevel(4);
			Current_Level = 4;
		}
		else
		{
			Application.LoadLevel(2);
			Current_Level = 2;
		}
		
	}

	public void PauseImageActive(bool a)
	{
	}

	
	IEnumerator ContinueScore()
	{
		while (true)
		{
			yield return null;
			if (ScoreIncrement < sc)
			{
				ScoreIncrement += 10;
			}

			if (ScoreIncrement < 1)
			{
				scoreText = "000000";
			}
			else  if (ScoreIncrement < 10)
			{
				scoreText = "00000";
			}
			else if (ScoreIncrement < 100)
			{
				scoreText = "0000";
			}
			else if (ScoreIncrement < 1000)
			{
				scoreText = "000";
			}
			else  if (ScoreIncrement < 10000)
			{
				scoreText = "00";
			}
			else if (ScoreIncrement < 100000)
			{
				scoreText = "0";
			}
			else
			{
				scoreText = "";
			}
			scoreText = scoreText + ScoreIncrement.ToString();
			Score.text = scoreText;
		}
	}


	private void Action_BuyQucikPower()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		Animation2D.DoAnimate(BuyPowerPopup.transform, new Vector3(12f, 0f, 6f), Animation2D.AnimationMode.LocalPosition, false, 0f, this.acX, 0.5f);
		DrawLine.Instance.Stop_ResumeCaught(true);
		ExtraPower.data.WindPower1 += 20;
		PauseImageActive(false);
	}

	public void Action_NewGame()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		DrawLine.Level3Counter = 0;
		DrawLine.Level2Counter = 0;
		DrawLine.Level1Counter = 0;
		DrawLine.lcounter = 0;
		sc = 0;
		Current_Coin = 0;
		Current_Coin2 = 0;
		ScoreIncrement = 0;
		LocalCoins.text = "0";

		Score.text = "0000000";
		Monster_AI.Attacked = false;

		ZombiesManagment.Instance.DeleteAllActiveZombie();
		DrawLine.Instance.StartCoroutine("Capture", 1);

		PauseImageActive(false);
		Animation2D.DoAnimate(CaughtPopup.transform, new Vector3(0f, 10f, 10f), Animation2D.AnimationMode.LocalPosition, false, 0f, this.ac2, 1f);
	}

	IEnumerator OnOffInput(float t)
	{
		InputX.enabled = false;
		yield return new WaitForSeconds(t);
		InputX.enabled = true;
	}

	IEnumerator WindPowerDec()
	{
		while (true)
		{
			yield return 0;
			WindPowerCutOff.GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", WindCutOffObj.localPosition.x);
		}
	}

	void StopWindPower()
	{
		GetComponent<AudioSource>().Stop();
		Animation2D.StopAndRemoveAllAnimations(WindCutOffObj.transform);
		StopCoroutine("WindPowerDec");
	}

	public void Action_MainMenu()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		DrawLine.Level3Counter = 0;
		DrawLine.Level2Counter = 0;
		DrawLine.Level1Counter = 0;
		DrawLine.lcounter = 0;
		sc = 0;
		Current_Coin = 0;
		Current_Coin2 = 0;
		ScoreIncrement = 0;
		Score.text = "00000";
		Monster_AI.Attacked = false;
		Application.LoadLevel("StartScreen");
		if (p == true)
		{
			p = false;
			DrawLine.Pause = false;
		}
	}

	public void Play50(Vector3 pos, int Points)
	{
		var screenPos = Camera.main.WorldToScreenPoint(pos);
		var w = UiCam.ScreenToWorldPoint(screenPos);
		w.z = 34f;
		if (Points == 50)
		{

			sc += 50;
			ParticleSystem P = FreeListPart50[0];
			InuseListPart50.Add(P);
			P.transform.position = w;
			P.Emit(1);

			if (InuseListPart50.Count > 1)
			{
				ParticleSystem F = InuseListPart50[1];
				FreeListPart50.Add(F);
				InuseListPart50.Remove(F);
			}
		}
		else if (Points == 100)
		{
			sc += 100;
			ParticleSystem P =  FreeListPart100[0];
			InuseListPart100.Add(P);
			P.transform.position = w;
			P.Emit(1);
			if (InuseListPart100.Count > 1)
			{
				ParticleSystem F = InuseListPart100[1];
				FreeListPart100.Add(F);
				InuseListPart100.Remove(F);
			}
			GameObject headShotText = FreeHeadShotText[0]; 
			InUseHeadShotText.Add(headShotText);
			headShotText.transform.localPosition = new Vector3(-1.301758f, 2f, 1.007726f);
			headShotText.SetActive(true);
			Animation2D.DoAnimate(headShotText.transform, new Vector3(-1.301758f, 3f, 1.007726f), 
				Animation2D.AnimationMode.LocalPosition, false, 0f, this.ac, 0.5f);
			StartCoroutine(ActiveDeactive(headShotText, 0.52f, false));
			if (InUseHeadShotText.Count > 1)
			{
				GameObject F = InUseHeadShotText[1];
				FreeHeadShotText.Add(F);
				InUseHeadShotText.Remove(F);
			}
		}
		else if (Points == 200)
		{
			sc += 200;
			ParticleSystem P = FreeListPart200[0];
			InuseListPart200.Add(P);
			P.transform.position = w;
			P.Emit(1);
			if (InuseListPart200.Count > 1)
			{
				ParticleSystem F = InuseListPart200[1];
				FreeListPart200.Add(F);
				InuseListPart200.Remove(F);
			}
		}
	}

	public void Action_PowerIncrease()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		if (ExtraPower.data.Coins >= 100)
		{
			ExtraPower.data.Coins -= 100;
			ExtraPower.data.WindPower1 += 10;
			ExtraPower.save_Data();
			WindPowerCutOff.GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", 1f - (ExtraPower.data.WindPower1 / 100f));
			PowerPerText.text = ExtraPower.data.WindPower1.ToString() + "%";
			PowerPerText2.text = PowerPerText.text;
			if (ExtraPower.data.WindPower1 >= 100)
			{
				PowerAddButton.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	private bool firsttime = false;

	void OnApplicationPause(bool pauseStatus)
	{
		if (firsttime)
		{
			if (DrawLine.levelcomplate && DrawLine.Pause == false && Monster_AI.Attacked == false && pauseStatus == true)
			{
				Action_Stop();
				pauseStatus = false;
			}
		}
		if (!firsttime)
		{
			firsttime = true;
		}
	}

	public void SetThrowIndication(Vector3 pos)
	{
		StartCoroutine("Indications", pos);
	}

	IEnumerator Indications(Vector3 pos)
	{
		var screenPos = Camera.main.WorldToScreenPoint(pos);
		var w = UiCam.ScreenToWorldPoint(screenPos);
		GameObject P = FreeThrowIndication[0];
		InUseThrowIndication.Add(P);

		w.y = 9.5f;
		w.z = 29f;
		P.transform.position = w;
		P.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", 0f);
		P.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		P.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", 0.25f);
		yield return new WaitForSeconds(0.3f);
		P.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", 0.5f);
		yield return new WaitForSeconds(0.3f);
		P.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", 0.7f);
		yield return new WaitForSeconds(0.3f);
		P.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.SetFloat("_CutOff", 1f);
		yield return new WaitForSeconds(0.1f);
		P.SetActive(false);
		if (InUseThrowIndication.Count > 1)
		{
			GameObject F = InUseThrowIndication[1];
			F.SetActive(false);
			FreeThrowIndication.Add(F);
			InUseThrowIndication.Remove(F);
		}
	}

	private void Action_Coin(int selection)
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		Billing.Purchase(Productid[selection], Purchased);
	}

	private void Action_Restore_Purchase()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		Billing.Restore(Purchased);
	}

	// The store's answer: a paid coin pack adds the coins its id names.
	void Purchased(string id, bool paid)
	{
		if (!paid || !id.EndsWith("Coins"))
			return;
		ExtraPower.data.Coins += int.Parse(id.Substring(id.LastIndexOf('.') + 1).Replace("Coins", ""));
		ExtraPower.save_Data();
		Billing.Consume(id);
		AllGameCoins.text = ExtraPower.data.Coins.ToString();
	}

	public void Action_GetCoins()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		BuyPowerPopup.SetActive(false);
		StartCoroutine(OnOffInput(0.7f));
		CoinPurchaseScreen.SetActive(true);
		Animation2D.DoAnimate(CoinPurchaseScreen.transform, Vector3.one, Animation2D.AnimationMode.LocalScale, false, 0f, ac, 0.7f);
	}

	private void Action_CoinBack()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		StartCoroutine(OnOffInput(0.7f));
		Animation2D.DoAnimate(CoinPurchaseScreen.transform, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0f, ac, 0.7f);
		StartCoroutine(ActiveDeactive(BuyPowerPopup,0.5f,true));
		StartCoroutine(ActiveDeactive(CoinPurchaseScreen,0.75f,false));
		CoinPurchaseScreen.SetActive(true);
	}


	IEnumerator ActiveDeactive(GameObject g ,float t ,bool b)
	{
		yield return new WaitForSeconds(t);
		g.SetActive(b);
	}

	public void Action_Sound()
	{
		if (MainScUi.Sound == true)
		{
			MainScUi.Sound = false;
			SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture = SoundOff;
			OtherSounds.Pause();
			PlayerPrefsX.SetInt("Sound", 0);
			AudioListener.volume = 0f;
		}
		else
		{
			AudioListener.volume = 1f;
			GetComponent<AudioSource>().PlayOneShot(OtherButton);
			MainScUi.Sound = true;
			SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture = SoundOn;
			OtherSounds.Play();
			PlayerPrefsX.SetInt("Sound", 1);
		}
		PlayerPrefsX.Save();
	}

	string link_share()
	{
		return "https://play.google.com/store/apps/details?id=com.bralator.android.crazyslingshotdeadzombie";

	}

	private void Action_FbShare()
	{
		GetComponent<AudioSource>().PlayOneShot(OtherButton);
		if (FB.IsLoggedIn)
		{
			string u = link_share();

			FB.Feed(string.Empty, 
				u, 
				PRIDALINLocalizationExtended.TranslateIfAvailable("Crazy Slingshot Dead Zombie"), 
				PRIDALINLocalizationExtended.TranslateIfAvailable("Score")+" : "+
				ExtraPower.data.Score.ToString(),
				PRIDALINLocalizationExtended.TranslateIfAvailable("Kill The Zombie Earn Coins"), 
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, this.posted);
		}
		Debug.Log("Before feed:"+FB.IsLoggedIn);
	}

	private void posted(FBResult result)
	{
#if !UNITY_EDITOR
		if(result.Text != null)
		{
			Debug.Log("Text:"+result.Text);
			if(result.Text.Contains("id"))
				PRIDALINHud.Instance.HideProcessingWithSuccess("Done");
			else if(result.Text.ToLower().Contains("cancelled"))
				PRIDALINHud.Instance.HideProcessingWithError("Cancelled");
			else
				PRIDALINHud.Instance.HideProcessingWithError("Failed");
		}
		if(result.Error != null)
		{
			Debug.Log("Error:"+result.Error);
			PRIDALINHud.Instance.HideProcessingWithError("Failed");
		}
		#endif
	}

	private void PauseButtonDeactive(bool t)
	{
		t = !t;
		PauseButton.SetActive(t);
		if (DrawLine.FullDestrotionLevel == false)
		{
			BatButton.SetActive(t);
			BombButton.SetActive(t);
			RocketButton.SetActive(t);
			WindPowerCutOff.SetActive(t);
		}
	}
}
