/*
 * Builds the main menu scene, plus the in-game menu that both game scenes share. It calls the
 * Build helpers in order, so each parent, and each object later looked up by name, exists before
 * it is used. A name resolves to the object last made with it, so each repeated
 * "MusicCheckbox/Label" path lands under the checkbox made just before it. Set lambdas run at once
 * and fill fields only after their targets exist.
 */
using System.Linq;
using UnityEngine;
using static Play.Build;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// The main menu, build index 0. The ADA object keeps itself across scene loads, and the
		/// menu's UI hangs under it, so the login and level select stay as the player left them;
		/// on a return the scene's own copies remove themselves once the player is logged in.
		/// </summary>
		static void MainMenu()
		{
			O("Main Camera", typeof(Camera), typeof(AudioSource)).Tag("MainCamera");
			O("MenuSettings", typeof(MenuSettings), typeof(DestroyDuplicates));
			// The loading root takes no input, and its camera is turned off by name right after
			// UiRoot makes it, so the loading label starts unseen.
			UiRoot("Loading UI", "LoadingCamera", false).Disable<Camera>("LoadingCamera");
			O("Loading UI/LoadingLabel", typeof(UILabel)).Label("Loading...");

			O("ADA", typeof(ADACustomObjects), typeof(LevelSelectionManager), typeof(LoginGUI), typeof(DestroyDuplicates));
			UiRoot("ADA/Main Menu UI", "MainMenuCamera");
			Button("Main Menu UI/LoginButton", "Log In", typeof(Button_Login)).At(0f, 100f, 0f);
			Button("Main Menu UI/PlayButton", "Play", typeof(Button_PlayGame)).At(0f, 0f, 0f);
			Button("Main Menu UI/QuitButton", "Quit", typeof(Button_KillGame)).At(0f, -100f, 0f);
			O("Main Menu UI/MusicCheckbox", typeof(Collider), typeof(UICheckbox), typeof(Check_MainMusic)).At(-300f, -300f, 0f);
			O("MusicCheckbox/Label", typeof(UILabel)).Label("Music");
			O("Main Menu UI/SoundCheckbox", typeof(Collider), typeof(UICheckbox), typeof(Check_SFX)).At(-150f, -300f, 0f);
			O("SoundCheckbox/Label", typeof(UILabel)).Label("Sound");

			// Both the Camera and the UICamera of level select start off, so the player's Target
			// check refuses these buttons with "its UI camera is off" until they are turned back
			// on.
			UiRoot("ADA/LevelSelection UI", "LevelSelectionCamera").Disable<Camera>("LevelSelectionCamera").Disable<UICamera>("LevelSelectionCamera");
			for (int i = 1; i <= 9; i++)
			{
				// Buttons run left to right at x = -400 + 100·i: Level1 at -300, Level5 at 100,
				// Level9 at 500.
				Button("LevelSelection UI/Level" + i + "Button", i.ToString(), typeof(Button_LevelSelect)).At(-400f + 100f * i, 0f, 0f);
				// The lock stays active while the three badges below start hidden.
				O("Level" + i + "Button/Lock", typeof(UISlicedSprite));
				for (int b = 1; b <= 3; b++)
					O("Level" + i + "Button/Thermo" + b, typeof(UISlicedSprite)).Off();
				int level = i;
				// Set runs this lambda immediately, so Find reaches the Lock and Thermo children
				// made just above, and thermoBadges holds Thermo1 to Thermo3 in that order.
				G("Level" + i + "Button").Set<Button_LevelSelect>(s =>
				{
					s.levelLock = G("Level" + level + "Button").transform.Find("Lock").gameObject;
					s.thermoBadges = Enumerable.Range(1, 3).Select(b => G("Level" + level + "Button").transform.Find("Thermo" + b).gameObject).ToArray();
				});
			}
			Button("LevelSelection UI/BackButton", "Back", typeof(Button_BackToMainMenu)).At(0f, -300f, 0f);

			// Index 0 holds Level1's script and index 8 holds Level9's.
			G("ADA").Set<LevelSelectionManager>(m => m.allLevelButons = Enumerable.Range(1, 9).Select(i => C<Button_LevelSelect>("Level" + i + "Button")).ToArray());
			G("LoginButton").Set<Button_Login>(b =>
			{
				b.ADAGUI = C<LoginGUI>("ADA");
				b.mainUICamera = C<UICamera>("MainMenuCamera");
				b.loadLevelUICamera = C<UICamera>("LevelSelectionCamera");
			});
		}

		/// <summary>The in-game menu of both game scenes, and their music.</summary>
		static void InGameMenu(bool levelButtons)
		{
			O("mainBackgroundMusic", typeof(AudioSource));
			UiRoot("InGameMenuUI", "MenuCamera");
			Button("InGameMenuUI/InGameMenuButton", "Menu", typeof(Button_InGameMenuClick)).At(-450f, 330f, 0f);
			// Open at the clip's start, closed (above the screen) at its end
			O("InGameMenuUI/InGameMenuPanel").At(0f, 1000f, 0f).Slide("InGameMenuAnimation", 0.25f, Vector3.zero, new Vector3(0f, 1000f, 0f));
			Button("InGameMenuPanel/BackButton", "Back", typeof(Button_InGameMenu_Back)).At(0f, 150f, 0f);
			Button("InGameMenuPanel/QuitButton", "Quit", typeof(Button_QuitToMainMenu)).At(0f, 50f, 0f);
			if (levelButtons)
			{
				// Only ThermoWorld passes true, so GameScreen's menu has no Next or Redo; both
				// carry Button_BeginLevel beside their own script.
				Button("InGameMenuPanel/NextButton", "Next", typeof(Button_NextLevel), typeof(Button_BeginLevel)).At(0f, -50f, 0f);
				Button("InGameMenuPanel/RedoButton", "Redo", typeof(Button_RedoLevel), typeof(Button_BeginLevel)).At(0f, -150f, 0f);
			}
			O("InGameMenuPanel/MusicCheckbox", typeof(Collider), typeof(UICheckbox), typeof(DeactivateGameMusic)).At(-100f, -250f, 0f);
			O("MusicCheckbox/Label", typeof(UILabel)).Label("Music");
			O("InGameMenuPanel/SoundCheckbox", typeof(Collider), typeof(UICheckbox), typeof(DeactivateSoundFX)).At(100f, -250f, 0f);
			O("SoundCheckbox/Label", typeof(UILabel)).Label("Sound");
			G("InGameMenuButton").Set<Button_InGameMenuClick>(b => b.menuPanel = G("InGameMenuPanel"));
		}
	}
}
