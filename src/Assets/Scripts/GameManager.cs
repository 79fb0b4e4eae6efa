/*
 * Keeps the game's progress in static fields and persists it as a Base64-encoded binary GameData2
 * snapshot under one PlayerPrefs key, converting an older GameData save the first time it is read.
 * Awake loads localisation text and saved progress first, then sets up video ads, platform sign-in
 * and the other SDKs, while banner and interstitial creation waits in a coroutine. LoadSetting
 * pushes loaded values into the static fields, the character manager and the UI, and then triggers
 * push registration, which runs at most once per process. All ad callbacks share one set of
 * handlers, and the isAdsReward flag makes sure a shown ad grants its coin reward at most once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using GooglePlayGames;

public class GameManager : MonoBehaviour {
	public enum PlayType {
		Main = 0,
		Home = 1,
		UI = 2,
		Dig = 3,
		Block = 4,
		Tutorial = 5,
	}

	/// <summary>
	/// Update hands out a pending push reward only while this is Home.
	/// </summary>
	public PlayType currentPlayType = PlayType.Home;
	/* resources */
	public static int coin = 0;
	public static int crystal = 0;

	public static int day = 1;
	public static int stage = 1;
	public static int maxStages = 4;
	public static int maxFloors = 5;
	/// <summary>
	/// Floor reached per stage, indexed by stage - 1; SetFloor writes it, and SaveData stores this
	/// same array object in the snapshot.
	/// </summary>
	public static double[] stageFloors = new double[4];
	public static int currentFloor = 0;
	public static int nextFloor = 1;
	public static int nextFloorPrice = 10;
	
	public static bool realEnd = false;
	public static bool[] unlockedStages = new bool[3];
	public static double[] blockCounts = new double[4];
	public static int tutCount = 0;
	public static int feverCount = 0;
	public static int digCount = 0;
	/// <summary>
	/// LoadSetting and UpdateLoadSetting replace a stored zero with this 1000.
	/// </summary>
	public static int saveCoinLimit = 1000;
	public static int playCount = 0;
	public static double[] stageBonusTime = new double[4];
	public static int savingCoin = 0;
	
	public static int breakBlock = 0;
	public static int breakLine = 0;
	public static int breakMonster = 0;
	public static int breakBox = 0;
	
	/// <summary>
	/// Update grants this as coins once the play type is Home, then zeroes it; a nonzero value
	/// waits until then.
	/// </summary>
	public static int pushReward = 0;

	const string BannerID = "YOUR_ADMOB_BANNER_UNIT_ID";
	const string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";	//main
	const string UnityAdsID = "YOUR_UNITY_ADS_GAME_ID";
	const string CrittercismAppID = "YOUR_CRITTERCISM_APP_ID";
	
	private static GameManager m_instance;
	/// <summary>
	/// Awake assigns the backing field only after LoadLocal has run, so this is null while saved
	/// data is first loaded.
	/// </summary>
	public static GameManager Instance {
		get {
			return m_instance;
		}
	}
	
	public IngameUIManager ingameUIManager;
	
	BannerView bannerView;
	InterstitialAd interstitialView;
	
	public bool isGameStarted;
	public bool isPaused;
	public bool isAdRemoved;
	public bool isDoubleCoin;
	
	/// <summary>
	/// Raised just before an ad is shown, and cleared when the reward is paid or the ad ends
	/// without one, so each raise pays at most one reward.
	/// </summary>
	public bool isAdsReward;
	
	public GoogleAnalyticsV3 googleanalystics;

	public TextAsset I18NTSV;
	public Camera gameCamera;
	public Camera uiCamera;

	/// <summary>
	/// Values StageReset puts back into the static arrays; nothing here writes them, so they hold
	/// zeros and false.
	/// </summary>
	private double[] origFloorLevel = new double[4];
	private double[] origBonusTime = new double[4];
	private bool[] origUnlockedStages = new bool[3];
	private double[] origBlockCounts = new double[4];

	/// <summary>
	/// Static so the guard in initPush outlives this component and holds across the repeated
	/// LoadSetting calls from StageReset and save conversion.
	/// </summary>
	static bool m_isPushInit = false;

	void Awake() {
		// Runs before the tutorial check below because it loads tutCount from the save.
		LoadLocal();

		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
		
		Application.targetFrameRate = 60;
		m_instance = this;
		
		StartCoroutine("LoadADs");
		
		//tutorial
		if (tutCount != 0)
			Tutorial.Instance.isFirstFeverFinished = true;
		 
		//UnityAds
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(UnityAdsID, false);
		} 
		else {
			Debug.Log("Platform not supported");
		}
		
		isGameStarted = false;
		
		GameCenterManager.Init();
		
		PlayGamesPlatform.Activate();
		// The sign-in result is ignored.
		Social.localUser.Authenticate((bool success) => {});
		
		AnalyzeManager.init();
		PaymentManager.init();
		
		CrittercismAndroid.Init (CrittercismAppID);
	}
	
	/// <summary>
	/// Waits a quarter second, then creates one banner and one interstitial wired to the same
	/// handlers; the banner is hidden right after its load request and appears only through
	/// ShowBanner(true).
	/// </summary>
	IEnumerator LoadADs() {
		yield return new WaitForSeconds(0.25f);
		
		this.bannerView = new BannerView(BannerID, AdSize.Banner, AdPosition.Bottom);
		this.bannerView.AdLoaded += this.HandleAdLoaded;
		this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
		this.bannerView.AdOpened += this.HandleAdOpened;
		this.bannerView.AdClosing += this.HandleAdClosing;
		this.bannerView.AdClosed += this.HandleAdClosed;
		this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;
		
		this.interstitialView = new  InterstitialAd(InterstitialID);
		this.interstitialView.AdLoaded += this.HandleAdLoaded;
		this.interstitialView.AdFailedToLoad += this.HandleAdFailedToLoad;
		this.interstitialView.AdOpened += this.HandleAdOpened;
		this.interstitialView.AdClosing += this.HandleAdClosing;
		this.interstitialView.AdClosed += this.HandleAdClosed;
		this.interstitialView.AdLeftApplication += this.HandleAdLeftApplication;
		
		this.bannerView.LoadAd(new AdRequest.Builder().Build());
		this.bannerView.Hide();
		
		this.interstitialView.LoadAd(new AdRequest.Builder().Build());
	}
	
	public Vector3 GetCoinUIPos() {
		// Projects the label from the UI camera to a screen point and back through the game
		// camera, giving a game-world target for flying coins; the Vector2 cast drops depth, so
		// the point is projected at z 0.
		Vector2 screenPoint = (Vector2)uiCamera.WorldToScreenPoint(ingameUIManager.coinText.cachedTransform.position);
		return gameCamera.ScreenToWorldPoint(screenPoint);
	}

	public Vector3 GetBonusCoinUIPos() {
		Vector2 screenPoint = (Vector2)uiCamera.WorldToScreenPoint(ingameUIManager.bonusCoinText.cachedTransform.position);
		return gameCamera.ScreenToWorldPoint(screenPoint);
	}

	
	public Vector3 GetCrystalUIPos() {
		Vector2 screenPoint = (Vector2)uiCamera.WorldToScreenPoint(ingameUIManager.crystalText.cachedTransform.position);
		return gameCamera.ScreenToWorldPoint(screenPoint);
	}
	
	/// <summary>
	/// stage is 1-based: stage 1 reads stageBonus[0].
	/// </summary>
	public Vector3 GetBonusUIPos(int stage) {
		Vector2 screenPoint = (Vector2)uiCamera.WorldToScreenPoint(ingameUIManager.stageBonus[stage - 1].cachedTransform.position);
		return gameCamera.ScreenToWorldPoint(screenPoint);
	}
	
	/// <summary>
	/// Copies the static fields and the three characters' info into a new GameData2,
	/// binary-serializes it and stores it as Base64 under "gamedata"; the arrays are assigned by
	/// reference, so the snapshot shares them with the static fields.
	/// </summary>
	public void SaveData() {
		GameData2 gameDataObject = new GameData2();
		
		for (int i = 0; i < 3; i++) {
			gameDataObject.characterData[i] = CharacterManager.Instance.characters[i].info;
		}
		gameDataObject.stageBonusData = stageBonusTime;
		gameDataObject.coinData = coin;
		gameDataObject.crystalData = crystal;
		gameDataObject.dayData = day;
		gameDataObject.savingCoin = savingCoin;
		gameDataObject.breakBlock = breakBlock;
		gameDataObject.breakLine = breakLine;
		gameDataObject.breakMonster = breakMonster;
		gameDataObject.breakBox = breakBox;
		gameDataObject.changeSpeedData = CharacterManager.Instance.changeSpeed;
		gameDataObject.moveSpeedData = CharacterManager.Instance.moveSpeed;
		gameDataObject.currentStageData = stage;
		gameDataObject.stageFloorLevel = stageFloors;
		gameDataObject.unlockedStages = unlockedStages;
		gameDataObject.blockCounts = blockCounts;
		gameDataObject.tutCount = tutCount;
		gameDataObject.feverCount = feverCount;
		gameDataObject.digCount = digCount;
		gameDataObject.saveCoinLimitData = saveCoinLimit;
		gameDataObject.realEnd = realEnd;
		gameDataObject.isAdRemoved = isAdRemoved;
		gameDataObject.isDoubleCoin = isDoubleCoin;
		
		byte[] data = Util.SerializeToStream(gameDataObject).ToArray();
		string savedData = Convert.ToBase64String(data);
		
		PlayerPrefs.SetString("gamedata", savedData);
	}
	
	/// <summary>
	/// Chooses the reader by the stored "dataVersion": a value other than "2" means the save is the
	/// older GameData and goes through UpdateLoadSetting, otherwise a non-empty save is read as
	/// GameData2.
	/// </summary>
	public void LoadData() {
		string savedData = PlayerPrefs.GetString("gamedata", string.Empty);
		// A missing save is marked as current format, so a fresh install never takes the
		// conversion branch.
		if (savedData == string.Empty) 
			PlayerPrefs.SetString("dataVersion", "2");
		
		// An unset version counts as "1", so an existing save without a version is converted.
		if ("2" != PlayerPrefs.GetString("dataVersion", "1")) {
			//update
			byte[] data = Convert.FromBase64String(savedData);
			GameData gameDataObject = (GameData)Util.DeserializeFromStream(new MemoryStream(data));
			
			UpdateLoadSetting(gameDataObject);
			
		} else {
			// With no save at all, the static defaults stay in place.
			if (savedData != string.Empty) {
				byte[] data = Convert.FromBase64String(savedData);
				GameData2 gameDataObject = (GameData2)Util.DeserializeFromStream(new MemoryStream(data));
				
				LoadSetting(gameDataObject);
			}
		}
	}
	
	void Update() {
		if(pushReward != 0)
		{
			if(currentPlayType == PlayType.Home)
			{
				IngameUIManager.Instance.RewardOfferwallCoin(pushReward, true);
				pushReward = 0;
			}
		}
		
	}
	
	/// <summary>
	/// Applies a snapshot to live state; every double is truncated to int except changeSpeed, which
	/// stays a float.
	/// </summary>
	void LoadSetting(GameData2 data) {
		//characters info
		List<CharacterInfo> characterList = new List<CharacterInfo>(data.characterData);
		// Sorts by each character's type value so slot i gets the info of the matching type
		// whatever order the save held them in.
		characterList.Sort((CharacterInfo a, CharacterInfo b) => ((int)a.type).CompareTo((int)b.type));
		data.characterData = characterList.ToArray();
		
		for (int i = 0; i < 3; i++) { 
			CharacterManager.Instance.characters[i].info = data.characterData[i];
		}
		stageBonusTime = data.stageBonusData;
		coin = (int)data.coinData;
		crystal = (int)data.crystalData;
		day = (int)data.dayData;
		savingCoin = (int)data.savingCoin;
		breakBlock = (int)data.breakBlock;
		breakLine = (int)data.breakLine;
		breakMonster = (int)data.breakMonster;
		breakBox = (int)data.breakBox;
		
		stageFloors = data.stageFloorLevel;
		stage = (int)data.currentStageData;
		unlockedStages = data.unlockedStages;
		// Called right after unlockedStages is replaced so the stage menu reflects the loaded
		// unlocks.
		ingameUIManager.SetStageMenuDisableBlock();
		
		blockCounts = data.blockCounts;
		
		tutCount = (int)data.tutCount;
		feverCount = (int)data.feverCount;
		digCount = (int)data.digCount;

		if ((int)data.saveCoinLimitData == 0)
			saveCoinLimit = 1000;
		else 
			saveCoinLimit = (int)data.saveCoinLimitData;
		
		realEnd = data.realEnd;
		
		isAdRemoved = data.isAdRemoved;
		isDoubleCoin = data.isDoubleCoin;
		
		// Owning double coin implies ad removal, and the double-coin button is enabled with its
		// mask shown.
		if (data.isDoubleCoin) {
			isAdRemoved = true;
			isDoubleCoin = true;
			
			UIButtonForDoubleCoin.Instance.isEnabled = true;
			UIButtonForDoubleCoin.Instance.mask.SetActive(true);
		}
		
		ingameUIManager.SetCoin(coin);
		ingameUIManager.SetCrystal(crystal);
		
		CharacterManager.Instance.changeSpeed = data.changeSpeedData;
		CharacterManager.Instance.moveSpeed = (int)data.moveSpeedData;

		// Runs after every load; the static guard inside limits registration to the first call.
		initPush();
	}

	/// <summary>
	/// Registers the device for push and, when a registration id arrives, posts it through
	/// regParsePush. The guard is set before the calls, so a failed attempt is not retried, and any
	/// exception, including from the Android Java call, is swallowed so loading continues.
	/// </summary>
	private void initPush(){
		try{
			if (!m_isPushInit){
				m_isPushInit = true;
				SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();
				SA_Singleton<GoogleCloudMessageService>.instance.InitPushNotifications();

				GoogleCloudMessageService.ActionCMDRegistrationResult += (result) => { 
					
					StartCoroutine(regParsePush(result.RegistrationDeviceId));
				};
				
				AndroidJavaObject androidObj = new AndroidJavaObject("com.calnotix.thedigger.AN_PushFixer");
				androidObj.CallStatic("Fix");
			}
		}catch{
			
		}
	}

	/// <summary>
	/// Sends an installation record built by string concatenation, carrying the device token,
	/// system language, current coin count and ad-removal state, as a UTF-8 POST with the headers
	/// above; the response is awaited but not read.
	/// </summary>
	private IEnumerator regParsePush(string deviceToken){
		Dictionary<string, string> headers = new Dictionary<string,string>();
		headers.Add("X-Parse-Application-Id", "YOUR_PARSE_APPLICATION_ID");

		headers.Add("X-Parse-REST-API-Key", "YOUR_PARSE_REST_API_KEY");
			headers.Add("Content-Type", "application/json");
		
		string json = @"{
            ""deviceType"": ""android"",
            ""pushType"": ""gcm"",
            ""language"": """ + Application.systemLanguage + @""",
            ""coin"": " + coin + @",
            ""isAdRemoved"": " + isAdRemoved.ToString().ToLower() + @",
            ""deviceToken"": """ + deviceToken + @""",
            ""GCMSenderId"": ""YOUR_GCM_SENDER_ID"",
            ""channels"": [ ""UnderHeroes"" ],
            ""appIdentifier"": ""com.calnotix.thedigger"",
            ""appName"":""Under Heroes"",
            ""appVersion"":""1.1.3""
        }";
		byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
		
		WWW www = new WWW("https://api.parse.com/1/installations", data, headers);
		yield return www;
	}
	
	/// <summary>
	/// Converts an older GameData into GameData2, widening its three numeric arrays element by
	/// element to double via Array.ConvertAll, then applies it and rewrites the save.
	/// </summary>
	void UpdateLoadSetting(GameData data) {
		GameData2 gameDataObject = new GameData2();
		
		for (int i = 0; i < 3; i++) {
			gameDataObject.characterData[i] = data.characterData[i];
		}
		gameDataObject.stageBonusData = Array.ConvertAll(data.stageBonusData, x => (double)x);
		gameDataObject.coinData = data.coinData;
		gameDataObject.crystalData = data.crystalData;
		gameDataObject.dayData = data.dayData;
		gameDataObject.savingCoin = data.savingCoin;
		gameDataObject.breakBlock = data.breakBlock;
		gameDataObject.breakLine = data.breakLine;
		gameDataObject.breakMonster = data.breakMonster;
		gameDataObject.breakBox = data.breakBox;
		gameDataObject.changeSpeedData = data.changeSpeedData;
		gameDataObject.moveSpeedData = data.moveSpeedData;
		gameDataObject.stageFloorLevel = Array.ConvertAll(data.stageFloorLevel, x => (double)x);
		gameDataObject.currentStageData = data.currentStageData;
		gameDataObject.unlockedStages = data.unlockedStages;
		gameDataObject.blockCounts = Array.ConvertAll(data.blockCounts, x => (double)x);
		gameDataObject.tutCount = data.tutCount;
		gameDataObject.feverCount = data.feverCount;
		gameDataObject.digCount = data.digCount;

		if ((int)data.saveCoinLimitData == 0)
			gameDataObject.saveCoinLimitData = 1000;
		else 
			gameDataObject.saveCoinLimitData = data.saveCoinLimitData;

		gameDataObject.realEnd = data.realEnd;
		gameDataObject.isAdRemoved = data.isAdRemoved;
		gameDataObject.isDoubleCoin = data.isDoubleCoin;
		
		if (gameDataObject.isDoubleCoin) {
			isAdRemoved = true;
			isDoubleCoin = true;
			
			UIButtonForDoubleCoin.Instance.isEnabled = true;
			UIButtonForDoubleCoin.Instance.mask.SetActive(true);
		}
		
		
		
		// Set before LoadSetting and SaveData so the rewritten save is read through the GameData2
		// branch on the next load.
		PlayerPrefs.SetString("dataVersion", "2");
		LoadSetting(gameDataObject);
		SaveData();
	}
	
	public void BuildFloor(int targetFloor) {
		// Must run first so HouseManager receives the updated currentFloor.
		SetFloor(targetFloor);
		
		HouseManager.Instance.BuildFloor(currentFloor);
		ingameUIManager.stageBonus[stage - 1].Set();
	}
	
	public void SetFloor(int targetFloor) {
		stageFloors[stage - 1] = targetFloor;
		currentFloor = (int)stageFloors[stage - 1];
		nextFloor = (currentFloor + 1);
		// Price is nextFloor × stage⁴ × stage × 100; stage 2, target floor 3 gives nextFloor 4 and
		// 4 × 16 × 200 = 12800, stage 1 floor 0 gives 100.
		nextFloorPrice = (nextFloor * stage * stage * stage * stage) * (stage * 100);
	}
	
	public void SetItemEffect() {
		for (int i = 0; i < 3; i++) {
			CharacterManager.Instance.characters[i].SetHelmetEffect();
		}
		CharacterManager.Instance.SetShoesEffect();
		CharacterManager.Instance.SetGenieEffect();
	}
	
	public void PlayTutorial() {
		Tutorial.Instance.StartTutorial();
	}
	
	/// <summary>
	/// The flag is written to disk only by the next SaveData call.
	/// </summary>
	public void RemoveAds() {
		isAdRemoved = true;
		GameManager.Instance.ShowBanner(false);
		ingameUIManager.HideAdsText();
	}
	
	public void DoubleCoin() {
		isDoubleCoin = true;
		
		UIButtonForDoubleCoin.Instance.DoubleCoin();
		
		SaveData();
	}
	
	/// <summary>
	/// Toggles; a timeScale of 0 freezes time-scaled updates and coroutine waits until called
	/// again.
	/// </summary>
	public void Pause() {
		if (!isPaused) {
			Time.timeScale = 0;
			isPaused = true;
		} else {
			Time.timeScale = 1.0f;
			isPaused = false;
		}
	}
	
	/// <summary>
	/// Puts progress back to stage 1 defaults, then saves and immediately reloads so LoadSetting's
	/// state and UI updates run with the reset values, rebuilds the stage-1 house and panels, and
	/// saves again. digCount and character info are not changed here.
	/// </summary>
	public void StageReset() {
		realEnd = false;
		
		day = 1;
		ingameUIManager.dayText.Set(day);
		
		coin = 0;
		ingameUIManager.SetCoin(coin);
		
		crystal = 0;
		ingameUIManager.SetCrystal(crystal);
		
		stage = 1;
		
		// The static arrays now point at the orig arrays themselves rather than copies.
		stageFloors = origFloorLevel;
		stageBonusTime = origBonusTime;
		unlockedStages = origUnlockedStages;
		ingameUIManager.SetStageMenuDisableBlock();
		
		for (int i = 0; i < maxStages; i++) {
			ingameUIManager.stageBonus[i].Reset();
		}
		
		ingameUIManager.ResetProperty();
		ingameUIManager.ResetChangeSpeed();
		ingameUIManager.ResetMoveSpeed();
		
		blockCounts = origBlockCounts;
		
		tutCount = 0;
		feverCount = 0;
		
		
		SaveData();
		LoadData();
		
		ThemeManager.Instance.Set();
		ingameUIManager.SetStage();
		
		HouseManager.Instance.MakeHouse(1, 0, true);
		ingameUIManager.SetHouseMenu();
		
		ingameUIManager.SetPanel();
		ingameUIManager.SetQuickButton();
		
		SetItemEffect();
		CharacterAnimation.Instance.SetCostume();
		
		SaveData();
	}
	
	IEnumerator _LoadI18NTextFile() {
		yield return new WaitForEndOfFrame();
		
		LoadData();
		
		ingameUIManager.SetCoin(coin);
		
		ingameUIManager.StartButton.SetActive(true);
		LanguageSetter.Instance.SetLanguage();
	}
	
	void LoadLocal() {
		// The text must be set before Load parses it.
		I18NCSVParser.SetCSV(I18NTSV.text);
		I18NCSVParser.Instance.Load();
		
		LoadData();
		ingameUIManager.SetCoin(coin);
		
		ingameUIManager.StartButton.SetActive(true);
		LanguageSetter.Instance.SetLanguage();
	}
	
	public void ShowBanner(bool isShow) {
		// Does nothing until LoadADs has created the banner.
		if (bannerView == null)
			return;
		
		if (isShow)
			this.bannerView.Show();
		else
			this.bannerView.Hide();
	}
	
	/// <summary>
	/// Caps rewarded ads per day at G.AdRuleDailyCount, preferring a video ad and falling back to
	/// the interstitial.
	/// </summary>
	public void ShowInterstitial() {
		//daily ad counter
		int lastDay = PlayerPrefs.GetInt("TodayAdCount", 0);
		// "TodayAdCount" holds the day of year on which the limit was last reached; while that
		// equals today, no ad is shown.
		int today = DateTime.Today.DayOfYear;
		
		if (lastDay != today) {
			if (PlayerPrefs.GetInt("DailyAdCount") < G.AdRuleDailyCount) {
				if (Advertisement.isReady()) {
					isAdsReward = true;
					
					ShowOptions options = new ShowOptions();
					options.pause = true;

					// Finished pays one reward and counts the ad, Skipped counts it without
					// reward, Failed neither counts nor pays.
					options.resultCallback = (ShowResult result) => { 
						if(result == ShowResult.Finished) {
							if (isAdsReward) {
								isAdsReward = false;
								PlayerPrefs.SetInt("DailyAdCount", PlayerPrefs.GetInt("DailyAdCount") + 1);
								ingameUIManager.RewardCoin();
							}

							
						} else if (result == ShowResult.Skipped) {
							PlayerPrefs.SetInt("DailyAdCount", PlayerPrefs.GetInt("DailyAdCount") + 1);
							isAdsReward = false;
							
						} else if (result == ShowResult.Failed) {
							isAdsReward = false;

						}
					};
					
					Advertisement.Show(null, options);
				} else {
					if (interstitialView == null)
						return;
					
					// The fallback is counted at once; its reward is paid in HandleAdClosed
					// through isAdsReward.
					isAdsReward = true;
					this.interstitialView.Show();
					
					PlayerPrefs.SetInt("DailyAdCount", PlayerPrefs.GetInt("DailyAdCount") + 1);
				}
			} else {
				// Hitting the limit shows no ad, records today and zeroes the count; with a limit
				// of 3, three calls show ads, the fourth stores the day, and later calls that day
				// do nothing.
				PlayerPrefs.SetInt("TodayAdCount", DateTime.Today.DayOfYear);
				PlayerPrefs.SetInt("DailyAdCount", 0);
			}
		}
		
		 
	}
	
	public void CrossPromotion() {
	}
	
	
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, EventArgs args)
	{
		print("HandleAdFailedToLoad event received.");
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received.");

		AudioManager.Instance.Mute(true, false);
	}
	
	public void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received.");
	}
	
	/// <summary>
	/// Handles banner and interstitial alike, but only ShowInterstitial raises isAdsReward, so only
	/// that path pays here.
	/// </summary>
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received.");

		AudioManager.Instance.Mute(true, true);

		if (isAdsReward) {
			isAdsReward = false;
			ingameUIManager.RewardCoin();
		}

		// Only the interstitial is reloaded, so the next fallback has a fresh ad.
		if (sender == interstitialView)
			this.interstitialView.LoadAd(new AdRequest.Builder().Build());
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received.");
	}
}
