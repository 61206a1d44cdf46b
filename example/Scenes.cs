// The engine's part that Unity's scene files and Resources folder would do: builds the menu scene
// "000", the game scene "001" and the placeholder prefabs and sprites, all blank.
using System;
using UnityEngine;

/// <summary>
/// Builds the two scene graphs and the Resources table out of blank placeholders, using Shape for a
/// named object with a sprite, Button for one with a collider, and Sprites and Blank for named
/// sprites. Setup stores Menu and Game as scene builders, which Engine.LoadLevel runs through
/// Engine.Build, and then runs MakeResources the same way. Sprite names follow "folder/index",
/// because Player.Index reads the number after the slash to learn what a renderer shows.
/// </summary>
public static class Scenes
{
	/// <summary>Fills the engine's scene table and the Resources table.</summary>
	public static void Setup()
	{
		Engine.scenes["000"] = Menu;
		Engine.scenes["001"] = Game;
		// Engine.Build holds back Awake for scripts added while the build runs and calls it only
		// once the whole table exists.
		Engine.Build(MakeResources);
	}

	static void MakeResources()
	{
		foreach (var folder in new[] { "number", "bigNumber", "whiteNumber" })
			foreach (var sprite in Sprites(folder, folder == "number" ? 13 : folder == "bigNumber" ? 14 : 10))
				Resources.Add(sprite.name, sprite);
		for (var i = 0; i < 5; i++)
			Resources.Add("SmallCubes/" + i, Shape("SmallCubes/" + i, 0, 0).gameObject);
		for (var i = 0; i < 2; i++)
			Resources.Add("EmptyCubes/" + i, Shape("EmptyCubes/" + i, 0, 0).gameObject);
		var cell = Shape("Cube", 0, 0);
		cell.enabled = false;
		cell.tag = "Cube";
		((MatrixCube)cell.gameObject.AddComponent(typeof(MatrixCube))).exCube = Sprites("exCube", 5);
		((BoxCollider2D)cell.gameObject.AddComponent(typeof(BoxCollider2D))).size = new Vector2(0.9f, 0.9f);
		Resources.Add("Cube", cell.gameObject);
		var piece = new GameObject("ParkingCube");
		var parkingCube = (ParkingCube)piece.AddComponent(typeof(ParkingCube));
		parkingCube.parkingLSmallCube = Shape("ParkingL", -0.5f, 0, piece.transform);
		parkingCube.parkingRSmallCube = Shape("ParkingR", 0.5f, 0, piece.transform);
		Resources.Add("ParkingCube", piece);
	}

	public static void Menu()
	{
		Camera();
		var sound = new GameObject("SoundManager");
		sound.AddComponent(typeof(AudioSource));
		var soundManager = (SoundManager)sound.AddComponent(typeof(SoundManager));
		// Game builds no SoundManager, yet Player.Show looks one up in every scene, so this object
		// has to outlive the load of "001".
		soundManager.dontDestroy = true;
		soundManager.bdSound = new AudioClip { name = "bdSound" };
		soundManager.sfx = new AudioClip[5];
		for (var i = 0; i < 5; i++)
			soundManager.sfx[i] = new AudioClip { name = "sfx/" + i };

		var menu = (Menu)new GameObject("Menu").AddComponent(typeof(Menu));
		var names = new[] { "OnClassicMode", "OnInfinityMode", "OnGameCenter", "OnHelp", "OnMusicSwitch" };
		menu.buttons = new Collider2D[names.Length];
		for (var i = 0; i < names.Length; i++)
			menu.buttons[i] = Button(names[i], 0, -1 - i * 0.8f, null);
		// Player.Show reports "sound off" while OnMusicSwitch shows "soundBtn/0".
		menu.soundBtnPool = Sprites("soundBtn", 2);
		menu.pagePointPool = Sprites("pagePoint", 2);
		menu.scorePanel = new GameObject("HelpPanel");
		// At y = 12 the panel is off screen. Player.Show prints the help page only while the
		// panel's y is below 6.
		menu.scorePanel.transform.position = new Vector2(0, 12);
		menu.page1 = Shape("page1", 0, 0, menu.scorePanel.transform);
		menu.page2 = Shape("page2", 10.4f, 0, menu.scorePanel.transform);
		menu.pagePoint = Shape("pagePoint", 0, -4, menu.scorePanel.transform);
		menu.pagePoint.sprite = menu.pagePointPool[0];
		Button("ClosePanel", 2.6f, 4.8f, menu.scorePanel.transform);
		menu.logo = Shape("logo", 0, 2);
		menu.fading = Fading();
	}

