/*
 * Builds the tutorial world in dependency order: first the camera, graph surface, ball and end
 * point, then one UI root per group of controls, then the in-game menu. Last comes Globals, whose
 * managers receive references to most of what came before. Points on the graph are computed with
 * ThermoMath from GraphBaseOne's position, so they follow wherever the graph is placed. Most
 * wiring uses bare names that resolve to the latest object made with them, so creation order
 * decides what each reference points to.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using static Play.Build;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// The tutorial world that level select loads. Its managers sit on Globals (tag GlobalTag);
		/// each group of UI has its own camera, which the tutorial turns on as it reveals it.
		/// </summary>
		static void ThermoWorld()
		{
			// The camera is placed first and turned toward the graph once the graph exists.
			O("Main Camera", typeof(Camera), typeof(AudioSource), typeof(EasyTouch_FreeCam)).Tag("MainCamera").At(-45f, 25f, -30f);
			O("GraphBaseOne", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(ThermoSurface))
				.At(-11.5f, 0f, -16f).GetComponent<ThermoSurface>().BuildSurface();
			G("Main Camera").transform.LookAt(G("GraphBaseOne").transform);
			// The chain ends in an assignment to the world position, computed from the graph point
			// (1, 0.02) and GraphBaseOne's position, so it must follow the graph's placement.
			O("PlayerBall", typeof(MeshRenderer), typeof(SphereCollider), typeof(TrailRenderer), typeof(BallBehaviour))
				.Scale(0.1f, 0.1f, 0.1f).Set<SphereCollider>(c => c.isTrigger = true)
				.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1f, 0.02f), G("GraphBaseOne").transform.position);
			// The goal stands on the surface where the scripts first place it, at 20 C and 0.02 m3/kg
			O("EndPoint", typeof(CapsuleCollider), typeof(EndPointRegionModifier)).Off()
				.Set<CapsuleCollider>(c => { c.isTrigger = true; c.radius = 0.6f; c.height = 100f; })
				.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(20f, 0.02f), G("GraphBaseOne").transform.position);
			// LightCylinder hangs under the inactive EndPoint, so it stays inactive in the
			// hierarchy until EndPoint is turned on.
			O("EndPoint/LightCylinder", typeof(MeshRenderer));
			// The four light materials are named placeholders; lightCylinderMeshRenderer is the
			// renderer of the child just made.
			G("EndPoint").Set<EndPointRegionModifier>(e =>
			{
				e.liquidColor = M("LiquidLight");
				e.vaporDomeColor = M("VaporDomeLight");
				e.superHeatedColor = M("SuperHeatedLight");
				e.superCriticalColor = M("SuperCriticalLight");
				e.lightCylinderMeshRenderer = C<MeshRenderer>("LightCylinder");
			});
			// The three axis labels are bare children of Axes with no components of their own.
			O("Axes", typeof(AxisMovement));
			foreach (string axis in new[] { "PLabel", "TLabel", "VLabel" })
				O("Axes/" + axis);
			// These three cameras sit at the scene root and carry no UICamera.
			O("AxisCamera", typeof(Camera));
			O("MarkersCamera", typeof(Camera));
			O("EnergyCamera", typeof(Camera));

			// The two marker roots take no input; their cameras are handed to GUIManager and
			// Tutorial_Manager below.
			UiRoot("SurfaceMarkerUI", "SurfaceMarkerCamera", false);
			O("SurfaceMarkerUI/HUDRoot", typeof(HUDRoot));
			UiRoot("DistanceMarkerUI", "DistanceMarkerCamera", false);
			O("DistanceMarkerUI/HUDRootDistanceMarkers", typeof(HUDRootDistanceMarkers));

			UiRoot("HeatClubUI", "HeatClubCamera");
			UiRoot("WorkClubUI", "WorkClubCamera");
			// The index into sizes sets each row: Small at y = -100, Medium at -180, Large at
			// -260, with the heat and work sets sharing those spots under separate roots and
			// cameras.
			string[] sizes = { "Small", "Medium", "Large" };
			foreach (string kind in new[] { "Heat", "Work" })
				foreach (string size in sizes)
				{
					string name = size + kind + "Button";
					Button(kind + "ClubUI/" + name, size + " " + kind, kind == "Heat" ? typeof(Button_HeatClubSelect) : typeof(Button_WorkClubSelect))
						.At(-450f, -100f - 80f * System.Array.IndexOf(sizes, size), 0f);
					// Each backing is read right after it is made, while it is the latest
					// ActiveBack and InactiveBack; read later, every button would get
					// LargeWorkButton's pair.
					O(name + "/ActiveBack", typeof(UISlicedSprite));
					O(name + "/InactiveBack", typeof(UISlicedSprite));
					if (kind == "Heat")
						G(name).Set<Button_HeatClubSelect>(b => { b.activeBack = G("ActiveBack"); b.inactiveBack = G("InactiveBack"); });
					else
						G(name).Set<Button_WorkClubSelect>(b => { b.activeBack = G("ActiveBack"); b.inactiveBack = G("InactiveBack"); });
				}

			UiRoot("UI_HitRegion", "HitCamera");
			// This button's label is made empty, so Show skips it while the text stays empty.
			Button("UI_HitRegion/EnergySelectionButton", "", typeof(Button_EnergyHit)).At(400f, -250f, 0f);
			O("EnergySelectionButton/Rings", typeof(UISlicedSprite));
			O("EnergySelectionButton/EnergyAmountLabel", typeof(UILabel));
			G("EnergySelectionButton").Set<Button_EnergyHit>(b =>
			{
				b.amountLabel = C<UILabel>("EnergyAmountLabel");
				// Found under this button by name, since the bare name Label is shared by every
				// button's text in the name table.
				b.buttonLabel = G("EnergySelectionButton").transform.Find("Label").GetComponent<UILabel>();
			});

			// The position panel: one button a constraint, whose labels read "Volume(V):" and so on
			UiRoot("StatsUI", "StatsCamera");
			O("StatsUI/PositionLabel", typeof(UILabel)).At(-250f, 250f, 0f);
			string[] letters = { "V", "P", "T", "U", "S" };
			string[] buttons = { "VolumeButton", "PressureButton", "TemperatureButton", "InternalEnergyButton", "EntropyButton" };
			string[] labels = { "Volume(V):", "Pressure(P):", "Temperature(T):", "Energy(U):", "Entropy(S):" };
			for (int i = 0; i < 5; i++)
			{
				string letter = letters[i];
				// Rows step down by 40 from y = 300: Volume at 300, Pressure 260, Temperature 220,
				// Energy 180, Entropy 140; letters, buttons and labels stay aligned by index.
				Button("StatsUI/" + buttons[i], labels[i], typeof(Button_ConstraintClick)).At(-400f, 300f - 40f * i, 0f)
					.Set<Button_ConstraintClick>(b => b.constraint = letter);
			}
			// Built after the loop, once all five buttons exist; the same array, in V, P, T, U, S
			// order, then goes to every button.
			UILabel[] positionLabels = buttons.Select(b => G(b).transform.Find("Label").GetComponent<UILabel>()).ToArray();
			foreach (string b in buttons)
				G(b).Set<Button_ConstraintClick>(c => c.buttonLabels = positionLabels);

			// The stats beside the position: moves left for the goal, score and level
			foreach (string label in new[] { "BonusStaticLabel", "BonusLabel", "ScoreLabel", "CurrentLevelLabel" })
				O("StatsUI/" + label, typeof(UILabel)).At(300f, 300f, 0f);
			O("StatsUI/ScoreBacking", typeof(UISlicedSprite));
			O("StatsUI/ScoreBackground", typeof(UISlicedSprite));
			// This root takes no input and gets no children here; only its camera is used, handed
			// to Tutorial_Manager below.
			UiRoot("MoveCounterUI", "MoveCounterCamera", false);

			UiRoot("FeedbackUI", "FeedbackCamera");
			// The panel carries three clips of length 1 under the names given.
			O("FeedbackUI/FeedBackPanel", typeof(Collider), typeof(Button_TutorialPanelClick))
				.Clips("FeedbackModal", "TutorialFeedbackModal", "TutorialFeedbackModalTopCorner");
			O("FeedBackPanel/FeedBackHeader", typeof(UILabel)).Label("Welcome");
			O("FeedBackPanel/FeedBackLabel", typeof(UILabel));
			O("FeedBackPanel/HintLabel", typeof(UILabel));
			Button("FeedBackPanel/BeginButton", "Begin", typeof(Button_BeginLevel));
			O("FeedbackUI/ErrorHud", typeof(HUDText));
			string[] arrows = { "DownRightArrow", "LeftDownArrow", "LongLeftDownArrow", "LongLeftArrow" };
			foreach (string arrow in arrows)
				O("FeedbackUI/" + arrow, typeof(UISlicedSprite)).Clips(arrow + "Animation");

			// Three badges and eight bar pairs are made so LevelCompleteManager can take them by
			// number, CompleteBar1 to CompleteBar8 and their empty twins.
			UiRoot("LevelCompleteUI", "CompletePanelCamera");
			O("LevelCompleteUI/LevelCompletePanel");
			foreach (string label in new[] { "ScoreItemsLabel", "ItemLabel", "LevelsCompletedLabel", "CongratsLabel" })
				O("LevelCompletePanel/" + label, typeof(UILabel));
			for (int i = 1; i <= 3; i++)
				O("LevelCompletePanel/CompleteBadge" + i, typeof(UISlicedSprite));
			for (int i = 1; i <= 8; i++)
			{
				O("LevelCompletePanel/CompleteBar" + i, typeof(UISlicedSprite));
				O("LevelCompletePanel/EmptyCompleteBar" + i, typeof(UISlicedSprite));
			}

			// With level buttons, so this menu has Next and Redo; it also makes MenuCamera, which
			// the free camera reads at the end.
			InGameMenu(true);

			// The managers on Globals; the graph and lines are drawn before GameMetaManager starts
			GameObject globals = O("Globals", typeof(GlobalValues), typeof(GUIManager), typeof(GraphManager), typeof(NeonLineRendering),
				typeof(ConstraintManager), typeof(BallManager), typeof(LevelCompleteManager), typeof(Tutorial_Manager), typeof(GameMetaManager)).Tag("GlobalTag");
			// Three HUD text prefabs, made outside the scene: one for GraphManager, two for
			// NeonLineRendering.
			GameObject surfaceLabel = Prefab(() => O("SurfaceHudText", typeof(HUDText)));
			GameObject marker = Prefab(() => O("DistanceMarkerHudText", typeof(HUDText)));
			GameObject endMarker = Prefab(() => O("EndDistanceMarkerHudText", typeof(HUDText)));
			// Seeded with the end point's world position set above, the ThermoMath point (20,
			// 0.02).
			globals.Set<GlobalValues>(g => g.previousGameEndPoint = G("EndPoint").transform.position);
			globals.Set<GUIManager>(g =>
			{
				g.cam1 = C<Camera>("Main Camera");
				g.hudCam = C<Camera>("SurfaceMarkerCamera");
				g.markersCam = C<Camera>("DistanceMarkerCamera");
				// The club arrays follow sizes, so index 0 is the small button and index 2 the
				// large one.
				g.heatClubButtons = sizes.Select(s => G(s + "HeatButton")).ToArray();
				g.workClubButtons = sizes.Select(s => G(s + "WorkButton")).ToArray();
				// The method group G maps each button name to its object, in the V, P, T, U, S
				// order of buttons.
				g.constraintButtons = new ArrayList(buttons.Select(G).ToArray());
			});
			globals.Set<GraphManager>(g =>
			{
				g.tpvOrigin = G("GraphBaseOne");
				g.hudRoot = surfaceLabel;
				g.gridLineMaterial = M("GridLine");
				g.surfaceGlowMaterial = M("SurfaceGlow");
				g.surfaceMaterial = M("Surface");
			});
			globals.Set<NeonLineRendering>(n =>
			{
				n.endZone = G("EndPoint");
				n.hudRoot = marker;
				n.endHudRoot = endMarker;
				n.gridMaterial = M("Grid");
				n.vapordomeLineMaterial = M("VaporDomeLine");
				n.supercriticalLineMaterial = M("SuperCriticalLine");
				n.liquidLineMaterial = M("LiquidLine");
				n.superheatedvaporLineMaterial = M("SuperHeatedLine");
				n.distanceMarkerMaterial = M("DistanceMarker");
				n.distanceMarkerLineMaterial = M("DistanceMarkerLine");
			});
			globals.Set<ConstraintManager>(c =>
			{
				c.current_ball = G("PlayerBall");
				c.lineMaterial = M("ConstraintLine");
				c.glowMaterial = M("GlowingConstraintLine");
			});
			globals.Set<BallManager>(b => b.ballTrail = C<TrailRenderer>("PlayerBall"));
			globals.Set<LevelCompleteManager>(l =>
			{
				l.levelCompletePanel = G("LevelCompletePanel");
				l.completeBadge1 = G("CompleteBadge1");
				l.completeBadge2 = G("CompleteBadge2");
				l.completeBadge3 = G("CompleteBadge3");
				l.completePanelCam = C<Camera>("CompletePanelCamera");
				l.completeBars = Enumerable.Range(1, 8).Select(i => G("CompleteBar" + i)).ToArray();
				l.emptyCompleteBars = Enumerable.Range(1, 8).Select(i => G("EmptyCompleteBar" + i)).ToArray();
				l.scoreItemsLabel = C<UILabel>("ScoreItemsLabel");
				l.itemLabel = C<UILabel>("ItemLabel");
				l.levelsCompletedLabel = C<UILabel>("LevelsCompletedLabel");
				l.congratsLabel = C<UILabel>("CongratsLabel");
			});
			globals.Set<Tutorial_Manager>(t =>
			{
				// The heat club, work club, hit and stats cameras come as both the Camera and the
				// UICamera on one object; the rest come as a Camera only.
				t.markersCam = C<Camera>("MarkersCamera");
				t.heatclubCam = C<Camera>("HeatClubCamera");
				t.heatclubCamUI = C<UICamera>("HeatClubCamera");
				t.workclubCam = C<Camera>("WorkClubCamera");
				t.workclubCamUI = C<UICamera>("WorkClubCamera");
				t.hitCam = C<Camera>("HitCamera");
				t.hitCamUI = C<UICamera>("HitCamera");
				t.energyCam = C<Camera>("EnergyCamera");
				t.statsHudCam = C<Camera>("StatsCamera");
				t.statsHudCamUI = C<UICamera>("StatsCamera");
				t.feedbackCam = C<Camera>("FeedbackCamera");
				t.moveCounterCam = C<Camera>("MoveCounterCamera");
				t.axisCam = C<Camera>("AxisCamera");
				t.distanceMarkerCam = C<Camera>("DistanceMarkerCamera");
				t.surfaceMarkerCam = C<Camera>("SurfaceMarkerCamera");
				t.feedBackPanel = G("FeedBackPanel");
				t.feedBackHeader = C<UILabel>("FeedBackHeader");
				t.feedBackLabel = C<UILabel>("FeedBackLabel");
				t.hintLabel = C<UILabel>("HintLabel");
				t.positionLabel = C<UILabel>("PositionLabel");
				t.bonusStaticLabel = C<UILabel>("BonusStaticLabel");
				t.bonusLabel = C<UILabel>("BonusLabel");
				t.currentLevelLabel = C<UILabel>("CurrentLevelLabel");
				t.scoreLabel = C<UILabel>("ScoreLabel");
				t.scoreBacking = C<UISlicedSprite>("ScoreBacking");
				t.scoreBackground = C<UISlicedSprite>("ScoreBackground");
				t.downRightArrow = G("DownRightArrow");
				t.leftDownArrow = G("LeftDownArrow");
				t.longLeftDownArrow = G("LongLeftDownArrow");
				t.longLeftArrow = G("LongLeftArrow");
				t.smallHeatButton = G("SmallHeatButton");
				t.mediumHeatButton = G("MediumHeatButton");
				t.largeHeatButton = G("LargeHeatButton");
				t.smallWorkButton = G("SmallWorkButton");
				t.mediumWorkButton = G("MediumWorkButton");
				t.largeWorkButton = G("LargeWorkButton");
				t.PressureButton = G("PressureButton");
				t.VolumeButton = G("VolumeButton");
				t.TemperatureButton = G("TemperatureButton");
				t.EntropyButton = G("EntropyButton");
				t.InternalEnergyButton = G("InternalEnergyButton");
				t.EnergySelectionButton = G("EnergySelectionButton");
				t.endPoint = G("EndPoint");
				t.errorHud = C<HUDText>("ErrorHud");
			});
			// Axes gets the root-level AxisCamera and the graph object.
			G("Axes").Set<AxisMovement>(a => { a.axisCam = C<Camera>("AxisCamera"); a.surface = G("GraphBaseOne"); });
			// Every camera given here is made above, MenuCamera by InGameMenu, so this Set stays
			// after all of them.
			G("Main Camera").Set<EasyTouch_FreeCam>(f =>
			{
				f.target = G("PlayerBall").transform;
				f.cam = C<Camera>("Main Camera");
				f.hClubCam = C<Camera>("HeatClubCamera");
				f.wClubCam = C<Camera>("WorkClubCamera");
				f.feedBackCam = C<Camera>("FeedbackCamera");
				f.hitRegionCam = C<Camera>("HitCamera");
				f.statsCam = C<Camera>("StatsCamera");
				f.menuCam = C<Camera>("MenuCamera");
				f.distanceMarkerCam = C<Camera>("DistanceMarkerCamera");
			});
		}
	}
}
