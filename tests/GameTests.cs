using System.IO;
using UnityEditor;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, builds the example's scene in it, runs one frame, and
/// drives the game with the stand-in's frame loop.
/// </summary>
public class GameTests
{
	ToborControler tobor;
	Golem golem;
	GSTRPG_UI_Main ui;

	public GameTests()
	{
		foreach (Object o in Object.FindObjectsOfType<Object>()) Object.Destroy(o);
		EditorApplication.isPlaying = true;
		Scene.Build();
		tobor = Scene.tobor;
		golem = new Golem(tobor);
		ui = GSTRPG_UI_Main._instance;
		Frames(1);
	}

	static void Frames(int n) { for (int i = 0; i < n; i++) PlayerLoop.Frame(0.02f); }

	static string Script(string init, string frame = "pass") =>
		$"class golem:\n def __init__(self, g):\n  self.g = g; {init}\n def Frame(self):\n  {frame}\n";

	// Feeds Tobor a scroll and waits the 1.5 s that he takes to eat it.
	ReadableThing Feed(string script)
	{
		ReadableThing scroll = Scene.Scroll(script);
		tobor.FeedScroll(scroll);
		Frames(76);
		return scroll;
	}

	[Fact]
	public void FedScrollIsEatenThenItsFrameRunsEveryFrame()
	{
		tobor.FeedScroll(Scene.Scroll(Script("self.n = 0", "self.n += 1")));
		Frames(70);
		Assert.False(tobor.awoken);
		Frames(6);
		Assert.True(tobor.awoken);
		int n = testScript.localEngine.Execute<int>("g.n", testScript.scope);
		Frames(3);
		Assert.Equal(n + 3, testScript.localEngine.Execute<int>("g.n", testScript.scope));
	}

