/*
 * Drives a selection menu that pages through the objects in Busues one at a time, keeping lock
 * icons, price text, three thumbnail sprites and four stat bars in step with the index BusNumber.
 * Ownership lives in PlayerPrefs as int flags: "V"+n+"L" for item n itself, and "V"+n+"L2" and
 * "V"+n+"L3" for its second and third skins, where 0 or a missing key means locked. Purchases read
 * and write the "PlayerCoins" balance, and a shortfall swaps the Guns panel for the insufficent
 * panel. Leaving through Next or Back shows a loading object, then opens the target panel 3.2
 * seconds later. Ad calls run only while the PlayerPrefs key "ASD119" is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using UnityEngine.Advertisements;

/* 
 * 
 * Script for menu 
 * 
*/

public class VehicalSelection : MonoBehaviour {


	public GameObject Current;
	public GameObject Next;
	public GameObject Back;
	public GameObject BlackScreen;
	public GameObject insufficent;

	/// <summary>
	/// Index of the shown item. It starts at 0, and OnClickLeft/OnClickRight keep it within 0..6,
	/// so every per-item array needs at least seven entries, and the sprite and texture arrays need
	/// 21 at three per item.
	/// </summary>
	int BusNumber;

	public Text userCoin;



	public Image Speed;

	public Image Acceleration;

	public Image Hand;

	public Image Power;

	public GameObject skinLock1;

	public GameObject skinLock2;



	/// <summary>
	/// One material per item. The selected thumbnail's texture is written into
	/// weaponMats[BusNumber].
	/// </summary>
	public Material[] weaponMats;

	public GameObject buyImage;

	public Text priceTxt;

	public GameObject Guns;

	/// <summary>
	/// Target fill amounts for the four stat bars, indexed by BusNumber. Image.fillAmount is
	/// clamped to 0..1, so a target outside that range is never reached.
	/// </summary>
	public float[] SpeedArr;
	public float[] ACCArr;
	public float[] HandArr;
	public float[] PowerArr;
	int firstSkinPrice;
	int secondSkinPrice;

	/// <summary>
	/// Price of each item in coins, shown in priceTxt and charged by OnclickBuy.
	/// </summary>
	public int[] VehicalPrices;

	/// <summary>
	/// Three sprites and three textures per item, stored consecutively: item n uses entries n*3,
	/// n*3+1 and n*3+2, so item 2 uses 6, 7 and 8.
	/// </summary>
	public Sprite[] WeaponImages;
	public Texture[] WeaponTexture;



	public Image[] WeaponPlaces;



	public GameObject Lock;

	public GameObject UnlockBtn;

	public GameObject SkinBuyBtn;

	/// <summary>
	/// Cached copy of the "PlayerCoins" value. The purchase methods reread PlayerPrefs before
	/// comparing, so the cache is not relied on for the check.
	/// </summary>
	int playercoins;

	/// <summary>
	/// On each activation the black screen fades to alpha 0 over 0.25 s and is deactivated just as
	/// the fade ends. The top banner is requested one second later.
	/// </summary>
	void OnEnable()
	{
        if(PlayerPrefs.GetInt("ASD119")==0)
        {
            AdmobScript.Instance.Hidebanner();
        }

		LeanTween.alpha (BlackScreen.GetComponent<RectTransform> (), 0, 0.25f);
		// Invoke finds the method by its name string, so renaming DisableBlackScreen,
		// DisableBigBanner, NextPanel, BackPanel or CallBigBanner breaks these calls without a
		// compile error.
		Invoke ("DisableBlackScreen", 0.25f);
		Invoke("DisableBigBanner",1);
	}

	/// <summary>
	/// Requests the top-center banner. ASD119 is checked again because it is read here at call
	/// time, one second after OnEnable.
	/// </summary>
	void DisableBigBanner()
	{
		if (PlayerPrefs.GetInt ("ASD119") == 0) {

			AdmobScript.Instance.AdmobBannerTopCenter ();
		}
	}





	/// <summary>
	/// Hides the item shown when the menu closes. BusNumber keeps its value, so showVehical
	/// reactivates the same index.
	/// </summary>
	void OnDisable()
	{

 
        
        Busues[BusNumber].SetActive (false);

	}




