// The scenes that Unity would load from scene files, built in their plainest working form: the
// objects the scripts look up by name or tag or are wired with, and blank, named art and sound.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each static method below builds one scene's objects in code; Register pairs them with scene
/// names, and Host.Start calls it before loading MainMenuScene.
/// </summary>
static class Scenes
{
	/// <summary>
	/// Item appends each item's short id to this prefix to form its SKU.
	/// </summary>
	const string Sku = "com.welverio.forcechicken.";
	/// <summary>
	/// CharacterShop reads Animals and Prices by the same index, so both must keep the same length
	/// and order; this order also sets the order of the animal sounds and of the game characters.
	/// </summary>
	static readonly string[] Animals = { "Chicken", "Dog", "Cat", "Goat", "Bull", "Monkey", "Unicorn" };
	static readonly int[] Prices = { 0, 100, 200, 300, 500, 750, 1000 };
	/// <summary>
	/// Each name becomes one achievement whose Android id puts "achievement_" in front, e.g.
	/// UnlockDog gives achievement_UnlockDog.
	/// </summary>
	static readonly string[] Achievements = { "UnlockDog", "UnlockCat", "UnlockGoat", "UnlockBull", "UnlockMonkey", "UnlockUnicorn",
		"Score20points", "Score50points", "Score100points", "Play5games", "Play10games", "Play50games", "Play100games" };

	public static void Register()
	{
		Runtime.RegisterScene("MainMenuScene", MainMenu);
		Runtime.RegisterScene("CharacterShop", CharacterShop);
		Runtime.RegisterScene("CoinShop", CoinShop);
		Runtime.RegisterScene("GameScene", Game);
		Runtime.RegisterScene("GameOverScene", GameOver);
	}

