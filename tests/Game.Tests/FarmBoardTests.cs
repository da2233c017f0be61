/*
 * Plays the farm board with simulated touches and checks what each gesture does to the silo,
 * mills, fields, obstacles, event objects, camera and panels. ScreenPointOf turns a world object
 * into screen pixels. Tap, Touch and Release feed Input with one-finger touches and run frames
 * between them. Drags that carry a tool wrap a 5-pixel move in UICamera OnPress notifications.
 * Other tests in the document reuse these helpers, and several tests here step action sequences by
 * calling Update until IsComplete.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FarmBoardTests : EngineTest
	{
		/// <summary>Where a board object shows on the screen, in pixels.</summary>
		internal static Vector2 ScreenPointOf(GameObject target)
		{
			// Viewport coordinates run from 0 to 1 across the camera's view, so scaling by the
			// screen size gives pixels. For example, viewport (0.5, 0.25) on a 1920×1080 screen
			// lands at (960, 270).
			Vector3 viewport = Camera.main.WorldToViewportPoint(target.transform.position);
			return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
		}

		/// <summary>A finger goes down at the point, then, a frame later, up, as the touch screen reports it.</summary>
		internal static void Tap(Vector2 at)
		{
			// Began and Ended each get their own frame, so the input code sees them as separate
			// events. The empty SetTouches call and the last frame leave no finger down for the
			// next gesture.
			Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
			EngineLoop.Frame();
			Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
			EngineLoop.Frame();
			Input.SetTouches();
			EngineLoop.Frame();
		}

		internal static GameObject Entity<T>() where T : Component
		{
			// Single throws unless exactly one object of the type exists, so a missing or
			// duplicate entity fails the test at once.
			return Object.FindObjectsOfType<T>().Single().gameObject;
		}

		internal static MillStage[] Mills(string groupName)
		{
			// Sorting by x gives a left-to-right order, which callers rely on for index 0, First
			// and Skip.
			return Object.FindObjectsOfType<MillStage>().Where(m => m.MillData.groupName == groupName).OrderBy(m => m.transform.position.x).ToArray();
		}

		/// <summary>The finger goes down, or moves, to the point; two frames run.</summary>
		internal static void Touch(Vector2 at, TouchPhase phase)
		{
			Input.SetTouches(new Touch { fingerId = 0, position = at, phase = phase });
			// Two frames let the touch handling and the UI react to the new phase.
			EngineLoop.RunFrames(2);
		}

		internal static void Release()
		{
			// Clearing the touches ends the gesture.
			Input.SetTouches();
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void TappingTheSiloOpensItsDialogAndDoorAndTheLockedEventBoardItsNotice()
		{
			Boot();
			GameObject silo = Entity<TapOpenSilo>();

			Tap(ScreenPointOf(silo));

			// Single also proves that the tap opened exactly one dialog.
			Assert.Equal("Silo-New", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
			Assert.True(silo.GetComponentInChildren<Animation>().IsPlaying("open_01"));
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);

			Tap(ScreenPointOf(Entity<EventBoard>()));

			GenericLockedPanel notice = SVUIManager.Instance.GetOpenDialogByType<GenericLockedPanel>();
			// After a fresh boot the event board is still locked, so its tap shows the lock notice
			// instead of the events dialog.
			Assert.Equal("Unlocks at level 7", notice.LevelText);
			Assert.Equal("Events", notice.Title);
		}

		[Fact]
		public void ASecondTapOnTheSiloOpensNothingMore()
		{
			Boot();
			Vector2 silo = ScreenPointOf(Entity<TapOpenSilo>());
			Tap(silo);
			// The second tap comes while the silo dialog is open; exactly one dialog is still
			// expected.
			Tap(silo);
			Assert.Equal("Silo-New", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
		}
	
		[Fact]
		public void ATapOutsideAPopupRunsItsClickHandlersAndATapOnItDoesNot()
		{
			Boot();
			var popup = new GameObject("popup");
			popup.transform.SetParent(SVUIManager.Instance.UIRoot, false);
			popup.transform.position = new Vector3(0f, -1f, 0f);
			var outside = popup.AddComponent<OnClickOutside>();
			// The popup's own box collider counts as inside, so only taps that miss it should fire
			// OnClick.
			outside.InsideColliders = new Collider[] { popup.AddComponent<BoxCollider>() };
			int clicks = 0;
			outside.OnClick.Add(new EventDelegate(() => clicks++));
			// One frame lets the new components start before the taps.
			EngineLoop.RunFrames(1);

			Tap(ScreenPointOf(popup));
			Assert.Equal(0, clicks);
			// This point near the bottom-right corner of the screen lies away from the popup.
			Tap(new Vector2(Screen.width - 10, 10));
			Assert.Equal(1, clicks);
		}

		/// <summary>The finger goes down on the first field, takes the harvest tool that opens and drags it over the others.</summary>
		internal static void DragTheHarvestTool(System.Collections.Generic.IEnumerable<MillStage> fields)
		{
			// The drag starts on the first field, whose ready crop opens the harvest tool.
			Vector2 start = ScreenPointOf(fields.First().gameObject);
			Touch(start, TouchPhase.Began);
			GameObject tool = Object.FindObjectOfType<HarvestDragWindow>().gameObject;
			// OnPress true grabs the tool and the 5-pixel move starts the drag. OnPress false then
			// drops the tool before the finger lifts.
			UICamera.Notify(tool, "OnPress", true);
			Touch(start + new Vector2(5f, 0f), TouchPhase.Moved);
			foreach (MillStage field in fields.Skip(1))
			{
				Touch(ScreenPointOf(field.gameObject), TouchPhase.Moved);
			}
			UICamera.Notify(tool, "OnPress", false);
			Release();
		}

		[Fact]
		public void DraggingTheHarvestToolFromAReadyCropHarvestsEachCropOfItsGroupOnce()
		{
			Boot();
			MillStage[] fields = Mills("wheat_field");
			int wheat = InventoryHelper.Currency.GetCount("wheat");

			// The list is the group followed by its first two fields again, so two fields are
			// passed over twice. The expected gain of 3, one per field, shows that revisiting a
			// field harvests nothing more.
			DragTheHarvestTool(fields.Concat(fields.Take(2)));

			Assert.Equal(wheat + 3, InventoryHelper.Currency.GetCount("wheat"));
			Assert.DoesNotContain(fields, f => f.State == MillStageState.Done);
			// The tool is expected to close once the drag ends.
			Assert.Null(Object.FindObjectOfType<HarvestDragWindow>());
		}

		[Fact]
		public void AMillsRecipeDragStartsItsProductionWhichATapCollectsOnceItsWaitHasPassed()
		{
			Boot();
			MillStage mill = Mills("feed_mill").Single();
			Vector2 at = ScreenPointOf(mill.gameObject);
			InventoryHelper.Currency.Add("wheat", 2, "test");
			// The mill's wait is set to ten seconds. The frame counts below use 30 frames a
			// second: after 290 frames the mill is still active, and after 300 it is done.
			new OverrideMillWaitTimeAction(new SVProtoAction { param1 = "FeedMill(Clone)", param2 = "10" }).Start();

			// The tap opens the recipe tool over the mill; the drag then drops the recipe onto the
			// mill.
			Tap(at);
			GameObject recipes = Object.FindObjectOfType<MillRecipeWindow>().gameObject;
			Touch(at, TouchPhase.Began);
			UICamera.Notify(recipes, "OnPress", true);
			Touch(at + new Vector2(5f, 0f), TouchPhase.Moved);
			UICamera.Notify(recipes, "OnPress", false);
			Release();

			Assert.Equal(MillStageState.Active, mill.State);
			// The recipe uses exactly the two wheat added above, leaving none.
			Assert.Equal(0, InventoryHelper.Currency.GetCount("wheat"));
			EngineLoop.RunFrames(10 * 30 - 10);
			Assert.Equal(MillStageState.Active, mill.State);
			EngineLoop.RunFrames(10);
			Assert.Equal(MillStageState.Done, mill.State);

			// Dismissing the welcome message clears the way for the board touches that follow.
			TapMessage("Welcome to your farm! Plant, harvest and trade to grow it.");
			// The mill is alone in its group: a drag from it opens no harvest tool.
			Touch(at, TouchPhase.Began);
			Touch(at + new Vector2(40f, 0f), TouchPhase.Moved);
			Release();
			Assert.Null(Object.FindObjectOfType<HarvestDragWindow>());
			Assert.Equal(MillStageState.Done, mill.State);

			// A tap on the finished mill collects one chicken feed and returns the mill to Idle.
			Tap(at);
			Assert.Equal(1, InventoryHelper.Currency.GetCount("chicken_feed"));
			Assert.Equal(MillStageState.Idle, mill.State);
		}
	
		[Fact]
		public void AnObstacleClearedWithItsToolGrantsItsDoobersAndGoesAway()
		{
			Boot();
			GameObject rock = Entity<RemovableObstacle>();
			Vector2 at = ScreenPointOf(rock);
			int coins = InventoryHelper.Currency.GetCount("coins");
			int cash = InventoryHelper.Currency.GetCount("cash");

			void DragTheToolOntoTheRock()
			{
				// Each attempt taps the rock to open its clear tool and then drags the tool onto
				// it; the first attempt runs with no pickaxe.
				Tap(at);
				GameObject tool = Object.FindObjectOfType<ObstacleClearWindow>().gameObject;
				Touch(at, TouchPhase.Began);
				UICamera.Notify(tool, "OnPress", true);
				Touch(at + new Vector2(5f, 0f), TouchPhase.Moved);
				UICamera.Notify(tool, "OnPress", false);
				Release();
			}

			DragTheToolOntoTheRock();
			// Without a pickaxe, the rock is expected to stay Ready.
			Assert.Equal(GeodeState.Ready, rock.GetComponent<RemovableObstacle>().getGeodeState);
			InventoryHelper.Currency.Add("pickaxe", 1, "test");
			DragTheToolOntoTheRock();
			Assert.Equal(GeodeState.Cleared, rock.GetComponent<RemovableObstacle>().getGeodeState);
			// Sixty frames let the clear finish and the rock be destroyed.
			EngineLoop.RunFrames(60);

			// Unity's overloaded == reports a destroyed object as null, so this checks that the
			// rock is gone even though the test still holds a reference to it.
			Assert.True(rock == null);
			// The clear grants 20 coins and 1 cash and uses up the pickaxe.
			Assert.Equal(coins + 20, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(cash + 1, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal(0, InventoryHelper.Currency.GetCount("pickaxe"));
		}

		[Fact]
		public void TheEventGeodeClearsOnlyOnceItsEventsIntroIsDoneAndGrantsItsEventPoints()
		{
			Boot();
			var data = SVProtoDatabase.GetDataByTypeAndId<ProtoObstacles>("geode");
			// The geode is created at runtime from its data record; two frames let it set up
			// before its screen point is read.
			GameObject geode = SVEntitiesManager.CreateEntity(SVAssetManager.Load<GameObject>(data.prefab), new Vector3(-4f, 3f, 0f), 1f, data);
			EngineLoop.RunFrames(2);
			Vector2 at = ScreenPointOf(geode);
			int points = InventoryHelper.Currency.GetCount("geode_points");

			Tap(at);
			// Until the intro quest is complete, a tap opens no clear tool.
			Assert.Null(Object.FindObjectOfType<ObstacleClearWindow>());
			SVQuestManager.Instance.CompleteQuestWithId("event_geode_IntroCutscene", false);
			InventoryHelper.Currency.Add("pickaxe", 1, "test");
			Tap(at);
			GameObject tool = Object.FindObjectOfType<ObstacleClearWindow>().gameObject;
			Touch(at, TouchPhase.Began);
			UICamera.Notify(tool, "OnPress", true);
			Touch(at + new Vector2(5f, 0f), TouchPhase.Moved);
			UICamera.Notify(tool, "OnPress", false);
			Release();
			EngineLoop.RunFrames(60);

			Assert.True(geode == null);
			// The exact count of 2 means the player started with no shards.
			Assert.Equal(2, InventoryHelper.Currency.GetCount("geode_shard"));
			Assert.Equal(points + 10, InventoryHelper.Currency.GetCount("geode_points"));
		}
	
		[Fact]
		public void TheWreckageActionGrantsItsLootTablesTotalAsEventPointsOnce()
		{
			Boot();
			int points = InventoryHelper.Currency.GetCount("geode_points");
			int coins = InventoryHelper.Currency.GetCount("coins");
			// The same action runs twice, each time in a new sequence. The points are expected to
			// rise by 5 in total, not 10, and the flag named in param3 to read 1.
			for (int run = 0; run < 2; run++)
			{
				var script = new SVActionSequence("Wreckage", new[] { new SVProtoAction { actionType = "GrantLootTableActionForWreckageEventRevamp", param1 = "wreckage_loot", param3 = "wreckage_granted" } });
				// The condition steps the sequence once per frame, for up to ten frames; the
				// result of RunUntil is not asserted here.
				EngineLoop.RunUntil(() => { script.Update(); return script.IsComplete; }, 10);
				EngineLoop.RunFrames(60);
			}

			Assert.Equal(points + 5, InventoryHelper.Currency.GetCount("geode_points"));
			// Coins stay unchanged, because the loot is paid as event points only.
			Assert.Equal(coins, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(1, InventoryHelper.GetFlag("wreckage_granted"));
		}
	
		[Fact]
		public void AnActionSequencePlacesAnEntitySpawnsAndWalksAHeroPlaysAFarmStateAndAParticleEffect()
		{
			Boot();
			var script = new SVActionSequence("Farm", new[]
			{
				new SVProtoAction { actionType = "PlaceWorldObjectAction", param1 = "silo", param2 = "900", param3 = "0" },
				new SVProtoAction { actionType = "EnsureHeroSpawned", param1 = "FarmPath(Clone)", param2 = "farmhand", param3 = "90" },
				new SVProtoAction { actionType = "PathHeroViaWaypoints", param1 = "FarmPath(Clone)", param2 = "farmhand" },
				new SVProtoAction { actionType = "PlayFarmStateAction", param1 = "farmhand_visual(Clone)", param2 = "Silo(Clone)" },
				new SVProtoAction { actionType = "PlayParticleEffect", param1 = "Silo(Clone)", param2 = "sparkle", param3 = "1" }
			});
			GameObject hero = null;
			bool waved = false;
			// The sequence is stepped by hand for at most 120 frames, and the hero is sampled
			// every frame, because the wave can only be seen while it plays.
			for (int frame = 0; frame < 120 && !script.IsComplete; frame++)
			{
				script.Update();
				hero = GameObject.Find("farmhand_visual(Clone)");
				waved |= hero != null && hero.GetComponent<Animation>().IsPlaying("wave_01");
				EngineLoop.Frame();
			}

			Assert.True(script.IsComplete);
			Assert.True(waved);
			Assert.Equal(2, Object.FindObjectsOfType<TapOpenSilo>().Length);
			Vector3 placed = Object.FindObjectsOfType<TapOpenSilo>().Last().transform.position;
			// The new silo is expected at the ground point under screen pixel (900, half the
			// screen height).
			Assert.True(placed == SVTouchManager.GroundPositionFromScreen(new Vector3(900f, Screen.height / 2, 0f)));
			Assert.NotNull(GameObject.Find("Silo(Clone)").GetComponentInChildren<ParticleSystem>());
			EngineLoop.RunFrames(60);
			// After sixty more frames, the hero is expected at the path's third waypoint (child
			// index 2) and idling.
			Assert.True(hero.transform.position == GameObject.Find("FarmPath(Clone)").transform.GetChild(2).position);
			Assert.True(hero.GetComponent<Animation>().IsPlaying("idle_01"));
		}
	
		[Fact]
		public void AMillPlacedByAnActionOpensItsRecipeToolOnATap()
		{
			Boot();
			var script = new SVActionSequence("Farm", new[] { new SVProtoAction { actionType = "PlaceWorldObjectAction", param1 = "feed_mill", param2 = "200", param3 = "0" } });
			EngineLoop.RunUntil(() => { script.Update(); return script.IsComplete; }, 10);
			// The leftmost mill is taken as the placed one; the id check confirms that it is a
			// feed mill.
			MillStage placed = Object.FindObjectsOfType<MillStage>().OrderBy(m => m.transform.position.x).First();
			Assert.Equal("feed_mill", placed.MillData.id);

			Tap(ScreenPointOf(placed.gameObject));

			// The recipe tool is expected to follow the tapped mill's transform.
			Assert.Same(placed.transform, Object.FindObjectOfType<MillRecipeWindow>().GetComponent<SVUIFollowTarget>().Target);
		}

		[Fact]
		public void ACenterCameraBinderCentresTheCameraOnItsBuilding()
		{
			Boot();
			GameObject mill = Mills("feed_mill").Single().gameObject;
			var view = mill.AddComponent<TestViewModel>();
			var centre = new GameObject("centre");
			centre.transform.SetParent(mill.transform, false);
			// The binder sits on a child of the mill that carries the view model, with zero
			// offset, so the camera should end straight over the mill.
			centre.AddComponent<CenterCameraBinder>().defaultOffset = Vector3.zero;
			EngineLoop.RunFrames(1);

			view.Initialize();
			// Fifteen frames in, the camera should still be panning; twenty more let it settle.
			EngineLoop.RunFrames(15);
			Assert.True(SVRtsCameraController.Instance.IsPanning);
			EngineLoop.RunFrames(20);

			Assert.False(SVRtsCameraController.Instance.IsPanning);
			// The camera is expected 1000 units back along z from the mill, which puts the mill at
			// the exact centre of the screen.
			Assert.True(Camera.main.transform.position == mill.transform.position - new Vector3(0f, 0f, 1000f));
			Assert.True(ScreenPointOf(mill) == new Vector2(Screen.width / 2, Screen.height / 2));
		}

		class FastFinishViewModel : TestViewModel
		{
			/// <summary>
			/// Each read builds new default parameters. The binder finds this property through the
			/// name set in _fastFinishParams.
			/// </summary>
			public FastFinishParams Params { get { return new FastFinishParams(); } }
		}

		[Fact]
		public void FastFinishingAMillPaysItsCostOnceAndFinishesItsWait()
		{
			Boot();
			MillStage mill = Mills("feed_mill").Single();
			InventoryHelper.Currency.Add("wheat", 2, "test");
			// A 600-second wait keeps the mill active, so only the fast finish can make it Done.
			mill.WaitTimeOverride = 600;
			mill.StartRecipe(0);
			InventoryHelper.Currency.Add("cash", 10, "test");
			int cash = InventoryHelper.Currency.GetCount("cash");
			mill.gameObject.AddComponent<FastFinishViewModel>();
			var binder = new GameObject("fastFinish").AddComponent<MVFastFinishBinder>();
			binder.transform.SetParent(mill.transform, false);
			binder._fastFinish = mill.gameObject.AddComponent<FastFinish>();
			binder._fastFinishParams = "Params";
			EngineLoop.RunFrames(2);

			// The binder is expected to have created the prompt under the UI root, priced at 10
			// cash.
			GameObject prompt = SVUIManager.Instance.UIRoot.Find("PickWindowFastFinish(Clone)").gameObject;
			Assert.Equal("10 cash", prompt.GetComponent<UILabel>().text);
			UICamera.Notify(prompt, "OnClick", null);
			// The second click checks that the cost is taken only once.
			UICamera.Notify(prompt, "OnClick", null);

			Assert.Equal(MillStageState.Done, mill.State);
			Assert.Equal(cash - 10, InventoryHelper.Currency.GetCount("cash"));
		}

		[Fact]
		public void TappingAReadyHarvestableDecoCollectsItsDecksNextCard()
		{
			Boot();
			var data = SVProtoDatabase.GetDataByTypeAndId<ProtoMill>("harvest_deco");
			GameObject deco = SVEntitiesManager.CreateEntity(SVAssetManager.Load<GameObject>(data.prefab), new Vector3(-4f, 3f, 0f), 1f, data);
			EngineLoop.RunFrames(2);
			var stage = deco.GetComponent<HarvestableDecoStage>();
			int coins = InventoryHelper.Currency.GetCount("coins");

			Tap(ScreenPointOf(deco));

			// The tap is expected to pay 5 coins and count one harvest. The deco returns to Idle
			// while IsDoobering stays true.
			Assert.Equal(coins + 5, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(1, stage.numTimesHarvested);
			Assert.Equal(MillStageState.Idle, stage.State);
			Assert.True(stage.IsDoobering);
		}
	
		[Fact]
		public void AnActionSequenceOpensAFarmScenesDialogAndForcesAnItemIntoLootWhileItsHeroExploresThePoint()
		{
			Boot();
			new GameObject("old_barn").AddComponent<RuinBehavior>().RuinId = "old_barn";
			HeroBehavior hero = HeroManager.Instance.SpawnHero("farmhand");
			// The quest named in ForcePOILootAction's param4 is started first.
			SVQuestManager.Instance.StartQuest(SVQuestManager.Instance.GetQuest("event_geode_IntroCutscene"), true);
			var script = new SVActionSequence("Barn", new[]
			{
				new SVProtoAction { actionType = "OpenFarmScene", param1 = "old_barn" },
				new SVProtoAction { actionType = "ForcePOILootAction", param1 = "old_barn", param2 = "farmhand", param3 = "wheat", param4 = "event_geode_IntroCutscene" }
			});
			EngineLoop.RunUntil(() => { script.Update(); return script.IsComplete; }, 10);

			Assert.Equal("FarmScene", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
			// The wheat is not in the loot yet; moving the hero to the ruin is what adds one
			// wheat.
			Assert.DoesNotContain(LootTableManager.Instance.PeekRewards("wreckage_loot"), r => r.ItemId == "wheat");
			hero.Location = "old_barn";
			Assert.Equal(1, LootTableManager.Instance.PeekRewards("wreckage_loot").Single(r => r.ItemId == "wheat").Quantity);
		}
	
		[Fact]
		public void DynamicFarmTendsMovesTheHeroesAtItsRuinToItsSpotsUntilItGoes()
		{
			Boot();
			var ruin = new GameObject("old_barn").AddComponent<RuinBehavior>();
			ruin.RuinId = "old_barn";
			var own = new GameObject("own spot");
			own.transform.position = new Vector3(3f, 0f, 0f);
			// The ruin's own spot is kept so the test can check later that it is restored.
			ruin.FarmHand_Positions = new[] { own };
			HeroBehavior hero = HeroManager.Instance.SpawnHero("farmhand");
			hero.Location = "old_barn";
			var tends = new GameObject("tends").AddComponent<DynamicFarmTends>();
			tends.RuinId = "old_barn";
			tends.FarmHand_Positions = new[] { new GameObject("event spot") };
			tends.FarmHand_Positions[0].transform.position = new Vector3(7f, 2f, 0f);
			// Two frames let DynamicFarmTends take over the ruin's spots and move the hero to its
			// event spot.
			EngineLoop.RunFrames(2);
			Assert.True(hero.transform.position == new Vector3(7f, 2f, 0f));

			// Destroy takes effect at the end of the frame, so a frame runs before checking that
			// the ruin's own spot is back and the hero stands on it.
			Object.Destroy(tends.gameObject);
			EngineLoop.RunFrames(1);
			Assert.Same(own, ruin.FarmHand_Positions[0]);
			Assert.True(hero.transform.position == new Vector3(3f, 0f, 0f));
		}
	
		[Fact]
		public void ASnappedPanelReleasedNearItsLastItemSnapsToTheThirdFromTheEnd()
		{
			Boot();
			var panel = new GameObject("panel");
			var grid = new GameObject("grid");
			grid.transform.SetParent(panel.transform, false);
			grid.AddComponent<UIGrid>();
			for (int i = 0; i < 8; i++)
			{
				new GameObject("item" + i).transform.SetParent(grid.transform, false);
				// The eight items are spaced 100 units apart, at x = 0 to 700.
				grid.transform.GetChild(i).localPosition = new Vector3(100f * i, 0f, 0f);
			}
			panel.AddComponent<SVSnappedPanel>();
			panel.AddComponent<SnappedPanelDragController>().Grid = grid;
			EngineLoop.RunFrames(1);
			// With the panel at the origin, this puts the last item at 700 − 690 = 10. The release
			// should still snap to item 5, the third from the end, and move it onto the panel.
			grid.transform.position = new Vector3(-690f, 0f, 0f);

			UICamera.Notify(panel, "OnPress", false);

			Transform fifth = grid.transform.GetChild(5);
			Assert.Same(fifth, panel.GetComponent<SVSnappedPanel>().SelectedItem);
			Assert.True(fifth.position == panel.transform.position);
		}
	
		[Fact]
		public void AnAnimalOnGloomedLandStandsStillUntilItsPlotIsBought()
		{
			Boot();
			var animal = new GameObject("animal");
			animal.transform.position = new Vector3(15f, 0f, 5f);
			Animation animation = animal.AddComponent<Animation>();
			animal.AddComponent<AfterGloomAnimationController>();
			EngineLoop.RunFrames(1);
			// At this spot the animal is on land under gloom, so its animation starts disabled.
			Assert.False(animation.enabled);

			foreach (string part in new[] { "expansion_deed", "expansion_stake", "expansion_mallet" })
			{
				InventoryHelper.Currency.Add(part, 10, "test");
			}
			// The ten of each part added above must be enough for expansion_1_0. Buying the plot
			// should re-enable the animation.
			Assert.True(LandExpansionManager.Instance.PurchaseExpansion(LandExpansionManager.Instance.GetLandExpansion("expansion_1_0")));
			EngineLoop.RunFrames(1);

			Assert.True(animation.enabled);
		}
	}
}
