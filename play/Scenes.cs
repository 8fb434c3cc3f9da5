/*
 * Registers three scene builders and one resource with the engine host by name, and holds the
 * end-point prefab and GameScreen builders. Each builder makes objects through the Build helpers,
 * places them, and fills their inspector fields with Set lambdas that look other objects up by
 * name. Each referenced object therefore has to be made before the lambda that reads it. Because
 * names resolve to the latest object made with them, creation order also decides which object a
 * lookup returns.
 */
using UnityEngine;
using static Play.Build;

namespace Play
{
	/// <summary>
	/// The scenes of the build, in build order, and the resources behind Resources.Load.
	/// </summary>
	public static partial class Scenes
	{
		/// <summary>
		/// The names given here are what Main passes to LoadLevel, taken from the command line or
		/// "MainMenu" by default.
		/// </summary>
		public static void Register()
		{
			EngineHost.RegisterScene("MainMenu", MainMenu);
			EngineHost.RegisterScene("GameScreen", GameScreen);
			EngineHost.RegisterScene("ThermoWorld", ThermoWorld);
			EngineHost.RegisterResource("Prefabs/EndPoint", EndPointPrefab);
		}

		/// <summary>
		/// Builds the end point and returns its root object; Object resolves to UnityEngine.Object
		/// through the using above.
		/// </summary>
		static Object EndPointPrefab()
		{
			// The collider radius is in local units, so at the 0.1 scale the trigger reaches 6 ×
			// 0.1 = 0.6 world units from the centre.
			GameObject goal = O("EndPoint", typeof(MeshRenderer), typeof(SphereCollider), typeof(EndPointState))
				.Scale(0.1f, 0.1f, 0.1f)
				.Set<SphereCollider>(c => { c.isTrigger = true; c.radius = 6f; });
			// InnerRing is then the latest object of that name, so the G lookup below returns this
			// child.
			O("EndPoint/InnerRing", typeof(MeshRenderer));
			return goal.Set<EndPointState>(e =>
			{
				e.innerRing = G("InnerRing");
				// The four phase materials are named placeholders from M; only their names tell
				// them apart.
				e.liquid = M("Liquid");
				e.twoPhase = M("TwoPhase");
				e.superCritical = M("SuperCritical");
				e.superHeated = M("SuperHeated");
			});
		}

