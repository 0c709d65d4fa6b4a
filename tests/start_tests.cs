/*
 * Covers start-up and navigation. A game built without a page requests the index once and fills
 * the title, the top resource bar and the frames, and tab clicks load further pages. The tests
 * also check tab link defaults and hidden tabs, and tab colours that change over time under
 * Engine.run. The last test shows that a request to a stopped server leaves the screen in place.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using Xunit;
using static game;

public class start_tests
{
	[Fact]
	public void home_screen_is_requested_and_shown_and_a_tab_leads_on()
	{
		using (var g = new game())
		{
			// Single also proves that start-up made exactly one request.
			Assert.Equal("/index.php", g.server.requests.Single());
			Assert.Equal("Kingdom of Ashford", text(g.layout.go_title));
			var bar = vault.data.topBar.GetComponent<directorTopResourceBar>();
			Assert.Equal("images/icons/champions/champion_human", sprite(bar.champion_icon));
			// The last argument compares to 3 decimal places.
			Assert.Equal(0.64f, bar.champion_spirit.GetComponent<Image>().fillAmount, 3);
			Assert.Equal(new[] { "12,450", "3,210", "980", "415", "27" }, new[] { bar.gold, bar.food, bar.stone, bar.mana, bar.turns }.Select(text));
			Assert.False(vault.data.loadingIndicator.activeSelf);
			Assert.Equal("+320", text(g.frame<directorHomeStats>(0).stats_c3_2));
			Assert.Equal("Your castle", text(g.frame<directorContentFrame>(1).frame_title));
			// below the top bar (86), the title (55) and the tabs (42), each frame 10 below the height its holder reports
			float y = -(86 + 55 + 42 + 10);
			foreach (GameObject frame in g.frames)
			{
				Assert.Equal(y, frame.transform.position.y);
				// A frame's height comes from whichever of recycleGameObject or destroyer it
				// carries.
				int height = frame.GetComponent<recycleGameObject>()?.height ?? frame.GetComponent<destroyer>().height;
				// Example: the first frame sits at -193. With height 200 the next sits at -193 -
				// 210 = -403.
				y -= height + 10;
			}
			Assert.Equal(4, g.frames.Count);

			var tabs = g.layout.defaultCanvas.GetComponentsInChildren<directorTopBar>().Single();
			g.click(tabs.button_1);
			Assert.Equal("/messages.php", g.sent);
			Assert.Equal("Messages", text(g.layout.go_title));
			Assert.Equal("Inbox", text(g.frame<directorSmallFrame>(0).small_frame_text));
		}
	}

	[Fact]
	public void tab_links_fall_back_to_the_tab_sets_defaults_and_minus_one_hides_a_tab()
	{
		using (var g = new game("kingdom.php"))
		{
			var tabs = g.layout.defaultCanvas.GetComponentsInChildren<directorTopBar>().Single();
			// Both the button and the text of tab 2 are hidden on this page.
			Assert.False(tabs.button_2.activeSelf);
			Assert.False(tabs.tab_text_2.activeSelf);
			g.click(tabs.button_1);
			Assert.Equal("/mykingdom.php", g.sent);
			// The bar is looked up again after each click, because the click loads a new page and
			// the test reads the bar found on the canvas at that point.
			tabs = g.layout.defaultCanvas.GetComponentsInChildren<directorTopBar>().Single();
			g.click(tabs.button_3);
			Assert.Equal("/castle.php?view=2", g.sent);
			tabs = g.layout.defaultCanvas.GetComponentsInChildren<directorTopBar>().Single();
			g.click(tabs.button_5);
			Assert.Equal("/magic.php", g.sent);
		}
	}

	[Fact]
	public void tabs_take_their_colours_from_the_tab_list_and_the_red_one_keeps_changing()
	{
		using (var g = new game())
		{
			var tabs = g.layout.defaultCanvas.GetComponentsInChildren<directorTopBar>().Single();
			TMPro.VertexGradient first = tabs.tab_text_1.GetComponent<TMPro.TextMeshProUGUI>().colorGradient;
			Assert.Equal(0.86f, first.topLeft.r);
			Assert.Equal(0.9f, tabs.tab_text_2.GetComponent<TMPro.TextMeshProUGUI>().colorGradient.topLeft.r);
			float red = tabs.tab_text_3.GetComponent<TMPro.TextMeshProUGUI>().colorGradient.topLeft.a;
			// Advances time by 0.2 seconds so that the animated tab's alpha can change, while tab
			// 1's colour must stay as it was.
			Engine.run(0.2f);
			Assert.NotEqual(red, tabs.tab_text_3.GetComponent<TMPro.TextMeshProUGUI>().colorGradient.topLeft.a);
			Assert.Equal(first.topLeft, tabs.tab_text_1.GetComponent<TMPro.TextMeshProUGUI>().colorGradient.topLeft);
			Assert.True(tabs.rotate_colors);
		}
	}

	[Fact]
	public void a_request_to_a_server_that_is_down_is_logged_and_the_screen_stays()
	{
		using (var g = new game())
		{
			g.server.stop();
			// Holds the first frame so that Assert.Same can later show the old screen was not
			// rebuilt.
			GameObject stats = g.frames[0];
			g.click(g.frame<directorContentFrame>(1).frame_button_1);
			// The failed request is written to g.log, the loading indicator is off, and the title
			// and first frame are unchanged.
			Assert.Contains("[dbg Error] castle.php", g.log.ToString());
			Assert.False(vault.data.loadingIndicator.activeSelf);
			Assert.Equal("Kingdom of Ashford", text(g.layout.go_title));
			Assert.Same(stats, g.frames[0]);
		}
	}
}
