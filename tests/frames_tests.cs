/*
 * Drives the whole game against locally served pages and checks that content frames built from the
 * kingdom, building, army and barracks pages show the right text, sprites and bar offsets, and
 * that their buttons send the expected links. Each test opens a fresh game on one page and finds
 * frames through g.frames, which is ordered top first, or through g.frame<T>. It then sets inputs
 * or sliders directly, clicks through g.click and reads the last request from g.sent. Some tests
 * load a second page into the same game with g.go to check that an answer updates objects already
 * on screen.
 */
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using Xunit;
using static game;

public class frames_tests
{
	[Fact]
	public void kingdom_frames_are_shown_and_their_buttons_send_their_links()
	{
		// The game starts a server on a free loopback port and builds the scene on the named page,
		// and disposing it stops that server, so every test wraps its game in using.
		using (var g = new game("kingdom_frames.php"))
		{
			Assert.Equal("Ashford", text(g.frame<directorContentHead>(0).text1_1));
			Assert.Equal("images/icons/champions/champion_human", sprite(g.frame<directorContentHead>(0).head_frame_icon));
			Assert.Equal("Welcome back, my lord.", text(g.frame<directorContentHead>(1).head_frame_text));
			// The first small frame whose icon2 is active and has an override sprite is taken. The
			// bare s && s.icon2 checks use Unity's object truthiness, which also skips frames that
			// have no directorSmallFrame.
			var events = g.frames.Select(f => f.GetComponent<directorSmallFrame>()).First(s => s && s.icon2 && s.icon2.activeSelf && s.icon2.GetComponent<Image>().overrideSprite);
			Assert.Equal("images/background/shadow_blue", sprite(events.icon2));
			g.click(events.button1);
			Assert.Equal("/events.php?e=4", g.sent);

			var land = g.frames.Select(f => f.GetComponent<directorContentFrame>()).First(f => f && text(f.frame_title) == "Buy land");
			land.input_field.GetComponent<InputField>().text = "25";
			g.click(land.frame_button_2);
			Assert.Equal("/buyland.php?b=1&n=25", g.sent);
			// Once the link is sent the button is expected to be disabled, so a second g.click on
			// it would fail the harness's clickability assertion.
			Assert.False(land.frame_button_2.GetComponent<Button>().enabled);

			var zone = g.frames.Last().GetComponent<directorContentFrame>();
			// The bar's fill shows as a negative right offset, and the precision argument 3 rounds
			// both values to three decimals before comparing.
			Assert.Equal(-258, zone.progress_bar.GetComponent<RectTransform>().offsetMax.x, 3);
			Assert.Equal("images/interface/border_brown", sprite(zone.icon_border));
			g.click(zone.frame_button_1);
			Assert.Equal("/zone.php?z=3", g.sent);
		}
	}

