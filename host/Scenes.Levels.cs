// The level scenes (the campaign and survival names of ConstInstance.mainLevelName, and the teaching level, share
// one layout) and the prefabs they load: the enemies, the drop items, the grenades and the air strike.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddLevelScenes()
	{
		// Take(2) keeps the first two groups of level names, and every name in them is built by
		// the same LevelScene.
		foreach (string name in ConstInstance.mainLevelName.Take(2).SelectMany(n => n))
			builders[name] = LevelScene;
		// TeachingScene builds LevelScene first and then adds the tutorial to it.
		builders[ConstInstance.teachingLevelName] = TeachingScene;
		// A foreach variable is fresh on each pass, so each registered builder keeps its own
		// model. Names starting with "M70_" get the flying animation set and AIAnimation_Fly.
		foreach (string model in LevelData.Enemy_Model_Prefab)
			Resources.Register("Prefab/ENEMY_TYPE_" + model, () => Engine.BuildAsset(() => EnemyPrefab("ENEMY_TYPE_" + model, model.StartsWith("M70_"))));
		foreach (string item in LevelData.Drop_Item_Prefab)
			Resources.Register("Prefab/Item/Item_" + item, () => Engine.BuildAsset(() => ItemPrefab("Item_" + item)));
		// the shell cases and muzzle flash of each gun (slot 0 main, 1 sub)
		for (int slot = 0; slot < 2; slot++)
			for (int item = 0; item < LevelData.ItemFullData[slot].Length; item++)
				foreach (string kind in new[] { "ShellCase_", "FireLight_" })
				{
					// path is declared inside the loops, so each lambda keeps its own copy. slot
					// and item are for-loop variables shared by all passes and would hold their
					// final values by the time a prefab loads.
					string path = "Prefab/" + kind + slot + "_" + item;
					Resources.Register(path, () => Engine.BuildAsset(() =>
					{
						// Substring(7) drops "Prefab/": "Prefab/ShellCase_0_2" names its object
						// "ShellCase_0_2".
						GameObject g = Obj(path.Substring(7));
						g.AddComponent<ParticleEmitter>().emit = false;
						return g;
					}));
				}
		// PlayerGrenade chooses the fuse and radius by the last segment of the path, including
		// that of LevelData.BigBomb_Prefab.
		foreach (string grenade in new[] { "Prefab/Grenade_Bomb", "Prefab/Grenade_Flash", "Prefab/Grenade_MGL", LevelData.BigBomb_Prefab })
			Resources.Register(grenade, () => PlayerGrenade(grenade));
	}

	/// A box of the given size on a layer, drawn by a renderer.
	static GameObject Solid(string name, string layer, float size, Transform parent = null)
	{
		GameObject g = Obj(name, parent);
		g.layer = LayerMask.NameToLayer(layer);
		g.AddComponent<Renderer>();
		// size is the length of each side of the cube, so Solid("head", "Enemy", 0.6f) gives a 0.6
		// m box.
		g.AddComponent<BoxCollider>().size = Vector3.one * size;
		return g;
	}

	/// An enemy: body and "head" colliders on layer Enemy, its clips in the order of its AIAnimation.
	static GameObject EnemyPrefab(string name, bool flies)
	{
		GameObject enemy = Obj(name);
		enemy.tag = "Tag_Enemy";
		enemy.layer = LayerMask.NameToLayer("Enemy");
		enemy.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		// The head has the tag and layer of the body so that a shot to it is taken as a hit on an
		// enemy. EnemyWeapons looks it up later by the name "head".
		GameObject head = Solid("head", "Enemy", 0.6f, enemy.transform);
		head.tag = "Tag_Enemy";
		head.transform.localPosition = new Vector3(0, 1.3f, 0);
		Animation animation = enemy.AddComponent<Animation>();
		// Flying enemies have 10 clips, without the reload and flashed pairs. Walking ones have
		// 14. Every clip lasts 0.5 s.
		string[] clips = flies
			? new[] { "attack_l", "attack_r", "idle_l", "idle_r", "move_l", "move_r", "wait_l", "wait_r", "dead_1", "dead_2" }
			: new[] { "attack_l", "attack_r", "idle_l", "idle_r", "move_l", "move_r", "wait_l", "wait_r", "reload_l", "reload_r", "flashed_l", "flashed_r", "dead_1", "dead_2" };
		foreach (string clip in clips) animation.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
		if (flies) enemy.AddComponent<AIAnimation_Fly>(); else enemy.AddComponent<AIAnimation_Forward>();
		enemy.AddComponent<EnemyDoing>().AllRenderer = new Renderer[0];
		// EnemyWeapons reads EnemyExtraDoing and the "head" child, so both must exist before the
		// call.
		enemy.AddComponent<EnemyExtraDoing>();
		// The full prefab name is passed as the model, so its checks for "RPG7", "M249" and the
		// like search the whole ENEMY_TYPE_ name.
		EnemyWeapons(enemy, name);
		return enemy;
	}

	/// The player with the camera, the guns and the touch controls (a level's and a small game's).
	static GameObject LevelPlayer(out GameObject camera)
	{
		GameObject player = Obj("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1.5f, 0);
		camera = Obj("Main Camera", player.transform);
		camera.tag = "MainCamera";
		camera.transform.localPosition = Vector3.zero;
		camera.AddComponent<Camera>();

		AudioObjectResource sounds = player.AddComponent<AudioObjectResource>();
		// The clips are given directly instead of being loaded by the component: fire and reload
		// for weapon A, then fire and reload for weapon B.
		sounds.IsLoadResource = false;
		sounds.Clips = new[] { "FireA", "ReloadA", "FireB", "ReloadB" }.Select(c => Art<AudioClip>("Sound/" + c)).ToArray();
		sounds.OtherClips = new[] { "Button", "Back", "Empty", "Tip" }.Select(c => Art<AudioClip>("Sound/" + c)).ToArray();
		player.AddComponent<WeaponsManager>().ShellCaseParticle = new GameObject[2];
		player.AddComponent<AimHeart>();

		InputControl input = player.AddComponent<InputControl>();
		// The panel covers the whole 960 × 640 area that every other rect here is laid out in.
		input.gui = Tex("Touch_Panel", 0, 0, 960, 640);
		input.weaponTexture = new[]
		{
			Tex("Button_Fire", 820, 40, 120, 120), Tex("Button_Reload", 700, 40, 100, 60),
			Tex("Button_WeaponA", 820, 300, 120, 60), Tex("Button_WeaponB", 820, 220, 120, 60), Tex("Button_Grenade", 700, 120, 100, 60),
		};
		input.bulletText = new[] { Text("Bullet_WeaponA", 880, 290, ""), Text("Bullet_WeaponB", 880, 210, ""), Text("Bullet_Grenade", 750, 110, "") };
		input.reloadAnimation = Obj("Reload_Animation", camera.transform);
		input.reloadAnimation.transform.localPosition = new Vector3(0, 0.3f, 2);
		input.reloadAnimation.AddComponent<Renderer>();
		input.reloadAnimation.AddComponent<AnimatedTextureUV>();
		// All three aims use the same 64 × 64 rect. 448 + 32 and 288 + 32 put its centre at (480,
		// 320), the middle of the 960 × 640 area.
		input.aimTexture = new[] { Tex("Aim_WeaponA", 448, 288, 64, 64), Tex("Aim_WeaponB", 448, 288, 64, 64), Tex("Aim_Grenade", 448, 288, 64, 64) };
		foreach (GUITexture aim in input.aimTexture) aim.gameObject.AddComponent<Paladin.Util.AdjustGUIOnScreenScript>();
		// the scope of a sniper gun: a second camera over a 200 x 200 rect that follows the aim
		input.sniperCamera = Obj("Sniper Camera", camera.transform).AddComponent<Camera>();
		// The scope and its crosshair share one 200 × 200 rect, also centred on (480, 320). The
		// inner crosshair is parented to the outer one.
		input.sniperCamera.pixelRect = new Rect(380, 220, 200, 200);
		input.sniperCamera.gameObject.AddComponent<AdjustSniperCamera>();
		input.sniperAimCurser = Tex("Aim_Sniper", 380, 220, 200, 200);
		input.sniperAimCurser.gameObject.AddComponent<Paladin.Util.AdjustGUIOnScreenScript>();
		input.sniperAimCurser_In = Tex("Aim_SniperInside", 380, 220, 200, 200, input.sniperAimCurser.transform);
		input.sniperDummy = Obj("Sniper_Dummy", camera.transform);
		input.sniperDummy.transform.localPosition = new Vector3(0, 0, 10);
		input.weaponTips = Text("Weapon_Tips", 480, 560, "");
		input.weaponTipsTexture = Tex("Weapon_TipsTexture", 280, 540, 400, 40);
		// ~0 sets every bit, so the aim's layer mask takes in all layers.
		input.layerMask = ~0;
		return player;
	}

	static void LevelScene()
	{
		GameObject player = LevelPlayer(out GameObject camera);
		// LevelPlayer must run first, because this reads the WeaponsManager it added.
		WeaponEffects(player.GetComponent<WeaponsManager>());

		GameControl control = player.AddComponent<GameControl>();
		control.gui_levelCount = Text("HUD_Level", 60, 620, "");
		control.gui_waveCount = Text("HUD_Wave", 150, 620, "");
		control.gui_leftCount = Text("HUD_Left", 240, 620, "");
		control.gui_totalShot = Text("HUD_TotalShot", 60, 590, "");
		control.gui_totalHit = Text("HUD_TotalHit", 150, 590, "");
		control.gui_headShot = Text("HUD_HeadShot", 240, 590, "");
		control.gui_hitRate = Text("HUD_HitRate", 330, 590, "");
		// The text is parented to its own bar object, and the next line puts the fill texture
		// under that same parent. The kill bar and wave bar texts share the spot at (600, 620).
		control.gui_playerKill = Text("HUD_Kill", 600, 620, "", Obj("HUD_KillBar").transform);
		Tex("HUD_KillBarFill", 640, 610, 200, 16, control.gui_playerKill.transform.parent).gameObject.AddComponent<BloodBar>();
		control.gui_waveLeft = Text("HUD_WaveLeft", 600, 620, "", Obj("HUD_WaveBar").transform);
		control.gui_playerHP = Text("HUD_HP", 40, 40, "", Obj("HUD_HPBar").transform);
		Tex("HUD_HPBarFill", 80, 30, 200, 16, control.gui_playerHP.transform.parent).gameObject.AddComponent<BloodBar>();
		control.gui_playerDefent = Text("HUD_Armor", 40, 70, "", Obj("HUD_ArmorBar").transform);
		Tex("HUD_ArmorBarFill", 80, 60, 200, 16, control.gui_playerDefent.transform.parent).gameObject.AddComponent<BloodBar>();
		control.gui_hitMoney = Effect3D<TextMesh>("HitMoney");
		control.gui_hitScore = Effect3D<TextMesh>("HitScore");
		control.gui_hitTexture = Effect3D<MeshFilter>("HitTexture");
		control.gui_hitTexture_icon = Effect3D<MeshFilter>("HitTextureIcon");
		control.menuTextures = new[] { Tex("Button_Menu", 880, 560, 60, 60) };
		control.showStageLevelDummy = Obj("StageWordDummy", camera.transform).transform;
		control.showStageLevelDummy.localPosition = new Vector3(0, 0, 5);
		// Order of the entries: 0 Ready, 1 SurvivalReady, 2 Fail, 3 Clear, 4 help, 5 all-pass. The
		// last two are built as assets, not as scene objects.
		control.showStageLevelObject = new[] { "Ready", "SurvivalReady", "Fail", "Clear" }.Select(StageWord).Concat(new[] { Engine.BuildAsset(HelpPrefab), Engine.BuildAsset(AllPassPrefab) }).ToArray();

		// Runs after GameControl is added, because it fills in that component's page fields.
		LevelPages(player, control);

		// The barrels sit at x -9, -3, 3 and 9 with z 15. That is 1.5 m to the right of the odd
		// routes' attack points at x -10.5, -4.5, 1.5 and 7.5.
		ExplosiveObjects();
		GameObject model = Obj("EnemyModel");
		// The EnemyModel object is kept 100 m under the ground.
		model.transform.position = new Vector3(0, -100, 0);
		// eight routes in front of the player, each taking any kind of enemy: in at step 1, attack at step 2 (15 m
		// away, or 25 m on the even routes), out at step 3
		EnemyKind[] kinds = (EnemyKind[])Enum.GetValues(typeof(EnemyKind));
		for (int route = 1; route <= 8; route++)
		{
			// Route 1 gives x -10.5 and route 8 gives 10.5, 3 m apart. Route 2 runs (-7.5, 0, 30),
			// then (-7.5, 0, 25), then out to (-22.5, 0, 30), since step 3 triples x.
			float x = (route - 4.5f) * 3;
			for (int step = 1; step <= 3; step++)
			{
				EnemyWayPoint point = Obj("WayPoint_" + route + "_" + step).AddComponent<EnemyWayPoint>();
				point.pointID = route;
				point.stepID = step;
				point.supportEnemyKind = kinds;
				// A range of 0 means enemies stop exactly on each point.
				point.randomRange = 0;
				point.transform.position = new Vector3(step == 3 ? x * 3 : x, 0, step != 2 ? 30 : route % 2 == 0 ? 25 : 15);
			}
		}
		// the fly paths' clips move their PathDummy: in from high on the left to a hover point 8 m up, 25 m ahead,
		// around a loop back to it, out to the right
		Vector3[][] flights =
		{
			new[] { new Vector3(-20, 6, 15), new Vector3(-8, 3, 5), Vector3.zero },
			new[] { Vector3.zero, new Vector3(5, 1, -3), new Vector3(0, 2, -6), new Vector3(-5, 1, -3), Vector3.zero },
			new[] { Vector3.zero, new Vector3(10, 3, 5), new Vector3(25, 8, 15) },
		};
		for (int type = 0; type < 3; type++)
		{
			EnemyFlyPath path = Obj("FlyPath_" + type).AddComponent<EnemyFlyPath>();
			path.pathType = type;
			path.pathID = 1;
			// The root is the hover point. The curves move the PathDummy child relative to it, so
			// path 0 starts at (-20, 14, 40) in the world.
			path.transform.position = new Vector3(0, 8, 25);
			AnimationClip clip = new AnimationClip { name = "Take 001", length = 3 };
			Vector3[] keys = flights[type];
			// The keys are spread evenly over the 3 s clip: three keys fall at 0, 1.5 and 3 s, and
			// five at 0, 0.75, 1.5, 2.25 and 3 s.
			clip.SetCurve("PathDummy", typeof(Transform), "localPosition.x", new AnimationCurve(keys.Select((k, i) => new Keyframe(3f * i / (keys.Length - 1), k.x)).ToArray()));
			clip.SetCurve("PathDummy", typeof(Transform), "localPosition.y", new AnimationCurve(keys.Select((k, i) => new Keyframe(3f * i / (keys.Length - 1), k.y)).ToArray()));
			clip.SetCurve("PathDummy", typeof(Transform), "localPosition.z", new AnimationCurve(keys.Select((k, i) => new Keyframe(3f * i / (keys.Length - 1), k.z)).ToArray()));
			path.gameObject.AddComponent<Animation>().AddClip(clip, "Take 001");
			// The child must be named "PathDummy", since the curves find their target by that
			// path.
			GameObject dummy = Obj("PathDummy", path.transform);
			dummy.tag = "Tag_PathDummy";
		}
	}

	/// One item of the in-level store: its picture, counts and price, and the button that buys more.
	static GameObject StoreItem(int i, Transform parent)
	{
		GameObject g = Obj("GameStore_Item" + i, parent);
		GameStoreItemInfo item = g.AddComponent<GameStoreItemInfo>();
		// The three rows sit at y 460, 330 and 200. Each one's texts and buttons are offset from
		// that row's y.
		float y = 460 - 130 * i;
		item.mainItemTexture = Tex("GameStore_Item" + i + "_Picture", 120, y, 200, 100, g.transform);
		item.subItemText1 = Text("GameStore_Item" + i + "_Text1", 420, y + 80, "", g.transform);
		item.subItemText2 = Text("GameStore_Item" + i + "_Text2", 420, y + 40, "", g.transform);
		item.subItemText3 = Text("GameStore_Item" + i + "_Limit", 560, y + 80, "", g.transform);
		item.subItemArg1 = Text("GameStore_Item" + i + "_Count", 520, y + 80, "", g.transform);
		item.subItemArg2 = Text("GameStore_Item" + i + "_Price", 520, y + 40, "", g.transform);
		item.subItemTexture = Tex("GameStore_Item" + i + "_Label", 340, y + 30, 100, 60, g.transform);
		item.subButtonTexture = Tex("GameStore_Item" + i + "_Buy", 680, y + 20, 140, 60, g.transform);
		return g;
	}

	/// A 3D text or texture effect shown over a hit, copied from this hidden template.
	static T Effect3D<T>(string name) where T : Component
	{
		// The template is made in the scene, not through BuildAsset. The caller gets back its
		// component of type T.
		GameObject g = Obj(name);
		g.AddComponent<Renderer>();
		T t = g.AddComponent<T>();
		g.AddComponent<Animated3DText>();
		return t;
	}

	/// A stage word (READY with the level digits, FAIL, CLEAR...) that takes itself away when its animation ends.
	static GameObject StageWord(string name)
	{
		return Engine.BuildAsset(() =>
		{
			GameObject word = Obj("StageWord_" + name);
			ShowStageEvent stage = word.AddComponent<ShowStageEvent>();
			stage.DummyLevelBig = Obj("LevelBig", word.transform).transform;
			stage.DummyLevelSmall = Obj("LevelSmall", word.transform).transform;
			// Each digit 1 to 10 is a separate asset, in order from index 0.
			stage.LevelNumberObject = Enumerable.Range(1, 10).Select(n => Engine.BuildAsset(() => Obj("Digit_" + n))).ToArray();
			word.AddComponent<RemoverMyObject>().removeTime = 2;
			return word;
		});
	}

	/// The help shown before the first levels: a tap takes it away and shows READY.
	static GameObject HelpPrefab()
	{
		GameObject help = Obj("StageHelp");
		ShowHelpInfo info = help.AddComponent<ShowHelpInfo>();
		info.blackGround = Tex("Help_Black", 0, 0, 960, 640, help.transform);
		info.helpInfoBG = Tex("Help_Info", 130, 120, 700, 440, help.transform);
		info.tipWord = Tex("Help_TouchToStart", 330, 60, 300, 50, help.transform);
		return help;
	}

	/// The page after the last sub-level of the last stage: a tap takes it away and the result shows.
	static GameObject AllPassPrefab()
	{
		GameObject pass = Obj("StageAllPass");
		ShowAllPassInfo info = pass.AddComponent<ShowAllPassInfo>();
		info.blackGround = Tex("AllPass_Black", 0, 0, 960, 640, pass.transform);
		info.helpInfoBG = Tex("AllPass_Info", 130, 120, 700, 440, pass.transform);
		return pass;
	}

	/// The teaching level: the level's layout, its tutorial steps from the start, and the step hints over the HUD.
	static void TeachingScene()
	{
		LevelScene();
		// Finds the Player that LevelScene just made and starts the tutorial at step 0.
		GameControl control = GameObject.Find("Player").GetComponent<GameControl>();
		control.teachingStep = 0;
		control.gameTeachingObject = Obj("GameTeaching");
		GameTeachingHandler teaching = control.gameTeachingObject.AddComponent<GameTeachingHandler>();
		Transform t = control.gameTeachingObject.transform;
		teaching.stepTexture = Enumerable.Range(1, 3).Select(i => Art<Texture2D>("GUI/Teaching_Step" + i)).ToArray();
		teaching.stepBG = Tex("Teaching_StepBackground", 130, 120, 700, 440, t);
		teaching.aim = Tex("Teaching_Aim", 380, 360, 200, 60, t);
		teaching.fire = Tex("Teaching_Fire", 760, 170, 200, 60, t);
		teaching.reload = Tex("Teaching_Reload", 640, 110, 200, 60, t);
		teaching.switchw = Tex("Teaching_Switch", 760, 370, 200, 60, t);
		teaching.grenade = Tex("Teaching_Grenade", 640, 190, 200, 60, t);
		teaching.enemy = Tex("Teaching_Enemy", 0, 0, 200, 60, t);
		// All six hints start disabled.
		foreach (GUITexture hint in new[] { teaching.aim, teaching.fire, teaching.reload, teaching.switchw, teaching.grenade, teaching.enemy }) hint.enabled = false;
	}

	/// The armour offered after a death in a carrier build: the result page finds it by name, so its root stays
	/// active and its view shows and hides; Next goes back to the result, Store to the product store.
	static void SuggestArmorPage()
	{
		GameObject root = Obj("SuggestArmorPage");
		AudioDynamicObject sounds = Sounds(root, "Button", "Error", "Back", "Buy", "Armor");
		SuggestItemHandler handler = root.AddComponent<SuggestItemHandler>();
		handler.playSoundScript = sounds;
		handler.viewObject = Page("SuggestArmorView", view =>
		{
			// The view is moved under the root inside the builder, so it becomes a child of
			// SuggestArmorPage, whose root stays active.
			view.transform.parent = root.transform;
			Tex("SuggestArmor_Background", 180, 60, 600, 520, view.transform);
			handler.board_money = Text("SuggestArmor_Money", 680, 550, "", view.transform);
			handler.storeTuxture = Tex("SuggestArmor_Store", 560, 80, 160, 60, view.transform);
			handler.nextTexture = Tex("SuggestArmor_Next", 240, 80, 160, 60, view.transform);
			GameObject row = Obj("SuggestArmorItem", view.transform);
			SuggestItemInfo item = row.AddComponent<SuggestItemInfo>();
			item.playSoundScript = sounds;
			item.mainItemTexture = Tex("SuggestArmor_Picture", 330, 300, 300, 160, row.transform);
			item.itemName = Text("SuggestArmor_Name", 480, 270, "", row.transform);
			item.armorTexture = Tex("SuggestArmor_Armor", 330, 250, 300, 40, row.transform);
			item.itemPrice = Text("SuggestArmor_Price", 500, 220, "", row.transform);
			item.iconPrice = Tex("SuggestArmor_PriceIcon", 410, 205, 30, 30, row.transform);
			item.buyButtonTexture = Tex("SuggestArmor_Buy", 400, 150, 160, 60, row.transform);
			item.equippedTexture = Tex("SuggestArmor_Equipped", 400, 150, 160, 60, row.transform);
			// The page has a single item row.
			handler.ItemGroups = new[] { row };
		});
	}

	/// The stage-unlocked popup of a level's or a small game's result.
	static void UnlockPage(GameObject page)
	{
		GameUnlockHandler popup = page.AddComponent<GameUnlockHandler>();
		Tex("Unlock_Background", 230, 170, 500, 300, page.transform);
		popup.texture_thumb = Tex("Unlock_Thumb", 270, 300, 140, 140, page.transform);
		popup.text_GameMode = Text("Unlock_GameMode", 560, 400, "", page.transform);
		popup.text_StageName = Text("Unlock_StageName", 560, 350, "", page.transform);
		popup.texture_GameMode = Tex("Unlock_GameModeTexture", 440, 380, 240, 40, page.transform);
		popup.texture_StageName = Tex("Unlock_StageNameTexture", 440, 330, 240, 40, page.transform);
		popup.quitTexture = Tex("Unlock_Close", 390, 190, 180, 70, page.transform);
	}

	/// The result, pause (with the options page), store, revive, unlock and rating pages of a level.
	static void LevelPages(GameObject player, GameControl control)
	{
		// The option, rating and unlock pages are made first, because the pause and result
		// handlers below hold references to them.
		GameObject options = Page("GameOptionPage", OptionPage);
		GameObject rating = Page("GameRatingPage", page =>
		{
			GameRatingHandler popup = page.AddComponent<GameRatingHandler>();
			popup.bgGUI = Tex("GameRating_Background", 230, 170, 500, 300, page.transform);
			popup.ratingRewardBG = Art<Texture2D>("GUI/Rating_RewardBackground");
			popup.buttonTextures = new[] { Tex("GameRating_Cancel", 280, 190, 180, 70, page.transform), Tex("GameRating_OK", 500, 190, 180, 70, page.transform) };
		});
		GameObject unlock = Page("GameUnlockPage", UnlockPage);

		control.gamePauseObject = Page("GamePausePage", page =>
		{
			GamePauseHandler pause = page.AddComponent<GamePauseHandler>();
			pause.mainObject = player;
			pause.gameOptionObject = options;
			pause.resumeTexture = Tex("Pause_Resume", 380, 380, 200, 70, page.transform);
			pause.optionTexture = Tex("Pause_Option", 380, 290, 200, 70, page.transform);
			pause.quitTexture = Tex("Pause_Quit", 380, 200, 200, 70, page.transform);
		});

		// The result object is a plain tagged object, not a Page. Its visible parts go under the
		// GameResultPage child.
		GameObject result = Obj("GameResultObject");
		result.tag = "Tag_GameResult";
		control.gameStoreObject = Page("GameStorePage", page =>
		{
			GameStoreHandler store = page.AddComponent<GameStoreHandler>();
			store.mainObject = player;
			store.ItemGroups = Enumerable.Range(0, 3).Select(i => StoreItem(i, page.transform)).ToArray();
			store.menuTexture = Tex("GameStore_Menu", 40, 40, 160, 60, page.transform);
			store.nextTexture = Tex("GameStore_Next", 760, 40, 160, 60, page.transform);
			store.nextButtonText = Text("GameStore_NextText", 840, 70, "", page.transform);
			store.board_money = Text("GameStore_Money", 480, 600, "", page.transform);
			store.freeBulletTexture = Tex("GameStore_FreeBullet", 300, 40, 160, 60, page.transform);
			store.freeGrenadeTexture = Tex("GameStore_FreeGrenade", 500, 40, 160, 60, page.transform);
		});

		GameResultHandler results = result.AddComponent<GameResultHandler>();
		results.mainObject = player;
		results.pauseObject = control.gamePauseObject;
		results.gameStoreObject = control.gameStoreObject;
		results.gameUnlockObject = unlock;
		results.gameRatingObject = rating;
		Transform page = Obj("GameResultPage", result.transform).transform;
		Tex("Result_Background", 80, 40, 800, 560, page);
		results.buttonTextures = new[]
		{
			Tex("Result_TryAgain", 100, 60, 140, 60, page), Tex("Result_Store", 260, 60, 140, 60, page), Tex("Result_BuyBullets", 420, 60, 140, 60, page),
			Tex("Result_Quit", 580, 60, 140, 60, page), Tex("Result_Next", 740, 60, 120, 60, page),
		};
		results.nextButtonText = Text("Result_NextText", 800, 140, "", page);
		results.stageTexts = Text("Result_Stage", 480, 560, "", page);
		results.resultTexts = Tex("Result_Title", 330, 480, 300, 60, page);
		results.resultTextures = new[] { Art<Texture2D>("GUI/Result_Fail"), Art<Texture2D>("GUI/Result_Clear") };
		// 5 line texts from y 440 to 280, 4 argument texts and 7 score texts down to y 200, all 40
		// apart.
		results.lineTexts = Enumerable.Range(0, 5).Select(i => Text("Result_Line" + i, 200, 440 - 40 * i, "", page)).ToArray();
		results.argTexts = Enumerable.Range(0, 4).Select(i => Text("Result_Arg" + i, 320, 440 - 40 * i, "", page)).ToArray();
		results.scoreTexts = Enumerable.Range(0, 7).Select(i => Text("Result_Score" + i, 640, 440 - 40 * i, "", page)).ToArray();
		results.starTexture = Enumerable.Range(0, 4).Select(i => Tex("Result_Star" + i, 560 + 50 * i, 180, 40, 40, page)).ToArray();
		// 8 labels from y 430 down to 150.
		results.localTextures = Enumerable.Range(0, 8).Select(i => Tex("Result_Label" + i, 120, 430 - 40 * i, 60, 20, page)).ToArray();
		results.newGUITextures = new[] { Tex("Result_NewBest", 760, 280, 60, 30, page), Tex("Result_NewStage", 760, 240, 60, 30, page) };

		control.gameReviveHandler = Page("GameRevivePage", rp =>
		{
			GameReviveHandler revive = rp.AddComponent<GameReviveHandler>();
			revive.mainObject = player;
			revive.uiPanel = Tex("Revive_Background", 230, 170, 500, 300, rp.transform).gameObject;
			revive.barScript = Tex("Revive_TimeBar", 280, 400, 400, 20, rp.transform).gameObject.AddComponent<BloodBar>();
			revive.revive_Cost = Text("Revive_Cost", 480, 340, "", rp.transform);
			revive.own_Coin = Text("Revive_Coins", 480, 300, "", rp.transform);
			revive.coin_Board = Tex("Revive_CoinBoard", 380, 280, 200, 80, rp.transform);
			revive.reviveBtnTexture = Tex("Revive_OK", 500, 190, 180, 70, rp.transform);
			revive.cancelBtnTexture = Tex("Revive_Cancel", 280, 190, 180, 70, rp.transform);
		}).GetComponent<GameReviveHandler>();
		// Built after the pages above. It is not stored in any field here.
		SuggestArmorPage();
		// the revive page shows and hides by its root only (showReviveConfirm): its parts stay active under it
		foreach (Transform part in control.gameReviveHandler.transform) part.gameObject.SetActive(true);
	}
}
