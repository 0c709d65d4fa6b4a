/*
 * Drives the battle screen through server answers and checks what it shows: unit counts and the
 * two scores are read as displayed text, icons by sprite path, and the summary as the one popup on
 * the UI canvas. A test either opens the game on battle.php, or opens it on before_battle.php,
 * calls arrive and times the play from that moment with Engine.run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using Xunit;
using static game;

public class battle_tests
{
	static battleClasses.battleManager battle(game g) { return g.layout.battleCanvas.GetComponent<battleClasses.battleManager>(); }
	/// <summary>
	/// One text per entry of unitPointer, in that list's order, which the expected arrays follow.
	/// </summary>
	static string[] counts(game g) { return battle(g).unitPointer.Select(u => text(u.GetComponent<directorSimpleContent>().textObject)).ToArray(); }
	static string[] scores(game g)
	{
		var bar = battle(g).score_bar.GetComponent<directorSimpleContent>();
		return new[] { text(bar.textObject), text(bar.textObject2) };
	}
	// the battle answer arrives and is laid out, and no game time has passed
	static void arrive(game g)
	{
		vault.data.watcherObject.GetComponent<talkToServer>().downloadUrl("battle.php");
		Engine.frame();
	}

	[Fact]
	public void a_battle_plays_its_actions_to_the_summary_and_close_hides_it()
	{
		using (var g = new game("battle.php"))
		{
			Assert.True(g.layout.battleCanvas.activeSelf);
			Assert.False(vault.data.loadingIndicator.activeSelf);
			Assert.Equal(new[] { "90", "40", "70", "50" }, counts(g));
			Assert.Equal(new[] { "23", "37" }, scores(g));
			// Resources.Load names each sprite after its load path, so the path identifies the
			// icon.
			Assert.Equal("images/icons/champions/champion_orc", sprite(battle(g).general_top.GetComponent<directorSimpleContent>().iconObject));
			Assert.Equal("images/icons/units/unit_003", sprite(battle(g).unitPointer[2].GetComponent<directorSimpleContent>().iconObject));
			// Single also asserts that exactly one summary popup is open.
			var summary = g.layout.uiCanvas.GetComponentsInChildren<directorPopupMessage>().Single();
			Assert.Equal("The field is yours", text(child<directorSimpleContent>(summary.msg_tile).textObject2));
			Assert.True(battle(g).shadowObject.activeSelf);
			var bar = battle(g).score_bar.GetComponent<directorSimpleContent>();
			Assert.Equal("Back", text(bar.buttonObject2.GetComponent<directorSimpleContent>().textObject));
			g.click(bar.buttonObject);
			Assert.Equal("/battle_close.php", g.sent);
			Assert.False(g.layout.battleCanvas.activeSelf);
		}
	}

	[Fact]
	public void actions_parse_into_attacks_tramples_on_the_attackers_far_side_and_direct_losses()
	{
		using (var g = new game("before_battle.php"))
		{
			arrive(g);
			var actions = battle(g).action;
			// Each expected array lists one value per action, in the order the actions were
			// parsed.
			Assert.Equal(new[] { 1, 1, 1, 3, 1 }, actions.Select(a => a.actionType));
			Assert.Equal(new[] { 2, 0, 3, 1, 1 }, actions.Select(a => a.sourceId));
			Assert.Equal(new[] { 2, 3 }, actions[1].targets);
			Assert.Equal(new[] { 25, 10 }, actions[1].losses);
			Assert.Equal(new[] { 0, 0, 1, 0, 2 }, actions.Select(a => a.trample_marker));
			Assert.Equal(new[] { 15, 10, 20, 0, 5 }, actions.Select(a => a.score));
		}
	}

	[Fact]
	public void the_first_attack_waits_for_the_effect_icons_to_come_in()
	{
		using (var g = new game("before_battle.php"))
		{
			arrive(g);
			Assert.Equal(0.6f, battle(g).effectSpawnDelay, 3);
			// At 0.5 s the first count is still 120 because the attack waits out the 0.6 s delay;
			// by 1.5 s in all it has fallen to 90.
			Engine.run(0.5f);
			Assert.Equal("120", counts(g)[0]);
			Engine.run(1);
			Assert.Equal("90", counts(g)[0]);
		}
	}

	[Fact]
	public void skip_shows_the_summary_at_once_and_plays_no_further_action()
	{
		using (var g = new game("before_battle.php"))
		{
			arrive(g);
			// By 0.1 s the first attack has started but, as the timing test shows, no count has
			// changed yet.
			Engine.run(0.1f);
			var bar = battle(g).score_bar.GetComponent<directorSimpleContent>();
			bar.buttonObject2.GetComponent<Button>().onClick.Invoke();
			Assert.Single(g.layout.uiCanvas.GetComponentsInChildren<directorPopupMessage>());
			Engine.settle();
			// the attack under way still lands; the actions after it never start
			Assert.Equal(1, battle(g).nextStep);
			Assert.Equal(new[] { "90", "80", "100", "60" }, counts(g));
			Assert.Equal(new[] { "8", "17" }, scores(g));
		}
	}

	[Fact]
	public void a_battle_without_both_champions_icons_shows_the_red_shadow_for_both()
	{
		using (var g = new game("battle_nochamp.php"))
		{
			Assert.Equal("images/background/shadow_red", sprite(battle(g).general_top.GetComponent<directorSimpleContent>().iconObject));
			Assert.Equal("images/background/shadow_red", sprite(battle(g).general_bottom.GetComponent<directorSimpleContent>().iconObject));
		}
	}
}
