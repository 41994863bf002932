/*
 * Builds the main menu's objects in code, lets their scripts start up, then calls the button
 * scripts' public methods directly and checks slide positions, sounds, animator states, saved keys
 * and scene loads. Menu() must run first in each test, because it fills the shared fields that the
 * helpers and asserts read. Settings it reads at start-up, such as a saved key or the load delay,
 * are set before it. HoverAll gives each button's expected x values, and the clear-window helpers
 * open the window that locks the other buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Main menu: the menu's objects as its scene has them; Unity calls the buttons' UI events.
public class MenuTests : GameTest {
	/// <summary>
	/// Every key a full clear must remove: the clear-save tests save each as "yes" and check that
	/// none remains after YES.
	/// </summary>
	static readonly string[] progress = { "med_root_war", "med_root_girl", "med_root_milk", "cave_root_milk", "cave_root_exit",
		"office_root_milk", "office_root_door", "other_coaster", "other_stuck", "start_keys" };
	/// <summary>
	/// Filled by Menu(); the helpers below and every test read them, so none is valid before Menu()
	/// runs.
	/// </summary>
	GameObject saves, black, buttons, menuCamera, start, options, credits, back, clear, window, yes, no, sheet, dots, leaves, settings;

	/// <summary>
	/// Parents, children and components are all added before Run(0.1f), so the scripts start with
	/// everything they look up already in place.
	/// </summary>
	void Menu() {
		saves = new GameObject("saveSystem");
		saves.AddComponent<saveSystem>();
		buttons = new GameObject("Buttons");
		buttons.AddComponent<AudioSource>();
		buttons.AddComponent<Animator>();
		menuCamera = new GameObject("MainCamera");
		menuCamera.AddComponent<Animator>();
		menuCamera.AddComponent<customCursor>();
		leaves = new GameObject("Leaves");
		leaves.AddComponent<ParticleSystem>();
		new GameObject("whiteCube").AddComponent<AudioSource>();

		// Rests at x -50; HoverAll expects it to slide to -30 when hovered.
		start = Button("ButtonStart", -50);
		start.AddComponent<RectTransform>();
		// Child 0 of the start button is the Text that Label() reads ("START" or "CONTINUE").
		PlayerRig.Child("Text", start).AddComponent<Text>();
		start.AddComponent<menuStartButton>();
		var load = start.AddComponent<pushMenuStartButton>();
		// The sheet and the dots start inactive, and the sheet starts fully transparent; the start
		// test checks them both as the fade goes on.
		load.loadingSheet = sheet = new GameObject("loadingSheet");
		sheet.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		sheet.SetActive(false);
		load.loadingText = dots = new GameObject("loadingText");
		dots.AddComponent<Text>();
		dots.SetActive(false);
		load.cam = menuCamera;

		options = Button("ButtonOptions", -50);
		options.AddComponent<menuOptionsButton>();
		// One assignment sets both the push script's settings object and this class's field.
		options.AddComponent<pushMenuOptionsButton>().settings = settings = new GameObject("settings");
		// Alpha 0.6 is the resting colour; backColor() must bring the text back to it after
		// changeColor() raises it to 1.
		PlayerRig.Child("Accept", settings).AddComponent<Text>().color = new Color(1, 1, 1, 0.6f);
		// GetChild(0) is the "Accept" child created on the line above.
		settings.transform.GetChild(0).gameObject.AddComponent<acceptMenu>();
		settings.SetActive(false);

		credits = Button("ButtonCredits", 630);
		credits.AddComponent<creditsMenuButton>();
		var prefab = new GameObject("credits");
		prefab.AddComponent<TextMesh>();
		prefab.AddComponent<Animator>();
		prefab.AddComponent<credit>();
		credits.AddComponent<pushMenuCredits>().creditsObject = prefab;
		// The credits' Back button rests at 1255, to the right of the others.
		back = Button("ButtonCreditsBack", 1255);
		back.AddComponent<creditsBackMenuButton>();
		back.AddComponent<pushCreditsBackMenuButton>();

		clear = Button("ButtonClear", 630);
		window = new GameObject("clearWindow");
		window.AddComponent<Animator>();
		// Zero scale marks the clear window as shut; AskClear later sets half scale once the
		// opening clip has been asked for.
		window.transform.localScale = Vector3.zero;
		clear.AddComponent<pushForgetMenuButton>().clearWindow = window;
		clear.AddComponent<forgetMenuButton>();
		black = new GameObject("blackScreen");
		// Starts disabled; pressing YES must enable it and set its "smooth" bool.
		black.AddComponent<Animator>().enabled = false;
		yes = WindowButton("YES");
		no = WindowButton("NO");
		Run(0.1f);
		PlayerLoop.errors.Clear();	// the rig's saveSystem (no rig in the menu) finds no speedSlider in its shut pause menu
	}

	/// <summary>
	/// Makes a child of "Buttons" at (x, 0, 0), so every menu button shares the one AudioSource and
	/// Animator on that parent.
	/// </summary>
	GameObject Button(string name, float x) {
		var b = PlayerRig.Child(name, buttons);
		b.transform.localPosition = new Vector3(x, 0, 0);
		return b;
	}

	/// <summary>
	/// Makes a YES/NO child of the clear window with its own AudioSource, wired to the save system
	/// and the black screen that its push methods use.
	/// </summary>
	GameObject WindowButton(string name) {
		var b = PlayerRig.Child(name, window);
		b.AddComponent<AudioSource>();
		var c = b.AddComponent<clearWindowButton>();
		c.saveSystemObj = saves;
		c.blackScreen = black;
		return b;
	}

	static float X(GameObject g) { return g.transform.localPosition.x; }
	string Label() { return start.transform.GetChild(0).GetComponent<Text>().text; }
	/// <summary>
	/// All buttons play through the shared Buttons AudioSource, so this cannot tell which button
	/// made the sound.
	/// </summary>
	bool Sound() { return buttons.GetComponent<AudioSource>().isPlaying; }

	// Hovers each of the five menu buttons in and out: (button, x it slides to, x it comes back to).
	void HoverAll(System.Action<GameObject, float, float> check) {
		// Each button slides 20 units toward lower x and back: start and options go -50 → -30,
		// credits and clear go 630 → 610, Back goes 1255 → 1235.
		check(start, -30, -50);
		check(options, -30, -50);
		check(credits, 610, 630);
		check(back, 1235, 1255);
		check(clear, 610, 630);
	}

	// The EventTrigger's pointer enter/exit: mouseIn/mouseOut on the button's slide script.
	static void Hover(GameObject b, bool inside) {
		// Type.GetMethod(string) finds only public methods; ?. skips every component on the button
		// that has no such method, so only the slide script is called.
		foreach (var c in b.GetComponents<MonoBehaviour>()) c.GetType().GetMethod(inside ? "mouseIn" : "mouseOut")?.Invoke(c, null);
	}

	// Clear save's window opens; the test ends its clearWindowIn clip as the clip would (half scale).
	void AskClear() {
		clear.GetComponent<pushForgetMenuButton>().askWindow();
		Assert.Equal("clearWindowIn", window.GetComponent<Animator>().state);
		window.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		Run(0.1f);
	}

	/// <summary>
	/// Returns null if no "CreditsBody" exists yet, because GameObject.Find returns null for a name
	/// it cannot find.
	/// </summary>
	GameObject ShowCredits(float seconds) {
		credits.GetComponent<pushMenuCredits>().showCredits();
		Run(seconds);
		return GameObject.Find("CreditsBody");
	}

	[Fact]
	public void ButtonsSlideOutOnHoverWithTheirSoundAndBack() {
		Menu();
		HoverAll((b, hovered, rest) => {
			// Stopping the shared source first means isPlaying can only come from this button's
			// hover.
			buttons.GetComponent<AudioSource>().Stop();
			Hover(b, true);
			Run(0.5f);
			// A precision of 0 rounds both values to whole units, so a slide that ends at -29.6
			// still counts as -30.
			Assert.Equal(hovered, X(b), 0);
			Assert.True(Sound(), b.name);
			Hover(b, false);
			Run(0.5f);
			Assert.Equal(rest, X(b), 0);
		});
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void LockedButtonsNeitherSlideNorSound() {
		Menu();
		// An open clear window must lock every main button; after half a second the window has
		// settled before the hovers.
		clear.GetComponent<pushForgetMenuButton>().askWindow();
		Run(0.5f);
		HoverAll((b, hovered, rest) => {
			if (b == back) return;	// the credits' Back is not locked by the window
			Hover(b, true);
			Run(0.5f);
			// A locked button stays at its rest x and plays nothing.
			Assert.Equal(rest, X(b), 0);
			Assert.False(Sound(), b.name);
		});
	}

	[Fact]
	public void StartFadesToLoadingDotsAndLoadsClass() {
		// Set before Menu() so the pending scene switch lands late: Run totals 3 + 1.5 + 2 + 1 =
		// 7.5 s, past the 7 s delay, by the time start must be gone.
		SceneManager.asyncLoadSeconds = 7;
		Menu();
		Assert.Equal("START", Label());
		// With no saved progress the button is sized 360×85; the CONTINUE label widens it to
		// 650×85.
		Assert.Equal(new Vector2(360, 85), start.GetComponent<RectTransform>().sizeDelta);

		start.GetComponent<pushMenuStartButton>().load();
		start.GetComponent<pushMenuStartButton>().load(); // pressed again before the scene switches
		// Only one "Class" load is recorded, so the second press did not start another load.
		Assert.Equal(new object[] { "Class" }, SceneManager.loaded);
		Assert.True(sheet.activeSelf);
		Assert.False(menuCamera.GetComponent<customCursor>().enabled);
		Run(3);
		// After 3 s the sheet's alpha lies between 0.8 and 1 with the dots still hidden; by 4.5 s
		// it has gone above 1 and the dots show.
		Assert.InRange(sheet.GetComponent<Image>().color.a, 0.8f, 1);
		Assert.False(dots.activeSelf);
		Run(1.5f);
		Assert.True(sheet.GetComponent<Image>().color.a > 1);
		Assert.True(dots.activeSelf);
		Assert.True(leaves.GetComponent<ParticleSystem>().main.simulationSpeed < 0.7f);
		// The dots begin empty at 4.5 s and read ".." two seconds later.
		Assert.Equal("", dots.GetComponent<Text>().text);
		Run(2);
		Assert.Equal("..", dots.GetComponent<Text>().text);
		Run(1);
		// Unity's overloaded == treats a destroyed object as null, so this passes once the scene
		// switch has removed the menu.
		Assert.True(start == null);
	}

	[Fact]
	public void LabelSaysContinueOnceProgressIsSaved() {
		// Set before Menu() because the label is chosen when the menu starts.
		PlayerPrefs.SetString("start_keys", "yes");
		Menu();
		Assert.Equal("CONTINUE", Label());
		Assert.Equal(new Vector2(650, 85), start.GetComponent<RectTransform>().sizeDelta);
	}

	[Fact]
	public void ExitQuitsAcceptClosesSettingsAndTextColors() {
		Menu();
		var panel = options.GetComponent<pushMenuOptionsButton>();
		panel.settingsWndow = true;	// the settings panel open (no script of the game opens it)
		settings.SetActive(true);
		var accept = settings.transform.GetChild(0).gameObject;
		accept.GetComponent<acceptMenu>().changeColor();
		Assert.Equal(1, accept.GetComponent<Text>().color.a);
		accept.GetComponent<acceptMenu>().backColor();
		Assert.Equal(0.6f, accept.GetComponent<Text>().color.a);
		accept.GetComponent<acceptMenu>().acceptOptions();
		Assert.False(settings.activeSelf);
		Assert.False(panel.settingsWndow);
		Assert.True(panel.ableSlideRight);
		// Accepting puts the leaves' particles back at simulation speed 0.4.
		Assert.Equal(0.4f, leaves.GetComponent<ParticleSystem>().main.simulationSpeed);

		Assert.False(Application.quitCalled);
		panel.exit();
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void CreditsShowPagesAndBackReturns() {
		Menu();
		var body = ShowCredits(0.1f);
		// The credits text is placed under the menu camera, which animates in while the buttons
		// animate left.
		Assert.Same(menuCamera.transform, body.transform.parent);
		Assert.Equal("menuCameraIn", menuCamera.GetComponent<Animator>().state);
		Assert.Equal("menuButtonsLeft", buttons.GetComponent<Animator>().state);
		Assert.StartsWith("Music:", body.GetComponent<TextMesh>().text);
		Assert.False(start.GetComponent<pushMenuStartButton>().ableInterract);
		// Ten seconds on, the page has moved from "Music:" to "Models:".
		Run(10);
		Assert.StartsWith("Models:", body.GetComponent<TextMesh>().text);

		back.GetComponent<pushCreditsBackMenuButton>().showCredits();
		Assert.Equal("menuCameraOut", menuCamera.GetComponent<Animator>().state);
		Assert.Equal("menuButtonsRight", buttons.GetComponent<Animator>().state);
		// About two seconds after Back the body is destroyed and both start and credits accept
		// input again.
		Run(2.1f);
		Assert.True(body == null);
		Assert.True(start.GetComponent<pushMenuStartButton>().ableInterract);
		Assert.True(credits.GetComponent<pushMenuCredits>().ableInterract);
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void BackStopsFurtherCreditPages() {
		Menu();
		// Showing 9.5 s stops just short of the page change seen at about 10 s in the test above.
		var body = ShowCredits(9.5f);
		back.GetComponent<pushCreditsBackMenuButton>().showCredits();
		Assert.Equal("creditsTextOff", body.GetComponent<Animator>().state);
		Run(1);
		// A second later the first page is still up, so Back stopped the next page from being
		// shown.
		Assert.StartsWith("Music:", body.GetComponent<TextMesh>().text);
		Run(1.1f);
		Assert.True(body == null);
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void ClearSaveYesClearsProgressAndReloadsMenu() {
		Menu();
		// Every progress key is saved as "yes", so the check below proves that each one was
		// removed.
		foreach (var k in progress) saves.GetComponent<saveSystem>().save(k, "yes");
		AskClear();
		// hover() toggles the scale: the first call plays the sound and grows the button to 1.1,
		// the second shrinks it back to one.
		yes.GetComponent<clearWindowButton>().hover();
		Assert.True(yes.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new Vector3(1.1f, 1.1f, 1), yes.transform.localScale);
		yes.GetComponent<clearWindowButton>().hover();
		Assert.Equal(Vector3.one, yes.transform.localScale);

		yes.GetComponent<clearWindowButton>().pushYes();
		foreach (var k in progress) Assert.False(PlayerPrefs.HasKey(k), k);
		// The clear leaves camSpeed at 2.
		Assert.Equal(2, PlayerPrefs.GetFloat("camSpeed"));
		Assert.True(black.GetComponent<Animator>().enabled && black.GetComponent<Animator>().GetBool("smooth"));
		// The menu reload has not happened at 0.9 s and is recorded by 1.1 s.
		Run(0.9f);
		Assert.Empty(SceneManager.loaded);
		Run(0.2f);
		Assert.Equal(new object[] { "Menu" }, SceneManager.loaded);
	}

	[Fact]
	public void ClearSaveNoKeepsProgressAndUnlocksButtons() {
		Menu();
		saves.GetComponent<saveSystem>().save("cave_root_exit", "yes");
		AskClear();
		// NO plays the window's closing clip rather than changing any save.
		no.GetComponent<clearWindowButton>().pushNo();
		Assert.Equal("clearWindowOut", window.GetComponent<Animator>().state);
		// After 1.1 s the saved key is still there, no scene has loaded, and the buttons slide
		// again, so the window has released its lock.
		Run(1.1f);
		Assert.Equal("yes", PlayerPrefs.GetString("cave_root_exit"));
		Assert.Empty(SceneManager.loaded);
		HoverAll((b, hovered, rest) => {
			if (b == back) return;
			Hover(b, true);
			Run(0.5f);
			Assert.Equal(hovered, X(b), 0);
		});
		start.GetComponent<pushMenuStartButton>().load();
		Assert.Equal(new object[] { "Class" }, SceneManager.loaded);
	}
}