	void DisableBlackScreen()
	{
		BlackScreen.SetActive (false);
	}
	public void showVehical()
	{
		Busues [BusNumber].SetActive (true);
	}

    void OnTapdaqConfigLoaded()
    {
        
    }

	/// <summary>
	/// Navigation deactivates Busues[BusNumber] before changing the index and activates the new
	/// entry afterwards, so this script switches on only the current entry.
	/// </summary>
	public GameObject[] Busues;

	public GameObject AnimatedLoadingScene;
	bool Greater;
	bool lesser;
	bool Inc;
	bool Dec;
	// Use this for initialization
	string ss=string.Empty;
	/// <summary>
	/// Runs once while BusNumber is still 0. It sets the skin prices, sets both skin lock icons
	/// from item 0's V0L2 and V0L3 flags, gives each item's material its first texture and shows
	/// the saved coin balance.
	/// </summary>
	void Start () {


		// The second thumbnail uses key "V{n}L2" at firstSkinPrice, and the third uses "V{n}L3" at
		// secondSkinPrice.
		firstSkinPrice = 12000;
		secondSkinPrice = 20000;




		ss = "V" + BusNumber + "L"+2;
		if (PlayerPrefs.GetInt (ss) == 0) {

			skinLock1.SetActive (true);
		} else {

			skinLock1.SetActive (false);
		}

		ss = "V" + BusNumber + "L"+3;
		if (PlayerPrefs.GetInt (ss) == 0) {

			skinLock2.SetActive (true);
		} else {

			skinLock2.SetActive (false);
		}



		print (Busues.Length);
		// The loop bound is Busues.Length, so weaponMats needs as many entries as Busues, and
		// WeaponTexture needs at least 3*(Busues.Length-1)+1.
		for (int i = 0; i < Busues.Length; i++) {

			weaponMats[i].mainTexture = WeaponTexture [i * 3];

		}
		playercoins = PlayerPrefs.GetInt ("PlayerCoins");
		userCoin.text = playercoins.ToString ();


	}

	// Update is called once per frame
	void Update () {
		// Each frame, every bar moves one 0.01 step toward its item's target: down while it is
		// more than 0.015 above the target, up while it is below. For a target of 0.5, a bar at
		// 0.9 steps down until it is at or under 0.515, and a bar at 0.2 steps up until it reaches
		// about 0.5. Speed depends on frame rate, not time.
		if (Speed.fillAmount > SpeedArr [BusNumber] && Speed.fillAmount>SpeedArr [BusNumber]+0.015f)
			Speed.fillAmount-=0.01f;
		else if(Speed.fillAmount < SpeedArr [BusNumber] && Speed.fillAmount<SpeedArr [BusNumber]+0.015f)
			Speed.fillAmount += 0.01f;

		if (Acceleration.fillAmount > ACCArr [BusNumber] && Acceleration.fillAmount>ACCArr [BusNumber]+0.015f)
			Acceleration.fillAmount-=0.01f;
		else if(Acceleration.fillAmount < ACCArr [BusNumber] && Acceleration.fillAmount<ACCArr [BusNumber]+0.015f)
			Acceleration.fillAmount += 0.01f;

		if (Hand.fillAmount > HandArr [BusNumber] && Hand.fillAmount>HandArr [BusNumber]+0.015f)
			Hand.fillAmount-=0.01f;
		else if(Hand.fillAmount < HandArr [BusNumber] && Hand.fillAmount<HandArr [BusNumber]+0.015f)
			Hand.fillAmount += 0.01f;

		if (Power.fillAmount > PowerArr [BusNumber] && Power.fillAmount>PowerArr [BusNumber]+0.015f)
			Power.fillAmount-=0.01f;
		else if(Power.fillAmount < PowerArr [BusNumber] && Power.fillAmount<PowerArr [BusNumber]+0.015f)
			Power.fillAmount += 0.01f;
	}

	/// <summary>
	/// Logs the selection and saves BusNumber under both "VS" and "GunId". It then hides this panel
	/// behind AnimatedLoadingScene and opens Next 3.2 seconds later.
	/// </summary>
	public void OnClickNext()
	{
		FirebaseAnalytics.LogEvent ("Weapon_Selected", "Item_Id", BusNumber);

        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            if (PlayerPrefs.GetInt("ASD119") == 0)
            {
                AdmobScript.Instance.showSelectionAdd();
            }



         
			// The banner is hidden now and replaced 0.3 s later through CallBigBanner, which
			// checks ASD119 again.
			AdmobScript.Instance.Hidebanner();
			Invoke ("CallBigBanner",0.3f);
        }
		PlayerPrefs.SetInt ("VS", BusNumber);
		PlayerPrefs.SetInt ("GunId", BusNumber);