	public static void Game()
	{
		Camera();
		var manager = new GameObject("CubeManager");
		var cubeManager = (CubeManager)manager.AddComponent(typeof(CubeManager));
		var numberManager = (NumberManager)manager.AddComponent(typeof(NumberManager));
		cubeManager.fading = Fading();
		cubeManager.buttons = new Collider2D[] { Button("RotateCube", -2.6f, -4.4f, null), Button("DeleteCube", 0.4f, -4.4f, null), Button("ReadyFinish", 2.6f, 5.3f, null) };
		foreach (var button in cubeManager.buttons)
			button.enabled = false;

		cubeManager.emptyCube = Shape("EmptyCube", 0, 0);
		cubeManager.emptyCube.enabled = false;
		var emptyCube = (EmptyCube)cubeManager.emptyCube.gameObject.AddComponent(typeof(EmptyCube));
		var parent = cubeManager.emptyCube.transform;
		((Lempty)Probe(parent, typeof(Lempty), -0.5f, 0)).parent = emptyCube;
		((Rempty)Probe(parent, typeof(Rempty), 0.5f, 0)).parent = emptyCube;
		// The side probes sit at x = ±1.5 on the middle row and at ±0.5 on the rows above and
		// below. Each 0.5 box meets a 0.9 cell box when their centres are closer than 0.7 on both
		// axes.
		foreach (var y in new[] { 0, 1, -1 })
		{
			((Lside)Probe(parent, typeof(Lside), y == 0 ? -1.5f : -0.5f, y)).parent = emptyCube;
			((Rside)Probe(parent, typeof(Rside), y == 0 ? 1.5f : 0.5f, y)).parent = emptyCube;
		}

		var panel = new GameObject("ScorePanel");
		// The panel is parked off screen like HelpPanel, and Player.Show lists its buttons only
		// once its y drops below 6.
		panel.transform.position = new Vector2(0, 12);
		numberManager.scorePanel = panel;
		numberManager.closeBtn = Button("OnCloseScorePanel", 2.6f, 3.5f, panel.transform).GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		numberManager.nextLevel = Button("NextLevel", 1.2f, -2, panel.transform).GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		numberManager.retry = Button("Retry", 1.2f, -3, panel.transform).GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		Button("GoToBegin", -1.2f, -2, panel.transform);
		numberManager.twitterTwBtn = Button("OpenTwitterURL", -1.2f, -4, panel.transform).GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		numberManager.twitterJpBtn = Button("OpenFacebookURL", 1.2f, -4, panel.transform).GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		numberManager.newRecords = Shape("newRecords", 0, 2, panel.transform);
		// newRecords is hidden by its renderer, while Hidden deactivates whole objects.
		// Player.Shown checks both.
		numberManager.newRecords.enabled = false;
		numberManager.seeYouAgain = Hidden(Shape("seeYouAgain", 0, -1, panel.transform));
		numberManager.aboutTeam = Hidden(Shape("aboutTeam", 0, 1, panel.transform));
		numberManager.leftTop = Shape("leftTop", -2.6f, 4.5f, panel.transform);
		numberManager.rightTop = Shape("rightTop", 2.6f, 4.5f, panel.transform);
		numberManager.rightBottom = Shape("rightBottom", 2.6f, -4.9f, panel.transform);
		numberManager.leftBottom = Shape("leftBottom", -2.6f, -4.9f, panel.transform);
		numberManager.pLevelIcon = Hidden(Shape("pLevelIcon", -0.4f, 3, panel.transform));
		numberManager.pLevelType0 = Hidden(Shape("pLevelType0", 0.4f, 3, panel.transform));
		numberManager.pLevelType1 = Hidden(Shape("pLevelType1", 0.2f, 3, panel.transform));
		numberManager.levelIcon = Shape("LevelIcon", -0.4f, 1);
		// Player.Show prints the level only while LevelType0 is shown.
		numberManager.levelType0 = Hidden(Shape("LevelType0", 0.4f, 1));
		numberManager.levelType1 = Hidden(Shape("LevelType1", 0.2f, 1));
		numberManager.winIcon = Hidden(Shape("WinIcon", 0, 1));
		numberManager.upNumObject = new GameObject("UpNum");
		// This makes five hidden renderers named after the parent plus 0 to 4, set 0.28 apart in
		// x.
		numberManager.upNumUnit = Units(numberManager.upNumObject);
		numberManager.upCoinObject = new GameObject("UpCoin");
		numberManager.upCoinUnit = Units(numberManager.upCoinObject);
	}