	// A scroll that does not compile, and one whose golem throws as it is made.
	[Theory]
	[InlineData("(")]
	[InlineData("1/0")]
	public void FailingScrollHaltsToborAndDropsTheScroll(string init)
	{
		ReadableThing scroll = Feed(Script(init));
		Assert.False(tobor.awoken);
		Assert.True(tobor.GetComponent<NavMeshAgent>().isStopped);
		Assert.True(tobor.currentScroll == null);
		Assert.Equal(tobor.transform.position + Vector3.forward, scroll.transform.position);
		Assert.True(scroll.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void NextScrollStartsWithoutThePreviousDefinitions()
	{
		Feed(Script("pass") + "secret = 1\n");
		tobor.ShutDown();
		Feed(Script("pass"));
		Assert.True(testScript.scope.ContainsVariable("g"));
		Assert.False(testScript.scope.ContainsVariable("secret"));
	}

	[Fact]
	public void ExampleScrollDepositsFightsAndLeaves()
	{
		Scene.Play(File.ReadAllText(System.AppContext.BaseDirectory + "../../../../example/golem.py"));
		Assert.False(EditorApplication.isPlaying);
		Assert.Equal((1, 1), (ui.coinsSaved, ui.garbageCollected));
		Assert.True(Scene.enemy.health <= 0 && Scene.enemy == null);
	}

	[Fact]
	public void LookAroundSeesThingsWithinSevenAndAHalfUnits()
	{
		Scene.enemy.transform.position = new Vector3(0, 0, 7.49f);
		Assert.Equal(6, golem.LookAround().Count);
		Scene.enemy.transform.position = new Vector3(0, 0, 7.5f);
		Assert.DoesNotContain(Scene.enemy, golem.LookAround());
	}

	[Fact]
	public void GoesToPositionsAndItemsAgainAfterHalt()
	{
		golem.GoToPosition(new Vector3(0, 0, 1));
		golem.Halt();
		Frames(5);
		Assert.Equal(Vector3.zero, tobor.transform.position);
		golem.GoToPosition(new Vector3(0, 0, 1));
		Frames(15);
		Assert.Equal(new Vector3(0, 0, 1), tobor.transform.position);
		golem.Halt();
		golem.GoToItem(Scene.coin);
		Frames(30);
		Assert.Equal(Scene.coin.transform.position, tobor.transform.position);
	}

	[Fact]
	public void PicksUpOnlyWithinReachAndPutsDownInFront()
	{
		golem.PickUp(Scene.coin);
		Assert.True(tobor.heldItem == null);
		tobor.transform.position = Scene.coin.transform.position;
		golem.PickUp(Scene.coin);
		Assert.Equal(tobor.itemHoldSpot, Scene.coin.transform.parent);
		Assert.False(Scene.coin.GetComponent<Collider>().enabled);
		golem.PickUp(Scene.apple);
		Assert.True(tobor.heldItem == null && Scene.coin.GetComponent<Collider>().enabled);
		Assert.Equal(tobor.transform.position + Vector3.forward, Scene.coin.transform.position);
	}

	[Fact]
	public void AttackHitsTheEnemyInFrontOncePerCooldown()
	{
		golem.Attack();
		tobor.transform.position = Scene.enemy.transform.position - Vector3.forward;
		golem.Attack();
		Assert.Equal(10, Scene.enemy.health);
		Frames(51);
		golem.Attack();
		Assert.Equal(7, Scene.enemy.health);
		Scene.enemy.health = 3;
		Frames(51);
		golem.Attack();
		Assert.True(Scene.enemy == null);
	}

	[Fact]
	public void SpeakShowsTheMessage()
	{
		Feed(Script("g.Speak('Hello')"));
		Assert.Equal("Hello", tobor.tm.text);
	}

	[Fact]
	public void ReloadScriptRunsTheScriptAgain()
	{
		tobor.script = Script("g.Speak('reloaded')");
		tobor.ReloadScript = true;
		Frames(1);
		Assert.Equal("reloaded", tobor.tm.text);
	}

	[Fact]
	public void InteractFiresEveryTimeButItsSoundDoesNotOverlap()
	{
		int fired = 0;
		Scene.bank.onInteract.AddListener(() => fired++);
		AudioSource aud = Scene.bank.GetComponent<AudioSource>();
		Scene.bank.Interact();
		aud.pitch = 0;
		Scene.bank.Interact();
		Assert.Equal((2, 0f), (fired, aud.pitch));
		Frames(26);
		Scene.bank.Interact();
		Assert.NotEqual(0f, aud.pitch);
	}

	[Fact]
	public void DepositCountsGoldInThePinkBinAndRottenInTheCanOnly()
	{
		Scene.bank.DepositItem(Scene.apple);
		Scene.can.DepositItem(Scene.coin);
		Assert.Equal((0, 0), (ui.coinsSaved, ui.garbageCollected));
		Scene.bank.DepositItem(Scene.Thing<Item>("item", 0, 0, "gold"));
		Scene.can.DepositItem(Scene.Thing<Item>("item", 0, 0, "rotten"));
		Assert.Equal((1, 1), (ui.coinsSaved, ui.garbageCollected));
		Scene.bank.description.Add("can");
		Scene.bank.DepositItem(Scene.Thing<Item>("item", 0, 0, "gold", "rotten"));
		Assert.Equal((2, 1), (ui.coinsSaved, ui.garbageCollected));
	}

	[Fact]
	public void DepositedItemHoldsSinksAndIsDestroyedOrReplaced()
	{
		Scene.can.DepositItem(Scene.apple);
		Frames(20);
		Assert.Equal(Scene.can.transform.position + Vector3.up, Scene.apple.transform.position);
		Frames(25);
		Assert.InRange(Scene.apple.transform.position.y, 0.01f, 0.99f);
		Frames(31);
		Assert.True(Scene.apple == null);
		Scene.can.DepositItem(Scene.coin);
		Scene.can.DepositItem(Scene.Thing<Item>("item", 0, 0));
		Assert.True(Scene.coin == null);
	}

	[Fact]
	public void TestDepositIsDepositedOnTheNextFrame()
	{
		Scene.bank.testDeposit = Scene.coin;
		Scene.bank.test = true;
		Frames(1);
		Assert.Equal(1, ui.coinsSaved);
	}

	[Fact]
	public void ExitEndsPlay()
	{
		Scene.exit.Interact();
		Assert.False(EditorApplication.isPlaying);
	}
}