		AnimatedLoadingScene.SetActive (true);
		Current.SetActive (false);
		Invoke ("NextPanel", 3.2f);
	}



	/// <summary>
	/// Turns the black screen back on, starts its alpha tween and activates the Next panel.
	/// </summary>
	public void NextPanel()
	{
		BlackScreen.SetActive (true);
		LeanTween.alpha (BlackScreen.GetComponent<RectTransform> (), 255, 0.25f);
		Next.SetActive (true);
	}
	/// <summary>
	/// Same loading sequence as OnClickNext, but it neither logs nor saves the selection, and it
	/// opens Back.
	/// </summary>
	public void OnClickBack()
	{

        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.showMainMenuAdd();
			AdmobScript.Instance.Hidebanner();
			Invoke ("CallBigBanner",0.3f);
        }
		AnimatedLoadingScene.SetActive (true);
		Current.SetActive (false);
		Invoke ("BackPanel", 3.2f);
	}

	void CallBigBanner()
	{
		if (PlayerPrefs.GetInt("ASD119") == 0)
		{
		AdmobScript.Instance.AdmobBannerBigBanner ();
		}
	}

	/// <summary>
	/// Shows Back under the black screen and deactivates the black screen 0.25 s later, when its
	/// tween ends.
	/// </summary>
	public void BackPanel()
	{
		BlackScreen.SetActive (true);
		LeanTween.alpha (BlackScreen.GetComponent<RectTransform> (), 255, 0.25f);
		Back.SetActive (true);
		Invoke ("DisableBlackScreen", 0.25f);
	}
	/// <summary>
	/// Steps BusNumber down by one and refreshes the lock, buy and price UI for the new item. At 0
	/// the index stays at 0 and only the UI refreshes. Arriving at item 0 always hides Lock and
	/// UnlockBtn without reading its V0L flag. Every branch ends with the same skin-lock check on
	/// V{n}L2 and V{n}L3.
	/// </summary>
	public void OnClickLeft()
	{
		// Restores the current item's material to its first texture before the index changes, so a
		// previewed skin is not left on the item being left.
		ResetTextures ();
		SkinBuyBtn.SetActive (false);
		if (BusNumber == 0) {
			UnlockBtn.SetActive (false);
			Lock.SetActive (false);
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString ();
		} else if (BusNumber == 1) {
			Busues [BusNumber].SetActive (false);
			BusNumber--;
			Busues [BusNumber].SetActive (true);
			ss = "V" + BusNumber + "L"; 
			Lock.SetActive (false);
			UnlockBtn.SetActive (false);
			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}



		} else if (BusNumber == 2) {		
			Busues [BusNumber].SetActive (false);
			BusNumber--;
			Busues [BusNumber].SetActive (true);

			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				buyImage.SetActive (true);
				UnlockBtn.SetActive (true);
			} else {
				Lock.SetActive (false);
				buyImage.SetActive (false);
				UnlockBtn.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();

			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}



		} else if (BusNumber == 3) {
			Busues [BusNumber].SetActive (false);
			BusNumber--;
			Busues [BusNumber].SetActive (true);

			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}


		} else if (BusNumber == 4) {
			Busues [BusNumber].SetActive (false);
			BusNumber--;
			Busues [BusNumber].SetActive (true);

			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}

		} else if (BusNumber == 5) {
			Busues [BusNumber].SetActive (false);
			BusNumber--;
			Busues [BusNumber].SetActive (true);

			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}

		} else if (BusNumber == 6) {
			Busues [BusNumber].SetActive (false);
			BusNumber--;
			Busues [BusNumber].SetActive (true);

			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}

		} else if (BusNumber == 7) {
			Busues [BusNumber].SetActive (false);
			BusNumber--;
			Busues [BusNumber].SetActive (true);

			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}

		}

		// Loads the three thumbnails for the new index; for example, BusNumber 3 uses WeaponImages
		// 9, 10 and 11.
		WeaponPlaces [0].sprite = WeaponImages [BusNumber * 3];
		WeaponPlaces [1].sprite = WeaponImages [BusNumber * 3 + 1];
		WeaponPlaces [2].sprite = WeaponImages [BusNumber * 3 + 2];

	}
	/// <summary>
	/// Mirror of OnClickLeft in the other direction. From 0..5 it advances by one and shows Lock,
	/// UnlockBtn and buyImage whenever the new item's V{n}L flag is 0. At 6 or 7 the index is
	/// unchanged and only the thumbnails refresh.
	/// </summary>
	public void OnClickRight()
	{
		ResetTextures ();
		SkinBuyBtn.SetActive (false);
		if (BusNumber == 0) {
			Busues [BusNumber].SetActive (false);
			BusNumber++;
			Busues [BusNumber].SetActive (true);
			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}



			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}

		} else if (BusNumber == 1) {
			Busues [BusNumber].SetActive (false);
			BusNumber++;
			Busues [BusNumber].SetActive (true);
			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}


		} else if (BusNumber == 2) {
			Busues [BusNumber].SetActive (false);
			BusNumber++;
			Busues [BusNumber].SetActive (true);


			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}

		} else if (BusNumber == 3) {
			Busues [BusNumber].SetActive (false);
			BusNumber++;
			Busues [BusNumber].SetActive (true);
			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}

		} else if (BusNumber == 4) {
			Busues [BusNumber].SetActive (false);
			BusNumber++;
			Busues [BusNumber].SetActive (true);
			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}


		} else if (BusNumber == 5) {
			Busues [BusNumber].SetActive (false);
			BusNumber++;
			Busues [BusNumber].SetActive (true);
			ss = "V" + BusNumber + "L";
			if (PlayerPrefs.GetInt (ss) == 0) {
				Lock.SetActive (true);
				UnlockBtn.SetActive (true);
				buyImage.SetActive (true);
			} else {
				Lock.SetActive (false);
				UnlockBtn.SetActive (false);
				buyImage.SetActive (false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString ();
			ss = "V" + BusNumber + "L"+2;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock1.SetActive (true);
			} else {

				skinLock1.SetActive (false);
			}

			ss = "V" + BusNumber + "L"+3;
			if (PlayerPrefs.GetInt (ss) == 0) {

				skinLock2.SetActive (true);
			} else {

				skinLock2.SetActive (false);
			}


		} else if (BusNumber == 6) {

		} else if (BusNumber == 7) {

		}
		WeaponPlaces [0].sprite = WeaponImages [BusNumber * 3];
		WeaponPlaces [1].sprite = WeaponImages [BusNumber * 3 + 1];
		WeaponPlaces [2].sprite = WeaponImages [BusNumber * 3 + 2];
	}

	/// <summary>
	/// Selected thumbnail, 0 to 2, set by the Click*Image methods. BuySkin2 reads it to decide
	/// which skin to buy.
	/// </summary>
	int skinIndex;
	/// <summary>
	/// Previews the first texture. The buy UI here reflects the item's own V{n}L flag and
	/// VehicalPrices entry, not a skin.
	/// </summary>
	public void ClickFirstImage()
	{
		weaponMats[BusNumber].mainTexture = WeaponTexture[BusNumber * 3];

		skinIndex = 0;

		SkinBuyBtn.SetActive (false);

		ss = "V" + BusNumber + "L";
		if (PlayerPrefs.GetInt (ss) == 0) {
			buyImage.SetActive (true);
			priceTxt.text = VehicalPrices [BusNumber].ToString ();
			Lock.SetActive (true);
		} else {
			buyImage.SetActive (false);
			Lock.SetActive (false);
		}

	}
	/// <summary>
	/// Previews the second texture. If V{n}L2 is 0, it shows firstSkinPrice and SkinBuyBtn, leaving
	/// skinIndex 1 for BuySkin2.
	/// </summary>
	public void ClickSecondImage()
	{
		weaponMats[BusNumber].mainTexture = WeaponTexture[BusNumber * 3 + 1];




		skinIndex = 1;
		ss = "V" + BusNumber + "L" + 2;
		if (PlayerPrefs.GetInt (ss) == 0) {
			buyImage.SetActive (true);
			priceTxt.text = firstSkinPrice.ToString ();
			SkinBuyBtn.SetActive (true);
			skinLock1.SetActive (true);
			Lock.SetActive (true);
		} else {
			buyImage.SetActive (false);
			skinLock1.SetActive (false);
			SkinBuyBtn.SetActive (false);
			Lock.SetActive (false);
		}
	}
	/// <summary>
	/// Same as ClickSecondImage, but for the third texture, the key V{n}L3 and secondSkinPrice.
	/// </summary>
	public void ClickThirdImage()
	{
		weaponMats[BusNumber].mainTexture = WeaponTexture[BusNumber * 3 + 2];


		skinIndex = 2;

		ss = "V" + BusNumber + "L"+3;
		if (PlayerPrefs.GetInt (ss) == 0) {
			buyImage.SetActive (true);
			priceTxt.text = secondSkinPrice.ToString ();
			SkinBuyBtn.SetActive (true);
			skinLock2.SetActive (true);
			Lock.SetActive (true);
		} else {
			buyImage.SetActive (false);
			skinLock2.SetActive (false);
			SkinBuyBtn.SetActive (false);
			Lock.SetActive (false);
		}


	}
	/// <summary>
	/// Puts the first texture back on the current item's material only; other items' materials are
	/// left as they are.
	/// </summary>
	public void ResetTextures()
	{

		for (int i = 0; i < 7; i++) {
			weaponMats [BusNumber].mainTexture = WeaponTexture [BusNumber * 3];

		}
	}

	/// <summary>
	/// Unlocks the selected skin if the stored balance covers its price. skinIndex 1 checks
	/// firstSkinPrice and sets V{n}L2; any other value, including 0, checks secondSkinPrice and
	/// sets V{n}L3. For example, with 15000 coins skin 1 (12000) unlocks, while skin 2 (20000)
	/// opens the insufficent panel.
	/// </summary>
	public void BuySkin2()
	{



		playercoins = PlayerPrefs.GetInt ("PlayerCoins");
		if (skinIndex == 1) {
			
			if (playercoins >= firstSkinPrice) {
				ss = "V" + BusNumber + "L" + 2;

				buyImage.SetActive (false);
				skinLock1.SetActive (false);
				SkinBuyBtn.SetActive (false);
				Lock.SetActive (false);
				PlayerPrefs.SetInt (ss, 1);
			} else {
				// no balance popup
				Guns.SetActive(false);
				insufficent.SetActive(true);
			}
		} else {
			if (playercoins >= secondSkinPrice) {
				ss = "V" + BusNumber + "L" + 3;

				buyImage.SetActive (false);
				skinLock2.SetActive (false);
				SkinBuyBtn.SetActive (false);
				Lock.SetActive (false);
				PlayerPrefs.SetInt (ss, 1);
			} else {
				// no balance popup
				Guns.SetActive(false);
				insufficent.SetActive(true);
			}

		}
	}
	/// <summary>
	/// Buys the current item: the price is subtracted and saved, V{n}L is set to 1 and the lock UI
	/// is hidden. For example, 15000 coins and a price of 12000 leave 3000, which is saved and
	/// shown. The attempt is logged before the check, and the purchase only on success.
	/// </summary>
	public void OnclickBuy()
	{
		
		playercoins = PlayerPrefs.GetInt ("PlayerCoins");
		FirebaseAnalytics.LogEvent ("Weapon_Tried_To_Buy", "Item_Id", BusNumber);
		print (BusNumber);
		if (playercoins >= VehicalPrices [BusNumber]) {
			playercoins -= VehicalPrices [BusNumber];
			PlayerPrefs.SetInt ("PlayerCoins", playercoins);
			MainUtill.PlayBuySound = true;
			FirebaseAnalytics.LogEvent ("Weapon_Bought", "Item_Id", BusNumber);
			// This local ss hides the field of the same name and holds the item's unlock key.
			string ss = "V" + BusNumber + "L" ;

			PlayerPrefs.SetInt (ss, 1);
			userCoin.text = playercoins.ToString ();
			Lock.SetActive (false);
			UnlockBtn.SetActive (false);

		} else {
			// no balance popup
			Guns.SetActive(false);
			insufficent.SetActive(true);
		}
	}
}