	[Fact]
	public void building_frames_send_their_links_with_the_typed_and_slid_values()
	{
		using (var g = new game("buildings.php"))
		{
			// Frames are picked by their place from the top, so adding or removing a frame in the
			// page shifts every index below it.
			var building = g.frames[2].GetComponent<directorContentFrame>();
			Assert.Equal("images/icons/buildings/barracks", sprite(building.frame_icon));
			Assert.Equal(-172, building.progress_bar.GetComponent<RectTransform>().offsetMax.x, 3);
			g.click(building.frame_button_1);
			Assert.Equal("/buildings.php?b=3", g.sent);

			var miners = g.frames[4].GetComponent<directorContentFrame>();
			// Setting the slider alone must rewrite the linked input field, with no click in
			// between, and the link sent afterwards carries that same 10 as n.
			miners.slider.GetComponent<Slider>().value = 0.125f;
			Assert.Equal("10", miners.input_field.GetComponent<InputField>().text);
			g.click(miners.frame_button_2);
			Assert.Equal("/profession.php?p=2&c=1&n=10", g.sent);

			var farmers = g.frames[5].GetComponent<directorContentFrame>();
			farmers.input_field.GetComponent<InputField>().text = "15";
			g.click(farmers.frame_button_1);
			Assert.Equal("/profession.php?p=1&h=1&n=15", g.sent);

			var turn = g.frames[7].GetComponent<directorContentRL>();
			g.click(turn.gameObject.GetComponentsInChildren<directorContentRLRow>()[4].row_icon);
			Assert.Equal("/endturn.php?a=5", g.sent);

			var vaultFrame = g.frames[11].GetComponent<directorContentRL>();
			vaultFrame.slider.GetComponent<Slider>().value = 0.25f;
			g.click(vaultFrame.button3);
			Assert.Equal("/vault.php?n=1250", g.sent);
			Assert.Equal("images/interface/button_hod_green", sprite(vaultFrame.button1));

			var temple = g.frames[12].GetComponent<directorContentFrame>();
			g.click(temple.frame_button_2);
			Assert.Equal("/temple.php?b=2", g.sent);

			// a phone set to German reads the server's decimal points all the same
			CultureInfo culture = CultureInfo.CurrentCulture;
			// The culture is saved first and restored in finally. Tests run one at a time in the
			// same process, so a leftover de-DE would change number parsing in later tests.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				// The page is loaded again after the switch, because frames built earlier parsed
				// their numbers under the old culture.
				g.go("buildings.php");
				var gold = g.frames[9].GetComponent<directorContentFrame>().input_field.GetComponent<directorSimpleContent>();
				Assert.Equal(0.62f, gold.iconObject.GetComponent<Image>().fillAmount);
			}
			finally { CultureInfo.CurrentCulture = culture; }
		}
	}

	[Fact]
	public void an_action_moves_units_in_the_army_grid_that_pointer_one_holds()
	{
		using (var g = new game("army.php"))
		{
			var army = g.frame<armyClasses.armyManager>(0);
			// Loading army.php leaves the army grid in objectPointer1. The move answer updates
			// that same grid, which is why the army reference taken before g.go still shows the
			// new values.
			Assert.Same(army.gameObject, vault.data.objectPointer1);
			g.go("army_move.php");
			var cell = army.melee2.GetComponent<directorSimpleContent>();
			Assert.Equal("60", text(cell.iconObject3.GetComponent<directorSimpleContent>().textObject));
			Assert.Equal("Lvl 2", text(cell.textObject));
			// objectPointer2 holds the army total's text, which the move answer also rewrites in
			// place.
			Assert.Equal("Army: 195", text(vault.data.objectPointer2.GetComponent<directorSimpleContent>().textObject));
		}
	}

	[Fact]
	public void army_cells_show_units_open_slots_and_empty_sockets_with_their_links()
	{
		using (var g = new game("army.php"))
		{
			var army = g.frame<armyClasses.armyManager>(0);
			var unit = army.melee1.GetComponent<directorSimpleContent>();
			Assert.Equal("images/icons/units/unit_001", sprite(unit.iconObject));
			Assert.Equal("images/interface/border_brown", sprite(unit.iconObject2));
			Assert.Equal("120", text(unit.iconObject3.GetComponent<directorSimpleContent>().textObject));
			g.click(unit.buttonObject);
			Assert.Equal("/army_manage.php?a=move&p=1", g.sent);

			var open = army.melee4.GetComponent<directorSimpleContent>();
			Assert.Equal("images/interface/unit_question", sprite(open.iconObject));
			Assert.False(open.textObject.activeSelf);
			Assert.False(open.iconObject3.activeSelf);
			g.click(open.buttonObject);
			Assert.Equal("/army_manage.php?a=hire&p1=4", g.sent);

			var empty = army.melee3.GetComponent<directorSimpleContent>();
			Assert.False(empty.iconObject.activeSelf);
			Assert.Equal("images/interface/unit_socket", sprite(empty.iconObject2));
			// Clicking an empty socket must send nothing, so the request count is compared before
			// and after; g.sent would still show the previous link.
			int seen = g.server.requests.Count;
			g.click(empty.buttonObject);
			Assert.Equal(seen, g.server.requests.Count);
			Assert.Equal(20 * 20 + 20, army.GetComponent<recycleGameObject>().height);
		}
	}

	[Fact]
	public void frames_stack_by_their_holders_height_or_else_the_height_layout_gives_them()
	{
		using (var g = new game("kingdom_frames.php"))
		{
			var frames = g.frames;
			// heads report 200, the three plain frames have no holder height and take layoutManager's 42
			Assert.Equal(200, frames[0].GetComponent<recycleGameObject>().height);
			Assert.Equal(0, frames[3].GetComponent<destroyer>().height);
			// The loop compares frames 3 to 6 in pairs, so the page must show at least seven
			// frames. Each gap is the frame's 42 plus the 10 between frames.
			for (int i = 3; i < 6; i++) Assert.Equal(42 + 10, frames[i].transform.position.y - frames[i + 1].transform.position.y);
			Assert.Equal(200 + 10, frames[0].transform.position.y - frames[1].transform.position.y);
		}
	}

	[Fact]
	public void research_progress_fills_its_bar_and_a_progress_that_is_not_a_number_leaves_it_empty()
	{
		using (var g = new game("buildings.php"))
		{
			var farms = g.frame<directorContentRL>(0);
			Assert.Equal(-125, farms.progress_bar.GetComponent<RectTransform>().offsetMax.x);
			Assert.Equal(-400, farms.progress_bar2.GetComponent<RectTransform>().offsetMax.x);
			var mines = g.frame<directorContentRL>(1);
			// The non-number row gives -500 on both bars, which makes -500 the empty offset. By
			// that measure the farms bar at -125 is fuller than its second bar at -400.
			Assert.Equal(-500, mines.progress_bar.GetComponent<RectTransform>().offsetMax.x);
			Assert.Equal(-500, mines.progress_bar2.GetComponent<RectTransform>().offsetMax.x);
			Assert.Equal("Quarry", text(mines.text2));
		}
	}

	[Fact]
	public void a_unit_frame_trains_the_slid_number_and_a_disabled_unit_shows_its_shadow()
	{
		using (var g = new game("barracks.php"))
		{
			var archers = g.frame<directorContentFrame>(0);
			Assert.Equal("images/interface/icon-bow", sprite(archers.frame_icon2));
			Assert.Equal(2, archers.gameObject.GetComponentsInChildren<TextMeshProUGUI>().Count(t => t.gameObject.name.StartsWith("row")));
			// The train button starts hidden and g.click fails on an inactive button, so moving
			// the slider must be what makes it clickable.
			Assert.False(archers.frame_button_2.activeSelf);
			archers.slider.GetComponent<Slider>().value = 0.2f;
			g.click(archers.frame_button_2);
			Assert.Equal("/barracks.php?u=2&c=1&n=20", g.sent);
			var catapult = g.frame<directorContentFrame>(1);
			Assert.True(catapult.disabled_shadow.activeSelf);
			Assert.Equal("images/interface/icon-race-engine-big", sprite(catapult.frame_icon3));
			var knights = g.frame<directorContentFrame>(2);
			knights.input_field.GetComponent<InputField>().text = "7";
			g.click(knights.frame_button_1);
			// The knights frame's first button sends the typed count to upkeep.php rather than to
			// barracks.php.
			Assert.Equal("/upkeep.php?u=4&n=7", g.sent);
		}
	}
}