		/// <summary>The level game. Scripts start in the order they are added here.</summary>
		static void GameScreen()
		{
			// SceneController and GameStatus are added first, so by the order rule above they
			// start before every other script in this scene.
			O("SceneController", typeof(SceneController));
			O("GameStatus", typeof(GameStatus));
			O("Main Camera", typeof(Camera), typeof(AudioSource)).Tag("MainCamera").At(-25f, 3f, -15f);
			// Without level buttons the in-game menu has only Back, Quit and the two checkboxes.
			InGameMenu(false);
			// The AR camera and its image target, whose board shows while the target is tracked
			O("ARCamera", typeof(QCARBehaviour), typeof(ComponentFactoryStarterBehaviour), typeof(DataSetLoadBehaviour), typeof(WebCamBehaviour));
			O("ImageTarget", typeof(MeshFilter), typeof(MeshRenderer), typeof(ImageTargetBehaviour), typeof(TurnOffBehaviour), typeof(DefaultTrackableEventHandler));
			O("ImageTarget/Board", typeof(MeshRenderer), typeof(MeshCollider));
			O("ImageTarget/BoardMask", typeof(MeshRenderer), typeof(MaskOutBehaviour))
				.Set<MaskOutBehaviour>(m => m.maskMaterial = M("DepthMask"));
			// BuildSurface is called here, while the scene is built, after the object is placed at
			// (-30, 0, -5).
			O("ThermoSurface", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(ThermoSurface))
				.At(-30f, 0f, -5f).GetComponent<ThermoSurface>().BuildSurface();
			O("PlayerBall", typeof(MeshRenderer), typeof(SphereCollider)).Scale(0.1f, 0.1f, 0.1f);
			O("PlayerBallMiniMap", typeof(MeshRenderer));
			O("MiniCamera", typeof(Camera));

			// The camera under ThermoUI is itself named "UICamera"; C<Camera>("UICamera") further
			// down reads its Camera component.
			UiRoot("ThermoUI", "UICamera");
			O("ThermoUI/ScreenCollider", typeof(Collider), typeof(SelectionButton))
				.Set<SelectionButton>(b => b.uiObject = ThermoUIObject.screen);
			O("ThermoUI/LevelInfoUIView", typeof(InfoNodeScript)).At(0f, 0f, -1f);
			O("LevelInfoUIView/LevelInfoBackground", typeof(UISlicedSprite)).Scale(1000f, 600f, 1f);
			O("LevelInfoUIView/HeaderLabel", typeof(UILabel)).At(0f, 250f, 0f);
			O("LevelInfoUIView/DescriptionLabel", typeof(UILabel)).At(0f, 100f, 0f);
			O("LevelInfoUIView/Arrow", typeof(UISlicedSprite));
			for (int i = 1; i <= 4; i++)
			{
				// Maps i = 1 to thermoSelectionButton1 itself and i = 4 to the member whose value
				// is three higher.
				ThermoUIObject option = ThermoUIObject.thermoSelectionButton1 + (i - 1);
				// All four selection buttons share the position (0, -200).
				O("LevelInfoUIView/SelectionButton" + i, typeof(Collider), typeof(UIButton), typeof(SelectionButton)).At(0f, -200f, 0f)
					.Set<SelectionButton>(b => b.uiObject = option);
				O("SelectionButton" + i + "/Background", typeof(UISlicedSprite)).Scale(200f, 60f, 1f);
				O("SelectionButton" + i + "/Label", typeof(UILabel));
			}

			// These three arrays are parallel, and their index is also cast to Constraint, so
			// entry 0 is tied to the Constraint with value 0; reordering one means reordering all
			// three.
			string[] buttons = { "TemperatureConstraintButton", "VolumeConstraintButton", "PressureConstraintButton", "EntropyConstraintButton", "InternalEnergyConstraintButton" };
			string[] names = { "Temperature", "Volume", "Pressure", "Entropy", "Internal Energy" };
			string[] movesLeft = { "TempMovesLeftLabel", "VolumeMovesLeftLabel", "PressureMovesLeftLabel", "IntEntropyMovesLeftLabel", "IntEnergyMovesLeftLabel" };
			for (int i = 0; i < 5; i++)
			{
				Constraint constraint = (Constraint)i;
				// Rows step down by 60 from y = 300: Temperature at 300, Volume at 240, down to
				// Internal Energy at 60, each with its moves-left label 120 to the right at x =
				// -330.
				O("ThermoUI/" + buttons[i], typeof(Collider), typeof(UIButton), typeof(ConstraintClickHandler)).At(-450f, 300f - 60f * i, 0f)
					.Set<ConstraintClickHandler>(h => h.thisButtonConstraint = constraint);
				O(buttons[i] + "/Background", typeof(UISlicedSprite));
				O(buttons[i] + "/Label", typeof(UILabel)).Label(names[i]);
				O("ThermoUI/" + movesLeft[i], typeof(UILabel)).At(-330f, 300f - 60f * i, 0f);
			}

			O("ThermoUI/EnergyThrottleUIView", typeof(SliderDirectionHelper)).At(150f, -200f, 0f);
			O("EnergyThrottleUIView/ThrottleAddSlider", typeof(Collider), typeof(UISlider), typeof(ThrottleChangeHandler));
			O("ThrottleAddSlider/ThrottleAddForeground", typeof(UISlicedSprite));
			O("ThrottleAddSlider/ThrottleAddBackground", typeof(UISlicedSprite));
			O("ThrottleAddSlider/ThrottleAddRemoveThumb", typeof(Collider), typeof(UISlicedSprite), typeof(UIButton), typeof(EnergyTypeClickHandler));
			O("EnergyThrottleUIView/ThrottleRemoveSlider", typeof(Collider), typeof(UISlider), typeof(ThrottleChangeHandler));
			O("ThrottleRemoveSlider/ThrottleRemoveForeground", typeof(UISlicedSprite));
			O("ThrottleRemoveSlider/ThrottleRemoveBackground", typeof(UISlicedSprite));
			// Both sliders get the same thumb, the child made under ThrottleAddSlider, and a full
			// size of 300 by 30.
			foreach (string slider in new[] { "ThrottleAddSlider", "ThrottleRemoveSlider" })
				G(slider).Set<UISlider>(s => { s.thumb = G("ThrottleAddRemoveThumb").transform; s.fullSize = new Vector2(300f, 30f); });
			O("EnergyThrottleUIView/HeatWorkToggleButtonLabel", typeof(UILabel)).Label("Q");
			O("EnergyThrottleUIView/ThrottleCurrentEnergyLabel", typeof(UILabel));

			O("ThermoUI/EnergySlingShotUIView").At(300f, -250f, 0f);
			O("EnergySlingShotUIView/SlingShotSelectorPosition", typeof(Collider), typeof(UIButton), typeof(SlingShotController))
				.Set<SlingShotController>(s => { s.slingShotScale = 1000f; s.minValueOnSlingShot = 100f; });
			O("SlingShotSelectorPosition/SlingShotSelectorSprite", typeof(UISlicedSprite));
			O("SlingShotSelectorPosition/Label", typeof(UILabel));
			foreach (string label in new[] { "HeatZoneLabelAdd", "HeatZoneLabelRem", "WorkZoneLabelAdd", "WorkZoneLabelRem", "SlingShotCurrentEnergyLabel" })
				O("EnergySlingShotUIView/" + label, typeof(UILabel));
			foreach (string quarter in new[] { "SlingShotSelectorAddHeatQuarter", "SlingShotSelectorRemHeatQuarter", "SlingShotSelectorAddWorkQuarter", "SlingShotSelectorRemWorkQuarter", "SlingShotToPositionLine" })
				O("EnergySlingShotUIView/" + quarter, typeof(UISlicedSprite));

			O("ThermoUI/StatusViewPositionPanel").At(350f, 300f, 0f);
			O("StatusViewPositionPanel/PositionStatusLabel", typeof(UILabel));
			O("ThermoUI/StatusViewGoalPanel").At(0f, 320f, 0f);
			O("StatusViewGoalPanel/GoalHeaderLabel", typeof(UILabel));
			O("StatusViewGoalPanel/GoalStatusLabel", typeof(UILabel));
			O("ThermoUI/StatusViewEnergyTotalsPanel").At(350f, 100f, 0f);
			O("StatusViewEnergyTotalsPanel/HeatWorkStatusLabel", typeof(UILabel));
			O("ThermoUI/HUDRoot", typeof(HUDRoot));
			O("ThermoUI/HUDRootDistanceMarkers", typeof(HUDRootDistanceMarkers));


			O("HudLabelsController", typeof(HudLabelsController));
			O("ThrottleContoller", typeof(ThrottleContoller));
			O("ConstraintLineController", typeof(ConstraintLineController)).Set<ConstraintLineController>(c =>
			{
				c.normalConstraintMaterial = M("NormalConstraint");
				c.selectedConstraintMaterial = M("SelectedConstraint");
				c.addHeatMaterial = M("AddHeat");
				c.remHeatMaterial = M("RemoveHeat");
				c.addWorkMaterial = M("AddWork");
				c.remWorkMaterial = M("RemoveWork");
			});
			foreach (string line in new[] { "Temperature", "Volume", "Pressure", "Entropy", "InternalEnergy" })
			{
				O(line + "ConstraintLine", typeof(LineRenderer));
				O("N" + line + "ConstraintLine", typeof(LineRenderer));
			}
			// The three HUD text objects are made as prefabs outside the scene and handed to the
			// controllers below as references.
			GameObject marker = Prefab(() => O("EnergyMarkerHudText", typeof(HUDText)));
			GameObject endMarker = Prefab(() => O("EndEnergyMarkerHudText", typeof(HUDText)));
			GameObject surfaceLabel = Prefab(() => O("SurfaceHudText", typeof(HUDText)));
			// Read once ThermoUI exists; the two controllers below share this camera.
			Camera uiCamera = C<Camera>("UICamera");
			O("EnergyMarkerController", typeof(EnergyMarkerController)).Set<EnergyMarkerController>(e =>
			{
				e.energyMarkerHudText = marker;
				e.endEnergyMarkerHudText = endMarker;
				e.distanceMarkerMaterial = M("DistanceMarker");
				e.distanceMarkerLineMaterial = M("DistanceMarkerLine");
				e.thermoUICam = uiCamera;
			});
			O("SurfaceLabelHelper", typeof(SurfaceLabelHelper)).Set<SurfaceLabelHelper>(s =>
			{
				s.hudRoot = surfaceLabel;
				s.gridLineMaterial = M("GridLine");
				s.uiViewCam = uiCamera;
			});
			// LevelManager is added after every other object here, so it starts last.
			O("LevelManager", typeof(LevelManager));
		}
	}
}