	static void Camera()
	{
		var camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent(typeof(UnityEngine.Camera));
		camera.AddComponent(typeof(GUILayer));
		var background = Shape("Background", 0, 0);
		// 640 by 1136 pixels at the stub's 100 per unit spans ±3.2 by ±5.68 units, the same box
		// Player.OnScreen checks.
		background.sprite = Blank("Background", 640, 1136);
		((MyCamera)camera.AddComponent(typeof(MyCamera))).bg = background;
	}

	static SpriteRenderer Fading()
	{
		var fading = Shape("Fading", 0, 0);
		fading.color = Color.black;
		return fading;
	}

	static SpriteRenderer[] Units(GameObject parent)
	{
		var units = new SpriteRenderer[5];
		for (var i = 0; i < 5; i++)
		{
			units[i] = Shape(parent.name + i, i * 0.28f, 0, parent.transform);
			units[i].enabled = false;
		}
		return units;
	}

	static SpriteRenderer Hidden(SpriteRenderer renderer)
	{
		renderer.gameObject.SetActive(false);
		return renderer;
	}

	static Component Probe(Transform parent, Type script, float x, float y)
	{
		var probe = new GameObject(script.Name);
		probe.transform.parent = parent;
		probe.transform.localPosition = new Vector2(x, y);
		var box = (BoxCollider2D)probe.AddComponent(typeof(BoxCollider2D));
		box.size = new Vector2(0.5f, 0.5f);
		// As a trigger, the probe is the side that Engine.Physics sends OnTriggerEnter2D to when a
		// collider begins to overlap it.
		box.isTrigger = true;
		// The script is added after the collider and is returned so the caller can set its parent
		// field.
		return probe.AddComponent(script);
	}

	/// <summary>A button: an object named after the handler it sends, with a renderer and a collider.</summary>
	static BoxCollider2D Button(string name, float x, float y, Transform parent)
	{
		var button = Shape(name, x, y, parent).gameObject;
		// A new BoxCollider2D is 1 by 1, the same size as the 100-pixel blank sprite.
		return (BoxCollider2D)button.AddComponent(typeof(BoxCollider2D));
	}

	/// <summary>An object with a SpriteRenderer showing a blank sprite named after it, at local (x, y).</summary>
	static SpriteRenderer Shape(string name, float x, float y, Transform parent = null)
	{
		var shape = new GameObject(name);
		shape.transform.parent = parent;
		shape.transform.localPosition = new Vector2(x, y);
		var renderer = (SpriteRenderer)shape.AddComponent(typeof(SpriteRenderer));
		renderer.sprite = Blank(name, 100, 100);
		return renderer;
	}

	static Sprite[] Sprites(string folder, int count)
	{
		var sprites = new Sprite[count];
		for (var i = 0; i < count; i++)
			sprites[i] = Blank(folder + "/" + i, 100, 100);
		return sprites;
	}

	static Sprite Blank(string name, int width, int height)
	{
		var sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}
}
