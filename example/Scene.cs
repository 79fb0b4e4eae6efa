// The game's scene, built in code as the Unity editor's scene file holds it (no scene file is in the repo):
// the managers, the dwarves, the UI pages and their buttons, the prefabs the pools copy, and the scene's values.
// Art, sounds and fonts are blank placeholders; the I18N text file ships with the game (src/Assets/Resources).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static partial class GameScene
{
	public static Camera gameCamera, uiCamera;
	static Dictionary<string, GameObject> m_named;

	// array lengths the scene gives, by "Class.field" or by field name (I18N ranges, sprite frames, pools)
	static readonly Dictionary<string, int> Lengths = new Dictionary<string, int> {
		{ "settingsMenu", 10 }, { "upgradeButtons", 8 }, { "stageNames", 4 }, { "coinBonusLabel", 2 },
		{ "itemInfoHelmet", 3 }, { "itemInfoGenie", 3 }, { "itemInfoBoots", 4 }, { "itemHelmetWin", 4 },
		{ "itemGenieWin", 4 }, { "itemBootsWin", 4 }, { "stage2Unlcoked", 2 }, { "stage3Unlcoked", 2 },
		{ "stage4Unlcoked", 3 }, { "coinSwipeTutorial", 2 }, { "feverPressTutorial", 2 }, { "feverModeTutorial", 3 },
		{ "typesTutorial", 4 }, { "hurdleTutorial", 5 }, { "staminaTutorial", 3 }, { "upgradeTutorial", 5 },
		{ "quickUpgradeTutorial", 6 }, { "buildTutorial", 10 }, { "bonusCoinTutorial", 6 }, { "itemTutorial", 5 },
		{ "endingTutorial", 2 }, { "rewardItemsText", 10 }, { "storyText", 19 }, { "review", 4 },
		{ "nonReviewUI", 2 }, { "reviewUI", 3 }, { "freeGameBtnText", 2 }, { "coinSaveText", 4 }, { "tipTexts", 3 },
		{ "speechMesh", 3 },
		{ "sfxList", (int)AudioManager.SFXType.EndOfIndex }, { "sfxObjectList", 0 },
		{ "bonusSprites", 17 }, { "bonusPrices", 5 }, { "numberSprite", 10 }, { "textObjects", 5 },
				{ "upgradePointers", 6 }, { "pointers", 3 }, { "characterStaminas", 3 },
		{ "celebrateHouses", 4 }, { "itemInfos", 3 }, { "Items", 3 }, { "stageDisableBlocks", 3 },
		{ "quickInfos", 6 }, { "endCharacters", 3 }, { "endLookSprites", 3 }, { "Bg", 3 }, { "bg", 4 },
		{ "damage", 5 }, { "floorObjects", 5 }, { "effects", 3 }, { "SideBlock", 8 }, { "upgradeOptions", 6 },
		{ "IngameUIManager.quickStats", 6 }, { "IngameUIManager.quickUpgradeTexts", 6 }, { "stop", 3 },
	};

	/// <summary>
	/// Builds the whole scene. The level loader calls it again, so every table is made anew first.
	/// </summary>
	public static void Build()
	{
		m_singletons = new Dictionary<Type, Component>();
		m_lengths = new Dictionary<string, int>(Lengths);
		m_named = new Dictionary<string, GameObject>();
		m_slot = 0;
		Screen.width = 720;
		Screen.height = 1280;
		// Script Execution Order: the two managers whose Awake reads everything else come last
		EngineHost.executionOrder = type => type == typeof(IngameUIManager) ? 2 : type == typeof(GameManager) ? 1 : type == typeof(CameraManager) ? -1 : 0;
		// the two clips whose motion the game's code waits for: the dwarves walking home, the genie's tapping hand
		EngineHost.clips["CharacterWalkIn"] = (t, time) => { if (time < 1f) t.localPosition = CharacterManager.Instance.startPos; };
		// The hand switches every quarter second: at 0.3 s, 0.3 % 0.5 = 0.3, so x is -0.09.
		EngineHost.clips["FeverClick"] = (t, time) => t.localPosition = new Vector3(time % 0.5f < 0.25f ? -0.1f : -0.09f, 0f, 0f);
		EngineHost.BeginScene();

		// cameras: the game camera follows the dig, the UI camera holds the touch sensor
		CameraManager cameraManager = Manager<CameraManager>("CameraManager", null);
		cameraManager.transform.localPosition = new Vector3(0f, -5.1f, 0f);
		// Falls from 1 at the start to 0 at the end.
		cameraManager.digStart = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		GameObject mainCamera = Obj("MainCamera", cameraManager.transform);
		mainCamera.transform.localPosition = new Vector3(0f, 4.8f, -10f);
		gameCamera = mainCamera.AddComponent<Camera>();
		cameraManager.mainCam = mainCamera.AddComponent<CameraObject>();
		GameObject uiCam = Obj("UICamera", null);
		uiCam.transform.localPosition = new Vector3(0f, 0f, -10f);
		uiCamera = uiCam.AddComponent<Camera>();
		uiCam.AddComponent<UI2DTouchSensor>().layerMaskArr = new int[0];

		Manager<AudioManager>("AudioManager", null);
		Manager<ThemeManager>("ThemeManager", null);
		Manager<Tutorial>("Tutorial", null);
		Manager<LanguageSetter>("LanguageSetter", null);
		Manager<SettingsManager>("SettingsManager", null);
		Manager<ReviewManager>("ReviewManager", null);
		Manager<GoogleAnalyticsV3>("GoogleAnalytics", null);
		// Princess and PrincessAnimation share the one "princess" object: the second call finds it
		// by name and adds to the now inactive object.
		Manager<Princess>("princess", null).gameObject.SetActive(false);
		Manager<PrincessAnimation>("princess", null);
		Manager<EffectManager>("EffectManager", null);

		// pools and their prefabs
		GameObject bonus = Prefab<BonusObject>("Bonus", -1f);
		BonusObject bonusObject = bonus.GetComponent<BonusObject>();
		UIButtonForTreasureBox box = bonusObject.bonusBox.gameObject.AddComponent<UIButtonForTreasureBox>();
		box.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.7f, 0.7f);
		box.transform.localPosition = new Vector3(0f, 0f, -0.1f);	// the box in front of the coins it spills, so taps reach it
		box.cachedBonusObject = bonusObject;
		bonusObject.baseColor = Color.white;
		Manager<BonusManager>("BonusManager", null).bonusGameObject = bonus;
		Manager<HurdleManager>("HurdleManager", null).hurdleGameObject = Prefab<HurdleObject>("Hurdle", -1f);
		Manager<CoinManager>("CoinManager", null).coinGameObject = Prefab<CoinObject>("Coin", -2f);
		Manager<CrystalManager>("CrystalManager", null).crystalGameObject = Prefab<CoinObject>("Crystal", -2f);
		BlockManager blocks = Manager<BlockManager>("BlockManager", null);
		blocks.blockGameObject = Prefab<BlockObject>("Block", 0f);
		// Blocks are tapped to break hurdles, so the block prefab carries the button and its own
		// BlockObject.
		Prefabs["Block"].gameObject.AddComponent<UIButtonForBreakHurdle>().cachedBlockObject = (BlockObject)Prefabs["Block"];
		blocks.marginX = blocks.marginY = 0.768f;
		// -2.304 is -3 × 0.768: three block widths left of zero.
		blocks.blockStartX = -2.304f;
		GroundBlockManager ground = Manager<GroundBlockManager>("GroundBlockManager", null);
		ground.blockGroundGameObject = Prefab<BackgroundObject>("Ground", 1f);
		BackBlockManager back = Manager<BackBlockManager>("BackBlockManager", null);
		back.blockBackGameObject = Prefab<BackgroundObject>("Back", 2f);
		SideBlockManager side = Manager<SideBlockManager>("SideBlockManager", null);
		side.blockWallGameObject = Prefab<BackgroundObject>("Side", 1f);
		ground.marginX = back.marginX = ground.marginY = back.marginY = 0.768f;
		ground.blockStartX = back.blockStartX = -2.304f;
		ground.blockStartY = -5.884f;
		back.blockStartY = -5.5f;
		// 6 × 0.64 = 3.84 = 5 × 0.768.
		side.marginY = 0.64f;	// walls add a row every fifth line: six wall rows per five block rows

		HouseManager houses = Manager<HouseManager>("HouseManager", null);
		houses.house1 = House(1);
		houses.house2 = House(2);
		houses.house3 = House(3);
		houses.house4 = House(4);

		// the three dwarves: shovel, axe and pickax
		CharacterManager characters = Manager<CharacterManager>("CharacterManager", null);
		characters.transform.localPosition = characters.startPos;
		characters.characters = new CharacterObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject dwarf = Visual("character" + (i + 1), characters.transform, false);
			// Side by side a block apart: x = 0.768, 0 and -0.768 for the shovel, axe and pickax.
			dwarf.transform.localPosition = new Vector3(0.768f * (1 - i), 0f, 0f);
			CharacterObject character = dwarf.AddComponent<CharacterObject>();
			// The loop index is the equipment type, so the order 0, 1, 2 follows that enum.
			character.info.type = (CharacterInfo.EquipmentType)i;
			dwarf.AddComponent<CharacterAnimation>();
			characters.characters[i] = character;
		}
		// the snake path: turn after the row's last column, one block a step, one row a Down
		characters.minX = characters.startPos.x - 3 * 0.768f;
		// Three blocks either side of the start: with startPos.x at 0, from -2.304 to 2.304.
		characters.maxX = characters.startPos.x + 3 * 0.768f;
		characters.marginX = characters.marginY = 0.768f;
		// The drop from one block below the start down to the first block row.
		characters.startMarginY = characters.startPos.y - 0.768f - blocks.blockStartY;
		characters.changeSpeed = 4f;
		// Named, so a field called sleepEffect is wired to this object.
		Named(Visual("sleepEffect", characters.transform, false)).AddComponent<SleepEffectObject>();

		// the UI, carried by the UI camera
		Transform ui = Obj("UI", uiCam.transform).transform;
		ui.localPosition = new Vector3(0f, 0f, 10f);
		Pages(ui);
		IngameUIManager manager = Manager<IngameUIManager>("IngameUIManager", ui);
		Transform center = Obj("Center", manager.transform).transform;
		// The object stays under the key "reviewUI" for the wiring, while its scene name becomes
		// "ReviewUI", the name the clip pages and text pages look for.
		m_named["reviewUI"].transform.parent = center;
		m_named["reviewUI"].name = "ReviewUI";
		// Set before the wiring, which fills only fields left empty, so these values survive it.
		SceneReferences(manager, Manager<GameManager>("GameManager", null));
		foreach (GameObject go in EngineHost.sceneObjects)
			foreach (MonoBehaviour component in go.GetComponents<MonoBehaviour>())
				if (component.GetType().Assembly == typeof(GameManager).Assembly)
					Wire(component);
		// After the wiring, since it reads wired fields such as stageBonus, dayText and
		// itemScreen.
		SceneValues(manager);
		EngineHost.EndScene();
	}

	static Dictionary<string, Component> Prefabs = new Dictionary<string, Component>();

	static T Manager<T>(string name, Transform parent) where T : Component
	{
		// A name already made is reused, so several managers can sit on one object.
		GameObject go = m_named.ContainsKey(name) ? m_named[name] : Named(Visual(name, parent, false));
		T component = go.GetComponent<T>() ?? go.AddComponent<T>();
		Singleton(component);
		return component;
	}

	static GameObject Named(GameObject go)
	{
		m_named[go.name] = go;
		return go;
	}

	// a pooled object: an asset the manager copies; touchable ones carry a collider
	static GameObject Prefab<T>(string name, float z) where T : Component
	{
		GameObject go = Visual(name, null, false);
		T component = go.AddComponent<T>();
		if (component is UIButton || component is BlockObject)
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.7f, 0.7f);
		go.transform.localPosition = new Vector3(0f, 0f, z);
		Wire(component);
		EngineHost.MakePrefab(go);
		Prefabs[name] = component;
		return go;
	}

	static HouseObject House(int stage)
	{
		GameObject go = Visual("House" + stage, null, false);
		HouseObject house = go.AddComponent<HouseObject>();
		// One child per floor, Floor1 up to GameManager.maxFloors.
		house.floorObjects = new GameObject[GameManager.maxFloors];
		for (int floor = 0; floor < GameManager.maxFloors; floor++)
		{
			house.floorObjects[floor] = Visual("Floor" + (floor + 1), go.transform, false);
			Visual("FloorImage", house.floorObjects[floor].transform, false);
			house.floorObjects[floor].SetActive(false);	// a floor shows once it is built
		}
		Wire(house);
		EngineHost.MakePrefab(go);
		return house;
	}
}
