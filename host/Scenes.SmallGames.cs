// The two small games of the Minigame tab (ConstInstance.mainLevelName[2]): SmallGame01, objects carried along a
// conveyor belt (a shot knocks one off the back of the belt into the catch zone; one that reaches the belt's end
// escapes), and SmallGame02, fruits thrown up from below (a shot breaks one; one that falls back down escapes).
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddSmallGameScenes()
	{
		// Indexer assignment replaces any builder already under these names. Because this runs
		// before AddServerScenes, a level builder replaced here no longer matches LevelScene there
		// and gets no connection panel.
		builders[ConstInstance.mainLevelName[2][0]] = SmallGame01Scene;
		builders[ConstInstance.mainLevelName[2][1]] = SmallGame02Scene;
	}

	/// A level's player (LevelPlayer), with what a shot leaves on a hit object or fruit.
	static GameObject SmallGamePlayer()
	{
		// The second output of LevelPlayer is not needed here.
		GameObject player = LevelPlayer(out _);
		WeaponsManager weapons = player.GetComponent<WeaponsManager>();
		weapons.bulletMark = Engine.BuildAsset(() =>
		{
			GameObject mark = Obj("BulletMark");
			mark.AddComponent<Renderer>();
			mark.AddComponent<BulletMarks>();
			return mark;
		});
		weapons.fruitRedParticle = Engine.BuildAsset(() =>
		{
			GameObject juice = Obj("FruitRedParticle");
			juice.AddComponent<RemoverMyObject>().removeTime = 1;
			return juice;
		});
		return player;
	}

	/// The fields both controllers share: HUD texts, menu button, start and end banners, pause, result and unlock
	/// pages. `game` is 1 or 2 (SmallGameControl or SmallGameControl2 and their pages).
	static void SmallGameParts(GameObject player, GameControlBase control, int game)
	{
		Type type = control.GetType();
		// GetField finds only public instance fields. A name the controller type lacks gives null
		// and SetValue throws, so SmallGameControl and SmallGameControl2 must both declare every
		// field set below.
		void Set(string field, object value) { type.GetField(field).SetValue(control, value); }
		Set("gui_leftCount", Text("HUD_Left", 60, 620, ""));
		Set("gui_currentEnemyCount", Text("HUD_Current", 150, 620, ""));
		Set("gui_totalShot", Text("HUD_TotalShot", 60, 590, ""));
		Set("gui_totalHit", Text("HUD_TotalHit", 150, 590, ""));
		Set("gui_hitRate", Text("HUD_HitRate", 240, 590, ""));
		Set("gui_headShot", Text("HUD_Exit", 330, 590, ""));
		Set("gui_Wave", Text("HUD_Wave", 480, 620, ""));
		Set("gui_ShootDown", Text("HUD_Kill", 600, 620, ""));
		Set("gui_playerHP", Text("HUD_Escapes", 720, 620, ""));
		Set("menuTextures", new[] { Tex("Button_Menu", 880, 560, 60, 60) });
		// Needs a Camera under the player. The dummy sits 5 units ahead on the camera's local z,
		// so the banners appear in front of the view.
		Transform dummy = Obj("StageWordDummy", player.GetComponentInChildren<Camera>().transform).transform;
		dummy.localPosition = new Vector3(0, 0, 5);
		Set("showStageLevelDummy", dummy);
		// Index 0 is the Start banner and index 1 the End banner. Each is built with removeTime 2.
		Set("showStageLevelObject", new[] { "Start", "End" }.Select(w => Engine.BuildAsset(() =>
		{
			GameObject word = Obj("StageWord_" + w);
			word.AddComponent<RemoverMyObject>().removeTime = 2;
			return word;
		})).ToArray());

		// Built before the pause page, which holds a reference to it.
		GameObject options = Page("GameOptionPage", OptionPage);
		GameObject pause = Page("GamePausePage", page =>
		{
			// Only game == 1 picks the first handler; any other value picks the type of game 2.
			MonoBehaviour handler = game == 1 ? page.AddComponent<SmallGamePauseHandler>() : (MonoBehaviour)page.AddComponent<SmallGamePauseHandler2>();
			Type t = handler.GetType();
			t.GetField("mainObject").SetValue(handler, player);
			t.GetField("gameOptionObject").SetValue(handler, options);
			t.GetField("resumeTexture").SetValue(handler, Tex("Pause_Resume", 380, 380, 200, 70, page.transform));
			t.GetField("optionTexture").SetValue(handler, Tex("Pause_Option", 380, 290, 200, 70, page.transform));
			t.GetField("quitTexture").SetValue(handler, Tex("Pause_Quit", 380, 200, 200, 70, page.transform));
		});
		Set("gamePauseObject", pause);

		GameObject unlock = Page("GameUnlockPage", UnlockPage);

		GameObject result = Obj("GameResultPage");
		MonoBehaviour results = game == 1 ? result.AddComponent<SmallGameResultHandler>() : (MonoBehaviour)result.AddComponent<SmallGameResultHandler2>();
		Type rt = results.GetType();
		void SetResult(string field, object value) { rt.GetField(field).SetValue(results, value); }
		Transform p = result.transform;
		SetResult("mainObject", player);
		SetResult("pauseObject", pause);
		// the bullet store page: Result_BuyBullets stays disabled in the small games, so it never opens
		SetResult("gameStoreObject", Obj("GameStorePage"));
		SetResult("gameUnlockObject", unlock);
		Tex("Result_Background", 80, 40, 800, 560, p);
		SetResult("buttonTextures", new[]
		{
			Tex("Result_TryAgain", 100, 60, 140, 60, p), Tex("Result_Store", 260, 60, 140, 60, p), Tex("Result_BuyBullets", 420, 60, 140, 60, p),
			Tex("Result_Quit", 580, 60, 140, 60, p), Tex("Result_Next", 740, 60, 120, 60, p),
		});
		SetResult("nextButtonText", Text("Result_NextText", 800, 140, "", p));
		SetResult("stageTexts", Text("Result_Stage", 480, 560, "", p));
		// Five lines and four args share rows from y 440 down to 280 (args end at 320). The seven
		// scores run down to 200.
		SetResult("lineTexts", Enumerable.Range(0, 5).Select(i => Text("Result_Line" + i, 200, 440 - 40 * i, "", p)).ToArray());
		SetResult("argTexts", Enumerable.Range(0, 4).Select(i => Text("Result_Arg" + i, 320, 440 - 40 * i, "", p)).ToArray());
		SetResult("scoreTexts", Enumerable.Range(0, 7).Select(i => Text("Result_Score" + i, 640, 440 - 40 * i, "", p)).ToArray());
		SetResult("starTexture", Enumerable.Range(0, 4).Select(i => Tex("Result_Star" + i, 560 + 50 * i, 180, 40, 40, p)).ToArray());
		SetResult("localTextures", Enumerable.Range(0, 7).Select(i => Tex("Result_Label" + i, 120, 430 - 40 * i, 60, 20, p)).ToArray());
		GUITexture newStage = Tex("Result_NewStage", 760, 240, 60, 30, p);
		newStage.enabled = false; // no small-game result handler turns it
		SetResult("newGUITextures", new[] { Tex("Result_NewGun", 760, 280, 60, 30, p), newStage });
		// Hidden only after every field is set. SetActiveRecursively also hides all its children.
		result.SetActiveRecursively(false);
		Set("gameResultObject", result);
	}

	/// A catch zone: a box collider of the given size.
	static GameObject Zone(string name, Vector3 position, Vector3 size)
	{
		GameObject zone = Obj(name);
		zone.transform.position = position;
		zone.AddComponent<BoxCollider>().size = size;
		return zone;
	}

	/// The belt runs along x at z = 10, from its spawn point (x = -8) to the FAILURE zone at its end (x = 9); a shot
	/// pushes an object back (+z) into the SUCCESS zone behind the belt. Waves of 3, 5 and 8 objects.
	static void SmallGame01Scene()
	{
		GameObject player = SmallGamePlayer();
		SmallGameControl control = player.AddComponent<SmallGameControl>();
		// Three waves, of 3, 5 and 8 objects.
		control.WaveNumbers = new[] { 3, 5, 8 };
		SmallGameParts(player, control, 1);

		GameObject conveyor = Obj("Conveyor");
		conveyor.transform.position = new Vector3(0, 0, 10);
		conveyor.AddComponent<Renderer>();
		conveyor.AddComponent<Conveyor>();
		Animation belt = conveyor.AddComponent<Animation>();
		belt.AddClip(new AnimationClip { name = "Take 001", length = 1 }, "Take 001");
		control.ConveyorObject = conveyor;

		TroopsPoint point = Obj("TroopsPoint", conveyor.transform).AddComponent<TroopsPoint>();
		// position is a world position, so the conveyor parent at z = 10 adds no offset.
		point.transform.position = new Vector3(-8, 0.5f, 10);
		point.ConveyorObject = conveyor;
		point.ConyerorAnimation = new[] { belt };
		point.AllGameObject = new[] { Engine.BuildAsset(() =>
		{
			GameObject box = Solid("BeltObject", "Can", 0.8f);
			Rigidbody body = box.AddComponent<Rigidbody>();
			// With no gravity and only this velocity, an object covers the 16.5 units from x = -8
			// to the FAILURE zone's near edge (x = 8.5) in 8.25 s.
			body.useGravity = false;
			body.velocity = new Vector3(2, 0, 0);
			box.AddComponent<OutDestroy>();
			return box;
		}) };
		// Pairs of (TimeOut, ConveyorSpeed), three of them like WaveNumbers. The first wave has
		// TimeOut 1.5 and speed 1.
		point.TroopsData = new[] { (1.5f, 1f), (1.2f, 1.5f), (1f, 2f) }
			.Select(w => new TroopsStruct { ObjectIdx = new[] { 0 }, TimeOut = w.Item1, ConveyorSpeed = w.Item2 }).ToArray();

		// The SUCCESS box spans z 12.5 to 14.5 and x -20 to 20, behind the belt at z = 10. The
		// FAILURE box spans x 8.5 to 10.5 and z 8.5 to 11.5.
		Zone("Range_Success", new Vector3(0, 0, 13.5f), new Vector3(40, 10, 2)).AddComponent<CollisionRange>().RangeKind = RANGE_KIND.SUCCESS;
		Zone("Range_Failure", new Vector3(9.5f, 0, 10), new Vector3(2, 4, 3)).AddComponent<CollisionRange>().RangeKind = RANGE_KIND.FAILURE;
	}

	/// Two throw points below the view at z = 12 send fruits up (gravity -3); one that falls back reaches the
	/// CollisionRange2 zone at y = -5. The left point throws 2 waves, the right one 3; its last fruit is a god fruit.
	static void SmallGame02Scene()
	{
		GameObject player = SmallGamePlayer();
		SmallGameControl2 control = player.AddComponent<SmallGameControl2>();
		// Empty; the waves are defined per throw point below.
		control.WaveNumbers = new int[0];
		control.gui_hitScore = Effect3D<TextMesh>("HitScore");
		SmallGameParts(player, control, 2);

		GameObject dead = Engine.BuildAsset(() =>
		{
			GameObject broken = Obj("FruitPieces");
			// ~0 sets every layer.
			broken.AddComponent<Fruit_Dead>().layerMask = ~0;
			for (int i = 0; i < 2; i++)
			{
				GameObject piece = Solid("FruitPiece" + i, "Default", 0.3f, broken.transform);
				// The two pieces start at x -0.2 and 0.2.
				piece.transform.localPosition = new Vector3(i * 0.4f - 0.2f, 0, 0);
				piece.AddComponent<Rigidbody>();
				piece.AddComponent<RemoverMyObject>().removeTime = 2;
			}
			return broken;
		});
		GameObject Fruit(string name, bool god) => Engine.BuildAsset(() =>
		{
			GameObject fruit = Solid(name, "Fruit", 0.8f);
			fruit.tag = "Tag_FruitRed";
			fruit.AddComponent<Rigidbody>();
			fruit.AddComponent<FallResistance>();
			Fruit_Remover remover = fruit.AddComponent<Fruit_Remover>();
			remover.deadObject = dead;
			remover.isGod = god;
			return fruit;
		});
		// apple is index 0 and god is index 1 in each point's AllGameObject.
		GameObject apple = Fruit("Fruit", false), god = Fruit("GodFruit", true);

		GameObject range = Obj("FruitRange");
		control.ConveyorObject = range;
		TroopsF Point(float x, params int[][] waves)
		{
			TroopsF point = Obj("TroopsF", range.transform).AddComponent<TroopsF>();
			point.transform.position = new Vector3(x, -3, 12);
			point.AllGameObject = new[] { apple, god };
			// ForcePower x is -x/8: the left point (x = -4) pushes +0.5 and the right (x = 4)
			// pushes -0.5, so both throw toward the middle.
			point.TroopsFData = waves.Select(w => new TroopsFStruct { ObjectIdx = w, TimeOut = 0.8f, ForcePower = new Vector3(-x / 8, 6, 0), Resistance = 0.1f }).ToArray();
			return point;
		}
		// The left point throws waves of 2 and 3 apples.
		Point(-4, new[] { 0, 0 }, new[] { 0, 0, 0 });
		// The right point throws waves of 1, 2 and 3. The last wave's index 1 is the god fruit.
		Point(4, new[] { 0 }, new[] { 0, 0 }, new[] { 0, 0, 1 });

		// The box spans y -5.5 to -4.5, below the throw points at y = -3, and z 7 to 17.
		Zone("Range_Fall", new Vector3(0, -5, 12), new Vector3(40, 1, 10)).AddComponent<CollisionRange2>();
	}
}
