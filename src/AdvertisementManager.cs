/*
 * Runs a dialog that lets the player continue, either reviving or completing a payment, by
 * watching a rewarded Fyber video or paying in soul points or gold. showAdDialog fills and opens
 * it, Update keeps the cursor, labels and button states in step each frame, and onPayBttnPressed
 * routes the chosen option. Both a finished video and a completed payment end in adCallbackSucces,
 * which revives Coronya or selects a mercenary depending on currentPopupType. The Fyber callbacks
 * keep rewardedVideoAd and isVideoAvailable current, and requestRewardedVid asks for a new video
 * only when none is held.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

using FyberPlugin;

public class AdvertisementManager : MonoBehaviour {

	public static AdvertisementManager Instance;

	public bool isAdOptionActive;
	public int dialogTime;
	public Canvas adPopupCanvas;
	private bool adAvailable;
	
	[Header ("Cursor")]
	public RectTransform cursor;
	public RectTransform leftBttnPos;
	public RectTransform rightBttnPos;
	
	[Header ("General Items")]
	public Text currentSpAmount;
	public Text currentGoldAmount;
	public Button adButton;
	public Image adTypeImage;
	public Image currencyImage;
	public Sprite adSprite;
	public Sprite adVideoSprite;
	public Button payBttn;
	
	[Header ("Revive Items")]
	public int spReviveCost;
	public Text currencyCostLabel;
	public GameObject spAmountObj;
	public Text spAmountLabel;
	public Sprite spSprite;

	[Header ("Payment Items")]
	public int goldCost;
	public Text goldCostLabel;
	public GameObject goldAmountObj;
	public Text goldAmountLabel;
	public Sprite goldSprite;
	
	[Header ("GUI to localize")]
	public Text titleLabel;
	public Text watchLabel;
	public Text noLabel;
	public Text payBttnLabel;
	
	//Language Manager
	SmartLocalization.LanguageManager languageManager;
	//Current language
	string lang;

	/// <summary>
	/// Popup types, ad types and currencies share one int space; the currency checks only test for
	/// TYPE_SP, so any other pay method counts as gold.
	/// </summary>
	public static int TYPE_REVIVE = 0;
	public static int TYPE_PAYMENT = 1;
	public static int TYPE_AD_VIDEO = 2;
	public static int TYPE_AD_INTER = 3;
	public static int TYPE_SP = 4;
	public static int TYPE_GOLD = 5;

	/// <summary>
	/// currentPayMethod is the currency, TYPE_SP or gold; currPayMethod is the selected button, 0
	/// for video and 1 for paying, starting on paying; currentPopupType is -1 until a dialog opens.
	/// </summary>
	public int currentPayMethod;
	private int currPayMethod = 1;
	public int currentPopupType = -1;

	/// <summary>
	/// Also refreshes currentSp from stored data; Update calls this every frame, so payWithCurrency
	/// compares against the stored soul points. The label is the zeros string from
	/// Utils.fillZerosLabel with width 5 followed by the number.
	/// </summary>
	public void setSoulPointLabel(){
		int sp = DataManager.Instance.getData(DataManager.SOUL_POINTS);
		currentSp = sp;
		string zeros = Utils.fillZerosLabel(sp,5);
		currentSpAmount.text = zeros + sp.ToString();
	}

	public void setGoldLabel(){
		int gold = GoldManager.Instance.getGold ();
		string zeros = Utils.fillZerosLabel(gold,4);
		currentGoldAmount.text = zeros + gold.ToString();
	}

	private int currentSp;
	private bool paymentDone;

	public bool isOpen;

	public bool coronyaBossPresInterrupt = false;
	public bool nextLevelInterrupt = false;

	private bool isVideoAvailable;
	private static Settings settings;
	private Ad rewardedVideoAd;
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		paymentDone = false;
		isOpen = false;

		lang = LocalizationManager.Instance.getCurrentLang();

		languageManager = SmartLocalization.LanguageManager.Instance;
		languageManager.ChangeLanguage(lang);
		adPopupCanvas.enabled = false;
		
		localize();
		setGoldLabel ();

		const string appID = "YOUR_FYBER_APP_ID";
		settings = Fyber.With(appID).WithSecurityToken("YOUR_FYBER_SECURITY_TOKEN").Start();

		// No rewarded video is requested on the first level.
		if ( WarcherGame.currentLevel > WarcherGame.LEVEL_1 ) requestRewardedVid();
	}
	
	public void localize(){
		
		titleLabel.text = languageManager.GetTextValue("Revive.Popup.Title");
		noLabel.text = languageManager.GetTextValue("Shop.BttnExit");
		watchLabel.text = languageManager.GetTextValue("Payment.Video");
		payBttnLabel.text = languageManager.GetTextValue("Payment.Pay");
	}
	
	/// <summary>
	/// Runs every frame, also while the ad option holds the game clock at 0, keeping the ad button
	/// tied to video availability and the cursor on the chosen pay method.
	/// </summary>
	void Update () {

		adButton.interactable = isVideoAvailable;
		
		setSoulPointLabel ();
		// With the video selected, the pay button follows video availability; with paying selected
		// it stays enabled, since payWithGold and payWithCurrency check funds themselves.
		if(currPayMethod == 0){
			cursor.position = leftBttnPos.position;
			payBttn.interactable = adButton.interactable;
		}
		else{
			cursor.position = rightBttnPos.position;
			payBttn.interactable = true;
		}

		// Freezes game time every frame while the ad option is active.
		if(isAdOptionActive) Time.timeScale = 0;
	}
	
	public void setPayMethod(int _method){
		currPayMethod = _method;
	}
	
	public void onPayBttnPressed(){
		// Selected video goes to dialogResponce(true); paying picks soul points for TYPE_SP and
		// gold for any other currency.
		if(currPayMethod == 0){
			dialogResponce(true);
		}
		else if(currPayMethod == 1){
			if(currentPayMethod == TYPE_SP) payWithCurrency ();
			else payWithGold ();
		}
	}

	public void showAdDialog(int _type, int _adType, int _payMethod, int _paymentAmount){
		// Clears paymentDone so each dialog allows exactly one payment.
		paymentDone = false;
		isOpen = true;
		currentPopupType = _type;
		currentPayMethod = _payMethod;

		setGoldLabel ();
		setSoulPointLabel ();
		currencyCostLabel.text = spReviveCost.ToString ();

		if(_type == TYPE_REVIVE){
			setUpForRevive();
		}
		else if(_type == TYPE_PAYMENT){
			setUpForPayment();
		}

		// The amount is stored before checkPayMethod so the cost label shows it: TYPE_SP with 50
		// sets spReviveCost to 50 and the label to '50'. The earlier label write uses the previous
		// spReviveCost and is replaced by checkPayMethod.
		if(currentPayMethod == TYPE_SP){
			spReviveCost = _paymentAmount;
		}
		else{
			goldCost = _paymentAmount;
		}
		
		checkPayMethod ();
		setAdType (_adType);

		SoundEffects.Instance.PlayButtonAction();
		adPopupCanvas.enabled = true;
	}

	/// <summary>
	/// Pings a fixed address and polls once per frame, making adButton interactable when the ping
	/// completes and not interactable after more than 10 seconds of Time.timeSinceLevelLoad.
	/// </summary>
	System.Collections.IEnumerator CheckConnection()
	{
		float startTime = Time.timeSinceLevelLoad;
		Ping ping = new Ping("199.59.148.82");
		
		while (true){
			Utils.DebugLog("Checking network...");
			if ( ping.isDone ){
				Utils.DebugLog("Network available.");
				adButton.interactable = true;
				yield break;
			}
			
			if ( (Time.timeSinceLevelLoad - startTime) > 10 ){
				Utils.DebugLog("No network.");
				adButton.interactable = false;
				yield break;
			}
			
			yield return new WaitForEndOfFrame();
		}
	}

	public void setUpForRevive(){
		titleLabel.text = languageManager.GetTextValue("Revive.Popup.Title");
	}

	public void setUpForPayment(){
		titleLabel.text = languageManager.GetTextValue("Payment.Payment");
	}

	public void checkPayMethod(){
		
		if(currentPayMethod == TYPE_SP){
			//This option pay by soul points
			spAmountObj.SetActive(true);
			goldAmountObj.SetActive(false);
			currencyImage.sprite = spSprite;
			currencyCostLabel.text = spReviveCost.ToString(); 
		}
		else {
			//This oprion pay by gold
			goldAmountObj.SetActive(true);
			spAmountObj.SetActive(false);
			currencyImage.sprite = goldSprite;
			currencyCostLabel.text = goldCost.ToString();
		}
	}

	public void setAdType(int _type){
		// Types other than TYPE_AD_VIDEO and TYPE_AD_INTER leave the previous icon.
		if(_type == TYPE_AD_VIDEO){
			adTypeImage.sprite = adVideoSprite;
		}
		else if(_type == TYPE_AD_INTER){
			adTypeImage.sprite = adSprite;
		}
	}

	public void hideAdDialog(){
		isOpen = false;
		adPopupCanvas.enabled = false;
	}

	/// <summary>
	/// Too little gold pays nothing; otherwise charges goldCost once, as payWithCurrency does.
	/// </summary>
	public void payWithGold(){

		if(GoldManager.Instance.getGold() < goldCost || paymentDone){
			return;
		}

		// Set before spending, so a second press during the 0.7 second wait returns early instead
		// of charging twice.
		paymentDone = true;

		GoldManager.Instance.spendGold(goldCost);
		setGoldLabel ();

		SoundEffects.Instance.PlayItemBuy();

		StartCoroutine(paymentDoneWait());
	}

	public void payWithCurrency(){

		// Too few soul points sends the player to the soul point shop, checked before paymentDone
		// so the shop opens even after a payment. Otherwise, with 120 points and a cost of 50, 70
		// is stored.
		if(currentSp < spReviveCost){
			Market.Instance.paymentCallToSpShop();
			return;
		}

		if(paymentDone){
			return;
		}

		paymentDone = true;

		//Discount the soul points
		currentSp -= spReviveCost;
		DataManager.Instance.setData (DataManager.SOUL_POINTS, currentSp);
		setSoulPointLabel ();

		SoundEffects.Instance.PlayItemBuy();

		//Let the player to replay his level
		StartCoroutine(paymentDoneWait());
	}

	// Waits in real time, so a payment also completes while the ad option holds the game clock at 0.
	public IEnumerator paymentDoneWait(){
		yield return new WaitForSecondsRealtime(0.7f);
		adCallbackSucces();
	}

	public void dialogResponce(bool _view){

		// Either answer ends the dialog countdown.
		CancelInvoke("decreaseTime");

		if(_view){
			// The reward does not come here; it arrives when Fyber reports the video finished,
			// through OnAdFinished.
			ShowVideo();
			hideAdDialog();
		}
		else{
			//No revive
			SoundEffects.Instance.PlayButtonAction();
			// Declining a revive hides the dialog after 0.6 real seconds and opens the result
			// screen with 0; declining a payment just hides it.
			if(currentPopupType == TYPE_REVIVE){
				StartCoroutine(noResponceWait());
			}
			else{
				hideAdDialog();
			}
		}
	}

	public IEnumerator noResponceWait(){
		yield return new WaitForSecondsRealtime(0.6f);
		hideAdDialog();
		StartCoroutine(PauseManager.pauseMngr.showResultScreen(0));
	}

	public void decreaseTime(){
		// Each call counts down one step: with dialogTime 2, the first two calls bring it to 1 and
		// 0 with a sound each, and the third makes it -1, which stops the countdown, hides the
		// dialog and shows the result screen.
		dialogTime --;
		
		if(dialogTime >= 0){
			SoundEffects.Instance.PlayButtonAction();
		}
		
		if(dialogTime < 0){
			//Revive failed
			CancelInvoke("decreaseTime");
			hideAdDialog();
			StartCoroutine(PauseManager.pauseMngr.showResultScreen(0));
		}
	}

	//This is the method that is called when the ad is finished succesfully. Rewards cane be given safely here
	public void adCallbackSucces(){
		Utils.DebugLog("ALEX REWARD FROM VIDEO");
		// A paid revive ends the countdown too, as dialogResponce does for the video.
		CancelInvoke("decreaseTime");

		// A revive hides the game over text and revives Coronya; a payment selects a mercenary and
		// requests a new video to replace the one used. Any other popup type gets no reward.
		if(currentPopupType == TYPE_REVIVE){

			//Disable gameoverGUI
			PauseManager.pauseMngr.gameOverText.enabled = false;
			hideAdDialog();
			Coronya.Instance.reviveByAd();
		}
		else if(currentPopupType == TYPE_PAYMENT){
			hideAdDialog();
			MercenaryManager.Instance.selectMercenary();
			requestRewardedVid();
		}
	}
	
	//FYBER
	enum PaymentMethods {ADVERTISEMENT, CURRENCY}

	/// <summary>
	/// Each handler added here is removed in OnDisable, so the static Fyber events do not reach a
	/// disabled manager.
	/// </summary>
	void OnEnable(){
		FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;
		FyberCallback.AdAvailable += OnAdAvailable;
		FyberCallback.AdStarted += OnAdStarted;
		FyberCallback.AdFinished += OnAdFinished;
		FyberCallback.AdNotAvailable += OnAdNotAvailable;
		FyberCallback.RequestFail += OnRequestFail;
	}
	
	void OnDisable(){
		FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;
		FyberCallback.AdAvailable -= OnAdAvailable;
		FyberCallback.AdStarted -= OnAdStarted;
		FyberCallback.AdFinished -= OnAdFinished;
		FyberCallback.AdNotAvailable -= OnAdNotAvailable;
		FyberCallback.RequestFail -= OnRequestFail;
	}
	
	public void OnNativeExceptionReceivedFromSDK(string message) {
		//ExceptionReceivedNotice message: a string that was received from the native SDK
		UnityEngine.Debug.Log("OnNativeExceptionReceivedFromSDK: " + message);
	}
	
	//OnAdStarted callback method. Forget the started ad.
	private void OnAdStarted(Ad ad){
		UnityEngine.Debug.Log("VIDEO REWARDS ----- OnAdStarted 1");
		
		// Dropping the started ad lets requestRewardedVid fetch another.
		switch(ad.AdFormat){
		case AdFormat.REWARDED_VIDEO:
			rewardedVideoAd = null;
			
			UnityEngine.Debug.Log("VIDEO REWARDS ----- OnAdStarted 2");
			break;
		}
	}
	
	private void OnAdFinished(AdResult result){
		switch(result.AdFormat){
		// Every rewarded video finish reaches adCallbackSucces, whatever its Status.
		case AdFormat.REWARDED_VIDEO:
			UnityEngine.Debug.Log("rewarded video closed with result: " + result.Status + "and message: " + result.Message);
			adCallbackSucces();
			break;
		}
	}
	
	private void OnAdNotAvailable(AdFormat adFormat){
		UnityEngine.Debug.Log("VIDEO REWARDS ----- OnAdNotAvailable 1");
		switch(adFormat){
		case AdFormat.REWARDED_VIDEO:
			// Without a held ad, requestRewardedVid can request again.
			rewardedVideoAd = null;
			isVideoAvailable = false;
			adButton.interactable = isVideoAvailable;
			UnityEngine.Debug.Log("VIDEO REWARDS ----- OnAdNotAvailable 2");
			break;
		}
	}
	
	private void OnRequestFail(RequestError error){
		UnityEngine.Debug.Log("OnRequestError: " + error.Description);
	}
	
	//Save the ad and enable the button that shows it.
	private void OnAdAvailable(Ad ad){
		UnityEngine.Debug.Log("VIDEO REWARDS ----- OnAdAvailable 1");
		switch(ad.AdFormat){
		case AdFormat.REWARDED_VIDEO:
			UnityEngine.Debug.Log("VIDEO REWARDS ----- OnAdAvailable 2");
			rewardedVideoAd = ad;
			isVideoAvailable = true;
			adButton.interactable = isVideoAvailable;
			break;     
		}
	}
	
	//Method that begin the ad cicle.
	public void ShowVideo(){
		UnityEngine.Debug.Log("VIDEO REWARDS ----- ShowVideo");
		
		// Clears the reference after starting so one ad is never started twice, and greys out the ad
		// button until another video is available.
		if(rewardedVideoAd != null){
			UnityEngine.Debug.Log("VIDEO REWARDS ----- ShowVideo no nulo");
			rewardedVideoAd.Start();
			rewardedVideoAd = null;
			isVideoAvailable = false;
		}
		else{
			UnityEngine.Debug.Log("VIDEO REWARDS ----- ShowVideo nulo");
		}
	}
	
	public void requestRewardedVid(){
		UnityEngine.Debug.Log("VIDEO REWARDS ----- requestRewardedVid");
		// Skips the request while a video is already held, so only one is fetched at a time.
		if(rewardedVideoAd != null){
			return;
		}
		else{
			RewardedVideoRequester.Create().NotifyUserOnCompletion(false).Request();
		}
	}
	
}
