/*
 * Sets the main texture of this renderer's shared material to match the selected localization
 * language. It runs once at Start and again each time the localization controller raises
 * languageChanged.
 */
using UnityEngine;

public class MyLanguage : MonoBehaviour 
{
	public Texture2D titileimage;
	public Texture2D tEnglish;
	public Texture2D tArabic;
	public Texture2D tRusian;
	public Texture2D tJapanise;
	public Texture2D tSpanish;
	public Texture2D tChinise;
	public Texture2D tFranch;
	public Texture2D tKorean;
	public Texture2D tDutch;
	public Texture2D tHindi;
	public Texture2D tGerman;

	public string CurrentLaun;
	void Start () 
	{
		change();
	}
	void OnEnable()
	{
		// The subscription is added in OnEnable and removed in OnDisable, so a disabled object
		// gets no language events.
		PRIDALIN.PRIDALINLocalizationController.Instance.languageChanged  += change;
	}
	void OnDisable()
	{
		PRIDALIN.PRIDALINLocalizationController.Instance.languageChanged  -= change;
	}
	void Update () 
	{
	}
	/// <summary>
	/// Compares the language's enum name as a string; any name not listed here, including English,
	/// falls through to tEnglish. Because sharedMaterial is changed, every renderer using that
	/// material shows the new texture too.
	/// </summary>
	void change()
	{
		CurrentLaun = PRIDALIN.PRIDALINLocalizationController.GetSelectedLanguage.ToString();
		if(CurrentLaun=="Arabic")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tArabic;
		}
		else if(CurrentLaun=="Spanish")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tSpanish;
		}
		else if(CurrentLaun=="French")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tFranch;
		}
		else if(CurrentLaun=="Japanese")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tJapanise;
		}
		else if(CurrentLaun=="Russian")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tRusian;
		}
		else if(CurrentLaun=="Chinese")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tChinise;
		}
		else if(CurrentLaun=="Korean")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tKorean;
		}
		else if(CurrentLaun=="Dutch")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tDutch;
		}
		else if(CurrentLaun=="German")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tGerman;
		}
		else if(CurrentLaun=="Hindi")
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tHindi;
		}
		else
		{
			GetComponent<Renderer>().sharedMaterial.mainTexture=tEnglish;
		}
	}
}
