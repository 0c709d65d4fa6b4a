/*
 * Checks the auction, magic, search, account and shop pages: which inputs, arrows and buttons
 * show, and the exact links the buttons send, with typed text percent-escaped. Each test opens its
 * own game on one page, finds frames with g.all<T>() or g.frame<T>, sets sliders and fields
 * directly, clicks through g.click and reads g.sent. The account and shop tests also compare the
 * server's request count around a call, to prove that exactly one request, or none, went out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using Xunit;
using static game;

public class market_tests
{
	[Fact]
	public void auction_frames_send_their_links_with_the_slid_amount_and_the_typed_price()
	{
		using (var g = new game("auction.php"))
		{
			g.click(g.frame<directorContentRL>(0).button3);
			Assert.Equal("/ah.php?r=stone", g.sent);
			var sell = g.all<directorContentFrame>()[0];
			Assert.True(sell.input_field2.activeSelf);
			Assert.Equal("Price per 100", text(sell.frame_text4));
			Assert.Equal("images/interface/button_hod_green", sprite(sell.frame_button_2));
			// The sell link carries both the slid amount and the typed price: 0.1 of the slider is
			// expected as n=321 and the second field as pr=12.
			sell.slider.GetComponent<Slider>().value = 0.1f;
			sell.input_field2.GetComponent<InputField>().text = "12";
			g.click(sell.frame_button_2);
			Assert.Equal("/ah_sell.php?r=food&c=1&n=321&pr=12", g.sent);
			Assert.False(g.all<directorContentFrame>()[1].input_field2.activeSelf);
			g.click(g.all<directorSmallFrame>()[2].button1);
			Assert.Equal("/ah_cancel.php?o=4", g.sent);
		}
	}

	[Fact]
	public void magic_schools_send_their_number_to_magic_php_or_to_the_override()
	{
		using (var g = new game("magic.php"))
		{
			g.click(g.frame<directorContentRL>(0).button2);
			Assert.Equal("/magic.php?s=2", g.sent);
			// The first school frame sends its number to magic.php, while the second frame's
			// button4 goes to school.php instead, with its number as s.
			g.click(g.frame<directorContentRL>(1).button4);
			Assert.Equal("/school.php?t=2&s=4", g.sent);
			var fireball = g.all<directorContentFrame>()[0];
			g.click(fireball.frame_button_1);
			Assert.Equal("/spell.php?s=1", g.sent);
			var meteor = g.all<directorContentFrame>()[1];
			Assert.False(meteor.frame_button_1.activeSelf);
			Assert.True(meteor.disabled_shadow.activeSelf);
			Assert.Equal("images/icons/items/tome_epic", sprite(meteor.frame_icon));
			var spells = g.all<directorContentRL>()[2].gameObject.GetComponentsInChildren<directorMessageRow>();
			Assert.Equal("images/icons/spells/shield", sprite(spells[1].gameObject));
			g.click(spells[1].button);
			Assert.Equal("/spell.php?s=3", g.sent);
			// A fourth list frame with no spells is expected to hold no rows at all.
			Assert.Empty(g.all<directorContentRL>()[3].gameObject.GetComponentsInChildren<directorMessageRow>());
		}
	}

	[Fact]
	public void a_school_style_picks_its_icon_and_shadow()
	{
		using (var g = new game("magic.php"))
		{
			var schools = g.frame<directorContentRL>(0);
			Assert.Equal("images/icons/spells/bloom", sprite(schools.icon));
			Assert.False(schools.shadow1.activeSelf);
			Assert.Equal("images/icons/items/tome_epic", sprite(schools.icon2));
			Assert.True(schools.shadow2.activeSelf);
			Assert.Equal("images/icons/spells/protection", sprite(schools.icon3));
			Assert.True(schools.shadow3.activeSelf);
			Assert.Equal("images/icons/items/tome_epic", sprite(schools.icon4));
			Assert.True(schools.shadow4.activeSelf);
		}
	}

	[Fact]
	public void search_sends_the_typed_text_and_ranking_rows_launch_their_links()
	{
		using (var g = new game("search.php"))
		{
			var search = g.frame<directorContentRL>(0);
			search.input.GetComponent<TMPro.TMP_InputField>().text = "Dunmoor";
			g.click(search.button1);
			Assert.Equal("/find.php?q=Dunmoor", g.sent);
			search.input.GetComponent<TMPro.TMP_InputField>().text = "Tom & Jerry";
			g.click(search.button1);
			// The space and the ampersand are escaped as %20 and %26, so the typed ampersand
			// cannot start a new query parameter.
			Assert.Equal("/find.php?q=Tom%20%26%20Jerry", g.sent);
			var kingdom = g.all<directorRanking>()[0];
			Assert.False(kingdom.alliance_name.activeSelf);
			g.click(kingdom.button_kingdom2);
			Assert.Equal("/profile.php?k=9", g.sent);
			var alliance = g.all<directorRanking>()[1];
			Assert.False(alliance.text_3.activeSelf);
			Assert.Equal("Red Hand", text(alliance.alliance_name));
		}
	}

	[Fact]
	public void a_search_with_an_empty_field_sends_the_bare_link()
	{
		using (var g = new game("search.php"))
		{
			g.click(g.frame<directorContentRL>(0).button1);
			// An empty field still sends q= with nothing after it.
			Assert.Equal("/find.php?q=", g.sent);
		}
	}

	[Fact]
	public void paging_shows_an_arrow_only_for_a_link_it_has()
	{
		using (var g = new game("search.php"))
		{
			// The first paging frame is expected to show only its right arrow and the second none,
			// one arrow per link it has.
			var one = g.all<directorPaging>()[0];
			Assert.False(one.arrow_left.activeSelf);
			Assert.True(one.arrow_right.activeSelf);
			var none = g.all<directorPaging>()[1];
			Assert.False(none.arrow_left.activeSelf);
			Assert.False(none.arrow_right.activeSelf);
		}
	}

	[Fact]
	public void account_buttons_send_the_typed_values_escaped()
	{
		using (var g = new game("account.php"))
		{
			var account = g.frame<directorContentFrame>(0);
			account.input_field.GetComponent<InputField>().text = "new@example.com";
			g.click(account.frame_button_1);
			Assert.Equal("/account_do.php?a=mail&p1=new%40example.com", g.sent);
			account.input_field3.GetComponent<InputField>().text = "old pass";
			account.input_field4.GetComponent<InputField>().text = "n&w";
			g.click(account.frame_button_3);
			Assert.Equal("/account_do.php?a=pass&p1=old%20pass&p2=n%26w", g.sent);

			// Loading the page twice before clicking checks that reloads don't stack click
			// handlers: the one click must add exactly one request.
			g.go("account.php");
			g.go("account.php");
			int seen = g.server.requests.Count;
			g.click(g.all<directorSmallFrame>()[0].button2);
			Assert.Equal("/device_do.php?d=1", g.sent);
			Assert.Equal(seen + 1, g.server.requests.Count);
			var sound = g.all<soundController>()[0];
			// The music slider starts at the music AudioSource's current volume.
			Assert.Equal(vault.data.music.GetComponent<AudioSource>().volume, sound.sliderMusic.GetComponent<Slider>().value);
		}
	}

	[Fact]
	public void a_settings_row_has_a_button_for_each_url_it_gives()
	{
		using (var g = new game("account.php"))
		{
			var rows = g.all<directorContentFrame>()[1].gameObject.GetComponentsInChildren<directorSimpleContent>();
			Assert.Equal("images/interface/button_hod_red", sprite(rows[0].buttonObject2));
			g.click(rows[0].buttonObject2);
			Assert.Equal("/settings_do.php?n=0", g.sent);
			Assert.Equal("English", text(rows[1].textObject2));
			Assert.True(rows[1].buttonObject.activeSelf);
			Assert.False(rows[1].buttonObject2.activeSelf);
		}
	}

	[Fact]
	public void buying_a_pack_sends_the_buy_link_and_the_store_refuses_the_purchase()
	{
		using (var g = new game("shop.php"))
		{
			var pack = g.frame<directorContentFrame>(0);
			// The pack text keeps its line break and its two trailing spaces exactly.
			Assert.Equal("Best for a start\nOne time offer  ", text(pack.frame_text));
			// the second pack lies below the first, by the first's height and the layout's 10 between frames
			Assert.Equal(pack.GetComponent<destroyer>().height + 10, pack.transform.position.y - g.frames[1].transform.position.y);
			Assert.True(pack.GetComponent<destroyer>().height > 0);
			g.click(pack.frame_button_1);
			Assert.Equal("/buy.php?buyCoins=coins_500", g.sent);
			// The store's refusal reaches the test through the log writer that the harness set as
			// Debug.output.
			Assert.Contains("store: purchase of coins_500 refused (unpaid)", g.log.ToString());
			Assert.False(pack.frame_button_1.GetComponent<Button>().enabled);
			int seen = g.server.requests.Count;
			// Calling buyCoins directly on the watcher's buy component attempts a store purchase
			// of T1 and sends no request, as the unchanged count shows.
			vault.data.watcherObject.GetComponent<buy>().buyCoins();
			Engine.settle();
			Assert.Contains("store: purchase of T1 refused (unpaid)", g.log.ToString());
			Assert.Equal(seen, g.server.requests.Count);
		}
	}
}
