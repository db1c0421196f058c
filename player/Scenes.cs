// What each scene file holds in the editor: its objects, components, inspector values, button wiring
// and prefabs, built in code. Objects are named after the fields that hold them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code: Build turns the scene name into a SceneCodes value and calls that
/// scene's builder, which creates GameObjects, adds components, sets their inspector fields and
/// wires button listeners to handler methods. Every builder starts with Common, which adds the
/// camera, popup manager and a canvas with its fade panel before the scene's own managers and
/// panels. The logo builder also creates the persistent GameManager root, once, and applies the
/// command-line settings to it by reflection. Reusable pieces such as stage buttons, collection
/// rows and shop items become prefabs through Engine.MakePrefab. Panels that must wait unseen are
/// placed at x = Aside instead of being deactivated.
/// </summary>
public static class Scenes
{
	public const string CanvasName = "Canvas";
	/// <summary>
	/// Local x offset for panels that stay active but out of view; Shell.Collect skips any YSPanel
	/// whose local position is not zero, so such panels and their children drop out of look and
	/// click.
	/// </summary>
	const float Aside = 2000f;

	/// <summary>
	/// Index-aligned with the amount, icon and price arrays in BuildManagers: entry 1 pairs with 30
	/// hints and a logged price of 3300.
	/// </summary>
	static readonly string[] s_productIds = { "hint_10", "hint_30", "hint_100" };

	public static void Build(string sceneName, Dictionary<string, string> settings)
	{
		// Enum.Parse throws on a name that is not a SceneCodes member; a valid code with no case
		// below builds nothing.
		switch ((SceneCodes)Enum.Parse(typeof(SceneCodes), sceneName))
		{
			case SceneCodes.LogoScene: BuildLogo(settings); break;
			// The initialize scene gets only the common objects and its manager, with no panels.
			case SceneCodes.InitializeScene: Common(false); New("InitializeSceneManager").AddComponent<YSInitializeSceneManager>(); break;
			case SceneCodes.TitleScene: BuildTitle(); break;
			case SceneCodes.IntroScene: BuildIntro(); break;
			case SceneCodes.WorldMapScene: BuildWorldMap(); break;
			case SceneCodes.BattleScene: BuildBattle(); break;
		}
	}

	#region Helpers