	static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		// Parent first, then position: Transform.position is a world position stored relative to
		// the parent, so x and y stay world coordinates; Digit2 made at (0.5, 4) under Digits at
		// (0, 4) keeps local (0.5, 0).
		g.transform.SetParent(parent);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static Text Label(string name, string text = "", Transform parent = null)
	{
		Text label = Make(name, 0, 0, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Art(GameObject g, string sprite)
	{
		g.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		return g;
	}

	/// <summary>
	/// Trigger is true for the ground and coin and false for the tile and characters.
	/// </summary>
	static void Box(GameObject g, float width, float height, bool trigger)
	{
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	static StoreItem Item(string name, string sku, bool consumable)
	{
		return new StoreItem { itemName = name, itemSKU = Sku + sku, itemPrice = "0.99", isConsumeable = consumable };
	}

	/// <summary>The menu, and the kept objects: made with it on every load, as in Unity; later copies remove themselves.</summary>
	static void MainMenu()
	{
		GameObject analytics = Make("GAv3", tag: "google");
		analytics.AddComponent<GoogleAnalyticsV3>();
		IxreLix lix = Make("IxreLix").AddComponent<IxreLix>();
		lix.googleAnalytics = Runtime.MakePrefab(analytics);
		lix.Base64EncodedPublicKey = "";
		lix.EnablePlayGameServices = lix.AutoLoginPlayGameServices = true;
		lix.InappItems = new[] { Item("CoinPack1", "coinpack1", true), Item("CoinPack2", "coinpack2", true), Item("CoinPack3", "coinpack3", true),
			Item("CoinPack4", "coinpack4", true), Item("RemoveAds", "removeads", false) };
		lix.iOSLeaderboardID = lix.AndroidLeaderboardID = "best_score";
		lix.Achievements = Achievements.Select(a => new TeensyAchievement { Name = a, iOSID = a, androidID = "achievement_" + a, points = "10" }).ToArray();

		AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
		// Two AudioSource components on one object, one per field, so each keeps its own clip,
		// loop flag and volume.
		audio.MyAudioSource = audio.gameObject.AddComponent<AudioSource>();
		audio.BGM = audio.gameObject.AddComponent<AudioSource>();
		audio.ButtonClick = new AudioClip("ButtonClick");
		audio.GameOverSound = new AudioClip("GameOver");
		audio.BGSound = new AudioClip("Music");
		audio.CoinSound = new AudioClip("Coin");
		audio.JumpSound = new AudioClip("Jump");
		audio.ChickenSound = new AudioClip("ChickenSound");
		// One clip per animal in Animals order, so SoundArr[2] is CatSound.
		audio.SoundArr.AddRange(Animals.Select(a => new AudioClip(a + "Sound")));
		Make("SharedData").AddComponent<SharedData>();

		MainMenuController menu = Make("MainMenu").AddComponent<MainMenuController>();
		menu.SoundOn = new Sprite("SoundOn");
		menu.SoundOff = new Sprite("SoundOff");
		GameObject sound = Make("SoundButton");
		sound.AddComponent<Image>().sprite = menu.SoundOn;
		menu.SoundBtn = sound.AddComponent<Button>();
		Label("BestScore");
		Label("CoinText");
	}

	static void CharacterShop()
	{
		CharacterManager shop = Make("CharacterManager").AddComponent<CharacterManager>();
		shop.CoinLabel = Label("CoinText");
		shop.ButtonParent = Make("ButtonParent").transform;
		// All five lists grow at the same index for each animal: for i = 4 that is the Bull
		// sprites, price 500 and button Character5 at (4, 0).
		for (int i = 0; i < Animals.Length; i++)
		{
			shop.LockedSprites.Add(new Sprite(Animals[i] + "Locked"));
			shop.NormalSprites.Add(new Sprite(Animals[i] + "Owned"));
			shop.SelectedSprites.Add(new Sprite(Animals[i] + "Selected"));
			shop.PriceArr.Add(Prices[i]);
			GameObject button = Make("Character" + (i + 1), i, 0, shop.ButtonParent);
			button.AddComponent<Image>();
			shop.ButtonArr.Add(button.AddComponent<Button>());
			// Icon and price label are the button's children; the icon is made at the button's
			// world position, so its local offset is zero.
			Make(Animals[i] + "Icon", i, 0, button.transform).AddComponent<Image>().sprite = new Sprite(Animals[i]);
			Label(Animals[i] + "Price", Prices[i].ToString(), button.transform);
		}
	}

	static void CoinShop()
	{
		Make("CoinsManager").AddComponent<CoinsManager>().CoinLabel = Label("CoinText");
	}

	/// <summary>Tiles step 1.5 left and 0.75 down from (0, 0); a character stands 1 above its tile, a coin 1.64.</summary>
	static void Game()
	{
		GameObject camParent = Make("CamParent");
		CamParentScript backgrounds = camParent.AddComponent<CamParentScript>();
		Make("Main Camera", 0, 0, camParent.transform, "MainCamera").AddComponent<Camera>();
		// Camera and ground are children of CamParent and move with it; the ground is a 40-wide
		// trigger, 5 below it.
		Box(Make("Ground", 0, -5, camParent.transform, "Ground"), 40, 1, true);
		backgrounds.LowerBG1 = Art(Make("LowerBG1", 0, -5), "LowerBG");
		// Each pair's second copy sits (-87.57, -44.08) from its first, the same offset for lower
		// and upper; neither is under CamParent.
		backgrounds.LowerBG2 = Art(Make("LowerBG2", -87.57f, -49.08f), "LowerBG");
		backgrounds.UpperBG1 = Art(Make("UpperBG1", 0, 5), "UpperBG");
		backgrounds.UpperBG2 = Art(Make("UpperBG2", -87.57f, -39.08f), "UpperBG");

		GameObject digits = Make("Digits", 0, 4);
		digits.AddComponent<DigitParentScript>().CameraParent = camParent.transform;
		ScoreManager score = Make("ScoreManager").AddComponent<ScoreManager>();
		score.DigitsArr = new GameObject[3];
		// Three digits 0.5 apart under Digits; only the first starts active, showing Digit0.
		for (int i = 0; i < 3; i++)
		{
			score.DigitsArr[i] = Art(Make("Digit" + (i + 1), i * 0.5f, 4, digits.transform), "Digit0");
			score.DigitsArr[i].SetActive(i == 0);
		}
		// numbers[n] is the sprite named Digit plus n, so S7 gets Digit7.
		Sprite[] numbers = Enumerable.Range(0, 10).Select(n => new Sprite("Digit" + n)).ToArray();
		score.S0 = numbers[0];
		score.S1 = numbers[1];
		score.S2 = numbers[2];
		score.S3 = numbers[3];
		score.S4 = numbers[4];
		score.S5 = numbers[5];
		score.S6 = numbers[6];
		score.S7 = numbers[7];
		score.S8 = numbers[8];
		score.S9 = numbers[9];

		TilesManager tiles = Make("Tiles Parent").AddComponent<TilesManager>();
		// The tile is built as a plain object with the BrownTile sprite and a solid 1.4 by 0.5
		// box, then handed to MakePrefab as the tile template.
		GameObject tile = Art(Make("Tile", tag: "Tile"), "BrownTile");
		Tile tileScript = tile.AddComponent<Tile>();
		tileScript.GreenTile = new Sprite("GreenTile");
		tileScript.BrownTile = new Sprite("BrownTile");
		Box(tile, 1.4f, 0.5f, false);
		tiles.TilePrefab = Runtime.MakePrefab(tile);
		// The label prefab is made before the coin, whose script holds it; the coin then becomes
		// the coin prefab with a 0.8 by 3 trigger box.
		GameObject label = Art(Make("CoinLabel"), "PlusOne");
		label.AddComponent<CoinLabelScript>();
		GameObject coin = Art(Make("Coin"), "Coin");
		coin.AddComponent<CoinScript>().CoinLabelPrefab = Runtime.MakePrefab(label);
		Box(coin, 0.8f, 3, true);
		tiles.coinPrefab = Runtime.MakePrefab(coin);
		tiles.previousTile = Make("PreviousTile");

		Make("MyCollider");
		Art(Make("Cloud", 3, 3), "Cloud").AddComponent<ObjectsMove>();
		PlayerSelector selector = Make("PlayerSelector").AddComponent<PlayerSelector>();
		selector.Tutorial = Art(Make("Tutorial", 0, 3), "Tutorial");
		foreach (string animal in Animals)
		{
			// Every character starts inactive at (0, 1), tagged Player, with no gravity, a solid
			// 0.8 by 1 box and an Animator; Characters keeps Animals order, matching the shop's
			// indexes.
			GameObject character = Art(Make(animal, 0, 1, null, "Player"), animal);
			character.SetActive(false);
			character.AddComponent<PlayerManager>().CamParent = camParent;
			character.AddComponent<Rigidbody2D>().gravityScale = 0;
			Box(character, 0.8f, 1, false);
			character.AddComponent<Animator>();
			selector.Characters.Add(character);
		}
	}

	static void GameOver()
	{
		Make("GameOver").AddComponent<GameOverController>();
		Label("BestScore");
		Label("Score");
	}
}
