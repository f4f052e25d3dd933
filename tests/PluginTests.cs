// The plug-in's jobs, run as the example runs them: the plug-ins loaded by the host, then a player
// who picks cards, blocks, and lets frames pass, and the game mode's hooks.
using System.Linq;
using BepInEx;
using ClassesManagerReborn;
using ClassesManagerReborn.Util;
using Crackhead_Mod;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's scene is one for the whole run, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new instance, so each test plays with a fresh player. Earlier players and their
/// bullets stay in the shared scene.
/// </summary>
public class PluginTests
{
	private readonly Player player = Host.NewPlayer();

	static PluginTests()
	{
		// Runs once, before the first test, so the cards and ClassesRegistry.Registered are built
		// once and shared by every test.
		Host.LoadPlugins(typeof(Crackhead.Crackhead).Assembly, typeof(BaseUnityPlugin).Assembly);
	}

	private void Pick(params string[] titles)
	{
		foreach (var title in titles)
		{
			// Step returns "no card has that title" for an unknown title, so a misspelled title
			// fails here and is not skipped silently.
			Assert.DoesNotContain("no card", Host.Step(player, title));
		}
	}

	/// <summary>
	/// Counts only components from the plug-in's assembly, so the player's own parts never count as
	/// effects.
	/// </summary>
	private string[] Effects() => player.gameObject.GetComponents<MonoBehaviour>()
		.Where(effect => effect.GetType().Assembly == typeof(Crackhead.Crackhead).Assembly).Select(effect => effect.GetType().Name).ToArray();

	private Gun HeldGun => player.GetComponent<Holding>().holdable.GetComponent<Gun>();

	[Fact]
	public void LoadingBuildsTheThreeCardsAsTheirClassesSetThemUp()
	{
		Assert.NotNull(Crackhead.Crackhead.instance);
		var cards = new[] { "Crackhead", "Meth", "This. is not Meth" }.Select(Host.Card).ToArray();
		// Names follow BuildCard's "__" + mod name + "__" + title.
		Assert.Equal(new[] { "__CH__Crackhead", "__CH__Meth", "__CH__This. is not Meth" }, cards.Select(card => card.gameObject.name));
		Assert.Equal(new[] { CardThemeColor.CardThemeColorType.MagicPink, CardThemeColor.CardThemeColorType.DefensiveBlue,
			CardThemeColor.CardThemeColorType.DestructiveRed }, cards.Select(card => card.colorTheme));
		Assert.Equal("Literally just Meth.", cards[1].cardDescription);
		Assert.Equal(new[] { "-25%", "+3s" }, new[] { cards[0].cardStats[0].amount, cards[2].cardStats[1].amount });
		Assert.Equal(new[] { false, true, false }, cards.Select(card => card.allowMultiple));
		Assert.Equal(new[] { null, "Crackhead", "Crackhead" }, cards.Select(card => card.GetComponent<ClassNameMono>().className));
		Assert.Equal(new[] { 0.75f, 1, 1 }, cards.Select(card => card.GetComponent<CharacterStatModifiers>().health));
		Assert.Equal(new[] { 1f, 2, 1 }, cards.Select(card => card.GetComponent<Gun>().damage));
	}

	[Fact]
	public void TheClassRegistersItsCardsAndThePillsOnceTheCardsAreBuilt()
	{
		// The order is the class entry first, then its two cards, then the three pills, each
		// requiring the entry card.
		Assert.Equal(new[]
			{
				"Crackhead Entry", "Meth Card Crackhead", "This. is not Meth Card Crackhead", "Painkillers Card Crackhead",
				"Stimulants Card Crackhead", "Black Tar Heroin Card Crackhead"
			},
			ClassesRegistry.Registered.Select(entry => $"{entry.card.cardName} {entry.type} {entry.requirement?.cardName}".Trim()));
	}