	/// <summary>
	/// The position is set as localPosition after parenting, so x and y are relative to the parent,
	/// or to the world when there is none.
	/// </summary>
	static GameObject New(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		return New(name, parent, x, y).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Listeners are added in the order given, which is the order they run on a click.
	/// </summary>
	static Button Button(string name, Transform parent, params UnityAction[] onClick)
	{
		Button button = Add<Button>(name, parent);
		foreach (UnityAction action in onClick) button.onClick.AddListener(action);
		return button;
	}

	static Image Picture(string name, Transform parent, string spriteName = null)
	{
		Image image = Add<Image>(name, parent);
		if (spriteName != null) image.sprite = Sprite(spriteName);
		return image;
	}

	/// <summary>
	/// These assets carry only a name; that name is what Shell.Shows reports for images and sprite
	/// renderers.
	/// </summary>
	static Sprite Sprite(string name) { return new Sprite { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static SpriteRenderer WorldSprite(string name, Transform parent, string spriteName, float x = 0, float y = 0)
	{
		SpriteRenderer renderer = Add<SpriteRenderer>(name, parent, x, y);
		renderer.sprite = Sprite(spriteName);
		return renderer;
	}

	/// <summary>
	/// The tag is what lets Camera.main, used by BuildWorldMap, BuildBattle and Shell.OnScreen,
	/// find this camera.
	/// </summary>
	static Camera MainCamera()
	{
		Camera camera = Add<Camera>("MainCamera");
		camera.tag = "MainCamera";
		camera.orthographicSize = 6.4f;
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	/// <summary>
	/// The name must stay CanvasName: Shell.Collect treats everything under an object of that name
	/// as on screen without asking the camera.
	/// </summary>
	static Transform Canvas() { return New(CanvasName).transform; }

	/// <summary>The scene's popup manager and fade panel, first, so every other Awake finds them.</summary>
	static Transform Common(bool withTk2d)
	{
		// The camera comes first so that Camera.main already finds it when later builders read it.
		MainCamera();
		New("PopUpPanelManager").AddComponent<YSPopUpPanelManager>();
		// Only the world map and battle scenes ask for this, as they are the ones using tk2d UI
		// items.
		if (withTk2d) New("UIManager").AddComponent<tk2dUIManager>();
		Transform canvas = Canvas();
		YSFadePanel fade = Add<YSFadePanel>("FadePanel", canvas);
		// The fade list holds exactly one image, a child of the fade panel.
		fade.m_fadeImageList = new[] { Add<Image>("FadeImage", fade.transform) };
		return canvas;
	}

	/// <summary>
	/// Every panel made here gets a CloseButton wired to its own OnCloseButtonClicked; the callers
	/// in this class all leave x at 0, so these panels sit in place and are visible to look.
	/// </summary>
	static T Panel<T>(string name, Transform canvas, bool escapable, float x = 0) where T : YSPopUpPanel
	{
		T panel = Add<T>(name, canvas, x);
		panel.m_isEscapable = escapable;
		Button("CloseButton", panel.transform, panel.OnCloseButtonClicked);
		return panel;
	}

	static SkeletonAnimation Skeleton(string name, Transform parent, IEnumerable<string> skins, params string[] animations)
	{
		SkeletonAnimation skeleton = Add<SkeletonAnimation>(name, parent);
		// The skeleton data knows only the given skin and animation names.
		skeleton.skeletonDataAsset = new SkeletonDataAsset { skeletonData = new Spine.SkeletonData(skins, animations) };
		return skeleton;
	}

	static IEnumerable<string> CharacterSkins()
	{
		// Two skins per CharacterCodes name, lowercased: a name Boy would give boy_human and
		// boy_zombie, in enum order.
		return Enum.GetNames(typeof(CharacterCodes)).SelectMany(c => new[] { c.ToLower() + "_human", c.ToLower() + "_zombie" });
	}

	/// <summary>
	/// Sets public fields by exact, case-sensitive name. An unknown name is printed and skipped;
	/// enum fields parse by member name, others go through Convert.ChangeType with the invariant
	/// culture, so 0.5 always uses a dot. A value that does not convert throws and stops the
	/// remaining settings.
	/// </summary>
	static void Apply(object target, Dictionary<string, string> settings)
	{
		foreach (KeyValuePair<string, string> setting in settings)
		{
			FieldInfo field = target.GetType().GetField(setting.Key);
			if (field == null) { Engine.Print("no setting " + setting.Key); continue; }
			object value = field.FieldType.IsEnum ? Enum.Parse(field.FieldType, setting.Value)
				: Convert.ChangeType(setting.Value, field.FieldType, CultureInfo.InvariantCulture);
			field.SetValue(target, value);
		}
	}

	#endregion

	#region Logo, title and intro

	/// <summary>The object that lives through every scene, with the game's managers.</summary>
	static void BuildManagers(Dictionary<string, string> settings)
	{
		GameObject root = New("GameManager");
		root.AddComponent<YSDontDestroyOnLoad>();

		YSGameManager game = root.AddComponent<YSGameManager>();
		game.m_marketType = MarketTypes.GooglePlay;
		game.m_salesCountryType = SalesCountryTypes.Global;
		// The port comes from the CDN_PORT environment variable, falling back to 8642 when it is
		// unset.
		game.m_assetInfoFileUrl = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("CDN_PORT") ?? "8642") + "/asset_info.txt";
		game.m_sceneFadeInTime = 0.5f;
		game.m_sceneFadeOutTime = 0.3f;
		game.m_rareCharacterScaleRate = 1.3f;
		game.m_contactEmailAddress = "support@example.com";
		game.m_contactEmailTitle = "Question";
		game.m_facebookShareImageUrl = "https://example.com/share.png";
		game.m_baseHintCount = 3;
		game.m_rewardHintCountByAd = 2;
		game.m_rewardHintCountByFacebook = 5;
		game.m_keyCount = 8;
		game.m_maleVoiceList = new[] { Clip("male_hello") };
		game.m_femaleVoiceList = new[] { Clip("female_hello") };
		// Applied after the defaults above, so a setting such as m_keyCount=10 replaces the value
		// 8.
		Apply(game, settings);

		root.AddComponent<YSPlayerManager>().m_saveDataFileName = "player_data.dat";

		YSSoundManager sound = root.AddComponent<YSSoundManager>();
		sound.m_bgmAudioSource = Add<AudioSource>("BgmAudioSource", root.transform);
		sound.m_fxAudioSource = Add<AudioSource>("FxAudioSource", root.transform);

		YSGAManager ga = root.AddComponent<YSGAManager>();
		GameObject gaPrefab = New("GAv4");
		gaPrefab.AddComponent<GoogleAnalyticsV4>();
		// The manager holds a prefab made from a separate object, not the component on the root.
		ga.googleAnalyticsPrefab = Engine.MakePrefab(gaPrefab);

		YSIAPManager iap = root.AddComponent<YSIAPManager>();
		iap.m_consumableProductIdList = s_productIds;
		// Each market's id list is the shared list with its own prefix, keeping the same index
		// order.
		iap.m_googlePlayConsumableProductIdList = s_productIds.Select(id => "com.example.wordgame." + id).ToArray();
		iap.m_appstoreConsumableProductIdList = s_productIds.Select(id => "com.example.wordgame.ios." + id).ToArray();
		iap.m_consumableProductAmountList = new[] { 10, 30, 100 };
		iap.m_consumableProductIconList = s_productIds.Select(id => Sprite("icon_" + id)).ToArray();
		iap.m_consumableProductPriceListForLog = new[] { 1200f, 3300f, 9900f };

		root.AddComponent<YSUnityAdsManager>();
		YSAdColonyManager adColony = root.AddComponent<YSAdColonyManager>();
		adColony.m_adColonyAppId = "app-example";
		adColony.m_zoneId = "zone-example";
		root.AddComponent<YSFacebookManager>();
		root.AddComponent<YSEveryPlayManager>();
		root.AddComponent<WordResourceManager>();
		root.AddComponent<YSAssetInfoUrlManager>();
	}

	static void BuildLogo(Dictionary<string, string> settings)
	{
		// The persistent root is built only when no YSGameManager instance exists, so returning to
		// the logo scene does not duplicate the managers.
		if (YSGameManager.Instance == null) BuildManagers(settings);
		Common(false);
		YSLogoSceneManager logo = New("LogoSceneManager").AddComponent<YSLogoSceneManager>();
		logo.m_logoPartBody = WorldSprite("LogoPartBody", null, "logo_body", 0, -10).gameObject;
		logo.m_logoPartUpperText = WorldSprite("LogoPartUpperText", null, "logo_upper_text", -10, 0).gameObject;
		logo.m_logoPartLowerText = WorldSprite("LogoPartLowerText", null, "logo_lower_text", 10, 0).gameObject;
		logo.m_logoSound = Clip("logo");
		logo.m_fadeInTime = 0.5f;
		logo.m_fadeOutTime = 0.5f;
	}

	static void BuildTitle()
	{
		Transform canvas = Common(false);
		YSTitleSceneManager title = New("TitleSceneManager").AddComponent<YSTitleSceneManager>();
		title.m_titleUpperText = WorldSprite("TitleUpperText", null, "title_upper", 0, 3).gameObject;
		title.m_titleLowerText = WorldSprite("TitleLowerText", null, "title_lower", 0, 2).gameObject;
		title.m_titleFrame = WorldSprite("TitleFrame", null, "title_frame", 0, 2.5f).gameObject;
		title.m_titleUpperSound = Clip("title_upper");
		title.m_titleLowerSound = Clip("title_lower");
		title.m_bgm = Clip("title_bgm");
		// Two zombies at x -1.5 and 1.5, y -2, each with only the boy_zombie skin and the
		// zombie_idle animation.
		title.m_zombieSkeletonList = new[] { -1.5f, 1.5f }.Select(x =>
		{
			SkeletonAnimation zombie = Skeleton("ZombieSkeleton", null, new[] { "boy_zombie" }, "zombie_idle");
			zombie.transform.position = new Vector3(x, -2, 0);
			return zombie;
		}).ToArray();

		title.m_loadingText = Label("LoadingText", canvas);
		// The start label is a child of the start button, not of the canvas.
		title.m_startButton = Button("StartButton", canvas, title.OnStartButtonClicked);
		title.m_startText = Label("StartText", title.m_startButton.transform);
		Button("LogInGuestButton", canvas, title.OnLogInGuestButtonClicked);
		Button("LogInFacebookButton", canvas, title.OnLogInFacebookButtonClicked);

		// The quit texts belong to the title manager but live under the quit panel, so they are
		// hidden with it.
		YSQuitPanel quit = QuitPanel(canvas);
		title.m_quitTitleText = Label("QuitTitleText", quit.transform);
		title.m_askQuitText = Label("AskQuitText", quit.transform);
	}

	/// <summary>Waits active and aside until it is opened.</summary>
	static YSQuitPanel QuitPanel(Transform canvas)
	{
		// Escapable is set here directly rather than through Panel, so this panel has Quit and
		// Resume buttons but no CloseButton.
		YSQuitPanel quit = Add<YSQuitPanel>("QuitPanel", canvas, Aside);
		quit.m_isEscapable = true;
		Button("QuitButton", quit.transform, quit.OnQuitButtonClicked);
		Button("ResumeButton", quit.transform, quit.OnResumeButtonClicked);
		return quit;
	}

	static void BuildIntro()
	{
		Transform canvas = Common(false);
		YSIntroSceneManager intro = New("IntroSceneManager").AddComponent<YSIntroSceneManager>();
		// Photo1 to Photo3 with sprites intro_photo_1 to intro_photo_3, all at the origin.
		intro.m_photoList = Enumerable.Range(1, 3).Select(i => WorldSprite("Photo" + i, null, "intro_photo_" + i).gameObject).ToArray();
		intro.m_photoShowTime = 1f;
		YSIntroPanel panel = Add<YSIntroPanel>("IntroPanel", canvas);
		panel.m_nextButton = Button("NextButton", panel.transform, panel.OnNextButtonClicked);
		// The skip label is the next button's child, so it follows that button's placement.
		intro.m_skipButtonTitleText = Label("SkipButtonTitleText", panel.m_nextButton.transform);
	}

	#endregion

	#region World map

	static void BuildWorldMap()
	{
		// The tk2d UI manager is needed here because stage buttons click through tk2dUIItem.
		Transform canvas = Common(true);
		// Resolves to the camera Common just created; the map and scroller share it.
		Camera camera = Camera.main;
		YSWorldMapSceneManager scene = New("WorldMapSceneManager").AddComponent<YSWorldMapSceneManager>();
		scene.m_bgm = Clip("worldmap_bgm");

		YSWorldMapManager map = New("WorldMapManager").AddComponent<YSWorldMapManager>();
		map.m_targetCamera = camera;
		map.m_worldMapScrollSpeedRate = 1f;
		map.m_worldMapTransform = WorldSprite("WorldMap", null, "world_map").transform;
		map.m_stageButtonPrefab = StageButtonPrefab("StageButton");
		map.m_rareStageButtonPrefab = StageButtonPrefab("RareStageButton");
		// Eight points that zigzag up the map: i = 0 gives (-1.5, -4), i = 7 gives (1.5, 17). They
		// are children of the map, so they scroll with it.
		map.m_stageButtonPointList = Enumerable.Range(0, 8).Select(i => New("StageButtonPoint", map.m_worldMapTransform, i % 2 == 0 ? -1.5f : 1.5f, -4 + 3 * i)).ToArray();
		map.m_currentStageSign = WorldSprite("CurrentStageSign", map.m_worldMapTransform, "current_stage_sign").gameObject;
		// At y 21 the text sits above the highest stage point at 17.
		map.m_underConstructionText = Add<TextMesh>("UnderConstructionText", map.m_worldMapTransform, 0, 21);

		YSElasticScroller scroller = New("ElasticScroller").AddComponent<YSElasticScroller>();
		scroller.m_targetCamera = camera;
		scroller.m_targetTransform = map.m_worldMapTransform;
		// The correct points bound where the scroll settles and the limit points lie two units
		// further out on each side (-8 against -10, 4 against 6); none of them are children of the
		// map, so they stay fixed while it moves.
		scroller.m_bottomLeftCorrectPointTransform = New("BottomLeftCorrectPoint", null, 0, -8).transform;
		scroller.m_topRightCorrectPointTransform = New("TopRightCorrectPoint", null, 0, 4).transform;
		scroller.m_bottomLeftLimitPointTransform = New("BottomLeftLimitPoint", null, 0, -10).transform;
		scroller.m_topRightLimitPointTransform = New("TopRightLimitPoint", null, 0, 6).transform;
		scroller.m_keyboardScrollResistValue = 20f;
		scroller.m_touchScrollResistValue = 20f;
		scroller.m_lerpScrollSpeed = 5f;

		YSWorldMapPanel panel = Add<YSWorldMapPanel>("WorldMapPanel", canvas);
		Button collection = Button("MyCollectionButton", panel.transform, panel.OnMyCollectionButtonClicked);
		panel.m_myCollectionButtonText = Label("MyCollectionButtonText", collection.transform);
		Button hint = Button("HintButton", panel.transform, panel.OnHintButtonClicked);
		panel.m_hintCountText = Label("HintCountText", hint.transform);
		// The counter sits on the same object as the hint count text it drives.
		panel.m_hintCounting = panel.m_hintCountText.gameObject.AddComponent<YSNumberCounting>();
		Button("SettingButton", panel.transform, panel.OnSettingButtonClicked);

		// The collection, shop and setting panels are built in place; the dialog and quit panels
		// below start aside.
		BuildCollectionPanel(canvas);
		ShopPanel(canvas);
		BuildSettingPanel(canvas);
		YSDialogPanel dialog = Add<YSDialogPanel>("DialogPanel", canvas, Aside);
		dialog.m_contentText = Label("ContentText", dialog.transform);
		Button("ConfirmButton", dialog.transform, dialog.OnConfirmButtonClicked);
		Button("CancelButton", dialog.transform, dialog.OnCancelButtonClicked);
		QuitPanel(canvas);

		YSFacebookPanel facebook = Add<YSFacebookPanel>("FacebookPanel", canvas);
		facebook.m_fbLoginButton = Button("FbLoginButton", facebook.transform, facebook.OnFacebookLogInButtonClicked);
		Button("FbLoginForPublishButton", facebook.transform, facebook.OnFacebookLogInForPublishButtonClicked);
		Button("FbGetFriendButton", facebook.transform, facebook.OnFacebookGetFriendButtonClicked);

		YSEveryPlayPanel everyPlay = Add<YSEveryPlayPanel>("EveryPlayPanel", canvas);
		Button("StartRecordingButton", everyPlay.transform, everyPlay.OnStartRecordingButtonClicked);
		Button("StopRecordingButton", everyPlay.transform, everyPlay.OnStopRecordingButtonClicked);
		Button("ShowEveryPlayServiceButton", everyPlay.transform, everyPlay.OnShowEveryPlayServiceButtonClicked);
		Button("PlayLastRecordingButton", everyPlay.transform, everyPlay.OnPlayLastRecordingButtonClicked);
		Button("ShowSharingModalButton", everyPlay.transform, everyPlay.OnShowSharingModalButtonClicked);
	}

	static GameObject StageButtonPrefab(string name)
	{
		GameObject go = New(name);
		YSStageButton button = go.AddComponent<YSStageButton>();
		// The tk2dUIItem click is the path Shell.Click falls back to, as this object has neither a
		// Button nor a Toggle.
		go.AddComponent<tk2dUIItem>().OnClick += button.OnButtonClicked;
		go.AddComponent<tk2dUIMultiStateToggleButton>();
		button.m_stageNumberText = Add<TextMesh>("StageNumberText", go.transform);
		button.m_gradeSprite = Add<tk2dSpriteAnimator>("GradeSprite", go.transform);
		button.m_clickFx = Clip("stage_click");
		return Engine.MakePrefab(go);
	}

	static void BuildCollectionPanel(Transform canvas)
	{
		YSMyCollectionPanel panel = Panel<YSMyCollectionPanel>("MyCollectionPanel", canvas, true);
		Transform t = panel.transform;
		panel.m_titleText = Label("TitleText", t);
		panel.m_wordTabButton = Button("WordTabButton", t, panel.OnWordTabButtonClicked);
		panel.m_wordTabButtonText = Label("WordTabButtonText", panel.m_wordTabButton.transform);
		panel.m_characterTabButton = Button("CharacterTabButton", t, panel.OnCharacterTabButtonClicked);
		panel.m_characterTabButtonText = Label("CharacterTabButtonText", panel.m_characterTabButton.transform);
		panel.m_chapterTitleText = Label("ChapterTitleText", t);
		panel.m_prevChapterButton = Button("PrevChapterButton", t, panel.OnPrevChapterButtonClicked);
		panel.m_nextChapterButton = Button("NextChapterButton", t, panel.OnNextChapterButtonClicked);
		panel.m_contentTransform = New("Content", t).transform;
		panel.m_wordCountText = Label("WordCountText", t);
		// Starting local Y for the tab buttons.
		panel.m_tabButtonInitialLocalPositionY = 500f;

		panel.m_wordTab = Add<YSWordTab>("WordTab", t);
		// RowPrefab calls the first lambda for each side, then the second to attach the row
		// component; the casts hold because the first lambda returns a YSCollectedWordItem.
		panel.m_wordTab.m_scrollItemPrefab = RowPrefab("WordRow", side =>
		{
			YSCollectedWordItem item = New(side + "Word").AddComponent<YSCollectedWordItem>();
			// The whole item is a button, so clicking it plays the word's voice.
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.PlayVoice);
			item.m_lockImage = Picture("LockImage", item.transform, "lock");
			item.m_iconImage = Picture("WordImage", item.transform);
			item.m_text = Label("WordText", item.transform);
			return item;
		}, (row, left, right) =>
		{
			YSVocabularyScrollItem scrollItem = row.AddComponent<YSVocabularyScrollItem>();
			scrollItem.m_leftItem = (YSCollectedWordItem)left;
			scrollItem.m_rightItem = (YSCollectedWordItem)right;
		});

		panel.m_characterTab = Add<YSCharacterTab>("CharacterTab", t);
		panel.m_characterTab.m_scrollItemPrefab = RowPrefab("CharacterRow", side =>
		{
			YSCollectedCharacterItem item = New(side + "Character").AddComponent<YSCollectedCharacterItem>();
			Button button = item.gameObject.AddComponent<Button>();
			// Animation then voice, the order the listeners were added.
			button.onClick.AddListener(item.PlayHelloAnimation);
			button.onClick.AddListener(item.PlayHelloVoice);
			item.m_lockImage = Picture("LockImage", item.transform, "lock");
			item.m_characterSkeleton = Skeleton("CharacterSkeleton", item.transform, CharacterSkins(), "human_hello");
			item.m_text = Label("NameText", item.transform);
			return item;
		}, (row, left, right) =>
		{
			YSCharacterScrollItem scrollItem = row.AddComponent<YSCharacterScrollItem>();
			scrollItem.m_leftItem = (YSCollectedCharacterItem)left;
			scrollItem.m_rightItem = (YSCollectedCharacterItem)right;
		});
	}

	/// <summary>A collection row prefab with a left and a right item, tagged with its name.</summary>
	static GameObject RowPrefab(string name, Func<string, Component> makeItem, Action<GameObject, Component, Component> fill)
	{
		// The left item is made and parented before the right one, so it is the first child, and
		// fill receives them as left then right.
		GameObject row = New(name);
		row.tag = name;
		Component left = makeItem("Left");
		left.transform.SetParent(row.transform);
		Component right = makeItem("Right");
		right.transform.SetParent(row.transform);
		fill(row, left, right);
		return Engine.MakePrefab(row);
	}

	static void ShopPanel(Transform canvas)
	{
		YSShopPanel shop = Panel<YSShopPanel>("ShopPanel", canvas, true);
		Transform t = shop.transform;
		shop.m_titleText = Label("TitleText", t);
		shop.m_getFreeHintsText = Label("GetFreeHintsText", t);
		shop.m_getMoreHintsText = Label("GetMoreHintsText", t);
		shop.m_iapContentTransform = New("IapContent", t).transform;
		// The share button and its sub button run the same handler; the ad pair below does the
		// same.
		shop.m_shareButton = Button("ShareButton", t, shop.OnFacebookButtonClicked);
		shop.m_shareText = Label("ShareText", shop.m_shareButton.transform);
		shop.m_shareSubButton = Button("ShareSubButton", t, shop.OnFacebookButtonClicked);
		shop.m_adButton = Button("AdButton", t, shop.OnWatchAdsButtonClicked);
		shop.m_watchAdsText = Label("WatchAdsText", shop.m_adButton.transform);
		shop.m_adSubButton = Button("AdSubButton", t, shop.OnWatchAdsButtonClicked);

		GameObject itemPrefab = New("IapItem");
		YSHintIAPScrollItem item = itemPrefab.AddComponent<YSHintIAPScrollItem>();
		// The whole shop item is one button whose click goes to the item's OnButtonClicked.
		itemPrefab.AddComponent<Button>().onClick.AddListener(item.OnButtonClicked);
		item.m_iconImage = Picture("IconImage", itemPrefab.transform);
		item.m_amountText = Label("AmountText", itemPrefab.transform);
		item.m_priceText = Label("PriceText", itemPrefab.transform);
		shop.m_hintIAPScrollItemPrefab = Engine.MakePrefab(itemPrefab);
	}

	static void BuildSettingPanel(Transform canvas)
	{
		YSSettingPanel setting = Panel<YSSettingPanel>("SettingPanel", canvas, true);
		Transform t = setting.transform;
		setting.m_titleText = Label("TitleText", t);
		setting.m_bgmText = Label("BgmText", t);
		setting.m_bgmToggleButton = Add<Toggle>("BgmToggleButton", t);
		// The listener drops the toggle's new value; the handler is called with no argument.
		setting.m_bgmToggleButton.onValueChanged.AddListener(on => setting.OnBgmToggleButtonClicked());
		setting.m_fxText = Label("FxText", t);
		setting.m_fxToggleButton = Add<Toggle>("FxToggleButton", t);
		setting.m_fxToggleButton.onValueChanged.AddListener(on => setting.OnFxToggleButtonClicked());
		setting.m_languageText = Label("LanguageText", t);
		setting.m_languageDropdown = Add<Dropdown>("LanguageDropdown", t);
		// One option per LanguageTypes name in Enum.GetNames order, each with a flag sprite named
		// flag_ plus the lowercased name; Shell's select sets an index into this list.
		foreach (string language in Enum.GetNames(typeof(LanguageTypes)))
		{
			setting.m_languageDropdown.options.Add(new Dropdown.OptionData(language, Sprite("flag_" + language.ToLower())));
		}
		setting.m_languageDropdown.onValueChanged.AddListener(value => setting.OnLanguageDropdownValueChangedClicked());
		setting.m_flagImage = Picture("FlagImage", t);
		// The button is created inline and the label becomes its child.
		setting.m_contactUsText = Label("ContactUsText", Button("ContactUsButton", t, setting.OnContactUsButtonClicked).transform);
		setting.m_introText = Label("IntroText", Button("IntroButton", t, setting.OnIntroButtonClicked).transform);
	}

	#endregion

	#region Battle

	static void BuildBattle()
	{
		Transform canvas = Common(true);
		YSBattleSceneManager scene = New("BattleSceneManager").AddComponent<YSBattleSceneManager>();
		scene.m_stageCamera = Camera.main;
		scene.m_bgm = Clip("battle_bgm");
		// The scene to go back to from battle is the world map.
		scene.m_prevSceneCode = SceneCodes.WorldMapScene;

		YSStageManager stage = New("StageManager").AddComponent<YSStageManager>();
		stage.m_questionText = Add<TextMesh>("QuestionText", null, 0, 4.5f);
		stage.m_answerText = Add<TextMesh>("AnswerText", null, 0, 3.5f);
		stage.m_fancyBubbleSprite = Add<tk2dSpriteAnimator>("FancyBubble", null, 1.5f, 2.5f);
		stage.m_questionSprite = Add<SpriteRenderer>("QuestionSprite", null, 0, 2.5f).gameObject;
		// Needs the persistent managers from the logo scene; with no YSGameManager instance this
		// line throws.
		int keyCount = YSGameManager.Instance.m_keyCount;
		// One pack per letter count from keyCount up to 12: keyCount 8 gives five packs of 8 to 12
		// blocks, while keyCount 15 gives one pack of 15.
		stage.m_wordBlockPackList = Enumerable.Range(keyCount, Math.Max(12, keyCount) - keyCount + 1).Select(WordBlockPack).ToArray();

		YSStageBackground background = New("StageBackground").AddComponent<YSStageBackground>();
		background.gameObject.AddComponent<tk2dSprite>();
		// One sprite collection per ChapterTypes name, named in lowercase.
		background.spriteCollectionList = Enum.GetNames(typeof(ChapterTypes)).Select(c =>
			new tk2dSpriteCollection { spriteCollection = new tk2dSpriteCollectionData { name = c.ToLower() } }).ToArray();
		stage.m_stageBackground = background;
		stage.m_zombieCrowd = Add<Animator>("ZombieCrowd", null, 0, -1);
		GameObject particle = New("ButtonTouchParticle");
		particle.AddComponent<ParticleSystem>();
		stage.m_buttonTouchParticlePrefab = Engine.MakePrefab(particle);
		stage.m_healEffect = Add<ParticleSystem>("HealEffect");
		stage.m_injectionRefillEffect = Add<ParticleSystem>("InjectionRefillEffect");
		stage.m_stageStartFx = Clip("stage_start");
		stage.m_correntAnswerFx = Clip("correct_answer");
		stage.m_correctLetterFx = Clip("correct_letter");
		stage.m_wrongLetterFx = Clip("wrong_letter");
		stage.m_rescueHumanFx = Clip("rescue_human");
		stage.m_cheerFx = Clip("cheer");
		stage.m_loseFx = Clip("lose");

		YSCharacterManager characters = New("CharacterManager").AddComponent<YSCharacterManager>();
		characters.m_prefabFolderPath = "Characters";
		YSCharacter character = New("Character", null, 0, -1).AddComponent<YSCharacter>();
		character.m_skeletonAnimation = character.gameObject.AddComponent<SkeletonAnimation>();
		character.m_skeletonAnimation.skeletonDataAsset = new SkeletonDataAsset { skeletonData = new Spine.SkeletonData(CharacterSkins(),
			new[] { "zombie_idle", "zombie_correct", "zombie_incorrect", "zombie_die", "human_heal", "human_idle" }) };
		// Kept inactive, so Shell.Collect skips it and its children until it is switched on.
		character.gameObject.SetActive(false);
		characters.m_currentCharacter = character;

		YSHero hero = New("Hero", null, 0, -3).AddComponent<YSHero>();
		hero.m_bodySprite = hero.gameObject.AddComponent<tk2dSpriteAnimator>();

		YSBattlePanel battle = Add<YSBattlePanel>("BattlePanel", canvas);
		battle.m_vaccineGaugeFrameImage = Picture("VaccineGaugeFrameImage", battle.transform, "vaccine_gauge_frame");
		battle.m_vaccineGaugeBarImage = Picture("VaccineGaugeBarImage", battle.transform, "vaccine_gauge_bar");
		// Three life icons, each starting on its on sprite.
		battle.m_lifeIconList = Enumerable.Range(0, 3).Select(i =>
		{
			LifeIcon icon = Add<LifeIcon>("LifeIcon", battle.transform);
			icon.m_iconImage = icon.gameObject.AddComponent<Image>();
			icon.m_onSprite = Sprite("life_on");
			icon.m_offSprite = Sprite("life_off");
			icon.m_iconImage.sprite = icon.m_onSprite;
			return icon;
		}).ToArray();
		Button hint = Button("HintButton", battle.transform, battle.OnHintButtonClicked);
		battle.m_hintText = Label("HintText", hint.transform);
		battle.m_hintCounting = battle.m_hintText.gameObject.AddComponent<YSNumberCounting>();
		battle.m_hintPlusIconImage = Picture("HintPlusIconImage", hint.transform, "plus");
		Button("PauseButton", battle.transform, battle.OnPauseButtonClicked);

		YSStageStartPanel start = Add<YSStageStartPanel>("StageStartPanel", canvas);
		start.m_stageTitleText = Label("StageTitleText", start.transform);

		YSResultPanel result = Add<YSResultPanel>("ResultPanel", canvas);
		result.m_resultStarList = Enumerable.Range(0, 3).Select(i => Picture("ResultStar", result.transform, "star").gameObject).ToArray();
		result.m_nextButton = Button("NextButton", result.transform, result.OnNextButtonClicked);
		Button("RestartButton", result.transform, result.OnRestartButtonClicked);
		Button("ExitButton", result.transform, result.OnExitButtonClicked);
		result.m_starMarkFx = Clip("star_mark");
		result.m_stageClearFx = Clip("stage_clear");

		YSFailedPanel failed = Add<YSFailedPanel>("FailedPanel", canvas);
		Button("ExitButton", failed.transform, failed.OnExitButtonClicked);
		Button("RestartButton", failed.transform, failed.OnRestartButtonClicked);
		Button("AdButton", failed.transform, failed.OnAdButtonClicked);

		YSPausePanel pause = Add<YSPausePanel>("PausePanel", canvas);
		pause.m_isEscapable = true;
		Button("ResumeButton", pause.transform, pause.OnResumeButtonClicked);
		Button("ExitButton", pause.transform, pause.OnExitSceneButtonClicked);

		// The battle scene builds its own shop panel with the same layout as the world map's.
		ShopPanel(canvas);
	}

	/// <summary>A pack of letter blocks; each block shows its letter on its own TextMesh.</summary>
	static YSWordBlockPack WordBlockPack(int letterCount)
	{
		// The pack's name carries its letter count, as in WordBlockPack8, and it sits at y -4.5.
		YSWordBlockPack pack = New("WordBlockPack" + letterCount, null, 0, -4.5f).AddComponent<YSWordBlockPack>();
		pack.m_wordBlockList = Enumerable.Range(0, letterCount).Select(i =>
		{
			// Six blocks per row, 1.2 apart: i = 7 goes to x = -3 + 1 * 1.2 = -1.8 on the second
			// row at y -1.2.
			YSWordBlock block = Add<YSWordBlock>("WordBlock", pack.transform, -3f + (i % 6) * 1.2f, -(i / 6) * 1.2f);
			block.gameObject.AddComponent<tk2dUIItem>();
			block.gameObject.AddComponent<tk2dUIToggleButton>();
			block.gameObject.AddComponent<TextMesh>();
			return block;
		}).ToArray();
		// Packs start inactive.
		pack.gameObject.SetActive(false);
		return pack;
	}

	#endregion
}