	[Fact]
	public void CrackheadCutsMaxHealthAndEachPillPickedAfterItAddsTwenty()
	{
		Pick("Stimulants", "Crackhead");
		// Stimulants picked before Crackhead adds nothing. Crackhead's health multiplier of 0.75
		// gives 100 × 0.75 = 75.
		Assert.Equal(75, player.data.maxHealth);
		Pick("Painkillers", "Painkillers");
		// Each Painkillers picked after Crackhead adds 20: 75 + 20 + 20 = 115.
		Assert.Equal(115, player.data.maxHealth);
		Pick("Meth");
		Assert.Equal(115, player.data.maxHealth);
		Pick("Black Tar Heroin");
		Assert.Equal(135, player.data.maxHealth);
	}

	[Fact]
	public void MethDoublesDamageEachTimeAndDrainsHealthWhileAliveUntilZero()
	{
		Pick("Meth", "Meth");
		// Meth's gun damage of 2 multiplies the held gun on each pick: 1 × 2 × 2 = 4.
		Assert.Equal(4, HeldGun.damage);
		Assert.Single(Effects(), "MethMono");
		var health = player.data.health;
		Host.RunSeconds(3);
		// Three seconds is 150 frames at 0.02 s, expected to drain about 10 health.
		Assert.InRange(health - player.data.health, 9, 11);
		player.data.health = 2;
		Host.RunSeconds(1);
		// The drain stops at zero and does not go below it.
		Assert.Equal(0, player.data.health);
		player.data.health = 50;
		player.data.dead = true;
		Host.RunSeconds(1);
		Assert.Equal(50, player.data.health);
	}

	[Fact]
	public void NotMethBlocksFireOneExplosiveBulletAndEchoesNone()
	{
		Pick("This. is not Meth");
		Assert.Equal(3, player.GetComponent<Block>().cdAdd);
		Assert.Equal(1.66f, player.GetComponent<CharacterStatModifiers>().movementSpeed);
		var before = Object.FindObjectsOfType<ProjectileHit>();
		Host.Step(player, "echo");
		Host.Step(player, "block");
		Host.RunSeconds(1);
		// Except(before) leaves only bullets from this test. The echo makes none and the block
		// makes one.
		var bullet = Assert.Single(Object.FindObjectsOfType<ProjectileHit>().Except(before));
		Assert.Equal((5, 0.1f, 10, 9), (bullet.damage, bullet.size, bullet.explosion.force, bullet.explosion.range));
		// The bullet's explosion lacks RemoveAfterSeconds and has force 10, while the loaded
		// prefab still has both as before. So the plug-in changed a copy, not the prefab.
		Assert.Null(bullet.explosion.GetComponent<RemoveAfterSeconds>());
		var prefab = ((GameObject)Resources.Load("0 cards/Explosive bullet")).GetComponent<Gun>().objectsToSpawn[0].effect;
		Assert.NotNull(prefab.GetComponent<RemoveAfterSeconds>());
		Assert.NotEqual(10, prefab.GetComponent<Explosion>().force);
	}

	[Theory]
	[InlineData("start")]
	[InlineData("end")]
	public void AGameStartingOrEndingRemovesEveryPlayersEffects(string hook)
	{
		// A second player shows that the hook clears effects on every player, not only the one
		// stepping.
		var other = Host.NewPlayer();
		Host.Step(other, "Meth");
		Pick("Crackhead", "Meth", "This. is not Meth");
		player.gameObject.AddComponent<SpawnBulletsEffect>().SetGun(HeldGun);
		Host.Step(player, hook);
		Assert.Empty(Effects());
		Assert.DoesNotContain(other.gameObject.GetComponents<MonoBehaviour>(), effect => effect.GetType().Name == "MethMono");
		// The 1.66 speed from "This. is not Meth" is undone.
		Assert.Equal(1, player.GetComponent<CharacterStatModifiers>().movementSpeed);
		var (health, bullets) = (player.data.health, Object.FindObjectsOfType<ProjectileHit>().Length);
		Host.RunSeconds(2);
		Pick("Stimulants");
		Host.Step(player, "block");
		// After the hook, two seconds drain no health, Stimulants adds no 20 to the 75, and a
		// block fires no bullet.
		Assert.Equal((health, 75, bullets), (player.data.health, player.data.maxHealth, Object.FindObjectsOfType<ProjectileHit>().Length));
	}
}
