/*
 * Checks server popups, custom popups, the new-player flow, login and tutorials: how their rows,
 * sections and buttons are laid out and which links they send. Each test reads a popup again after
 * anything that may replace it, rather than keeping the old reference. Where the next answer
 * replaces an object, Single(p => p) keeps only the ones that don't compare false as destroyed.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using Xunit;
using static game;

public class popup_tests
{
	/// <summary>
	/// Single throws when there is no popup or more than one under uiCanvas, so each call also
	/// asserts that exactly one is open.
	/// </summary>
	static directorPopupMessage popup(game g) { return g.layout.uiCanvas.GetComponentsInChildren<directorPopupMessage>().Single(); }
	static GameObject shadow(game g) { return g.layout.shadowObject; }

	[Fact]
	public void a_server_popup_shows_a_row_per_icon_its_button_and_closes_with_its_shadow()
	{
		using (var g = new game("popup.php"))
		{
			var message = popup(g);
			var rows = message.msg_row_panel.GetComponentsInChildren<directorMessageRow>();
			Assert.Equal(new[] { "Your scouts returned.", "They found a gold mine in the hills." }, rows.Select(r => text(r.frame_text)));
			Assert.Equal("images/icons/resources/gold", sprite(rows[1].frame_icon));
			Assert.Equal("Take it", text(message.msg_button_optional_text));
			g.click(message.msg_button_optional);
			// The link keeps the + as given, unlike typed text, which the other tests expect
			// percent-escaped.
			Assert.Equal("/mine.php?take=1+now", g.sent);
			Assert.False(message.msg_button_optional.GetComponent<Button>().enabled);
			g.click(message.msg_button);
			Assert.False(shadow(g).activeSelf);
			// Closing destroys the popup, so the held reference compares equal to null and the
			// shadow behind it is hidden.
			Assert.True(message == null);
		}
	}

	[Fact]
	public void a_popup_with_many_rows_stops_growing_at_700()
	{
		using (var g = new game("popup_long.php"))
		{
			Assert.Equal(8, popup(g).msg_row_panel.transform.childCount);
			// With eight rows the tile is held at 640, the 700 cap less 60.
			Assert.Equal(700 - 60, popup(g).msg_tile.GetComponent<RectTransform>().sizeDelta.y);
			Assert.False(popup(g).msg_button_optional.activeSelf);
		}
	}

	[Fact]
	public void a_custom_popup_lays_out_its_sections_and_their_buttons_send_their_links()
	{
		using (var g = new game("custom.php"))
		{
			var report = popup(g);
			Assert.Equal("images/interface/messages/msg_red_tile", sprite(report.msg_tile));
			var tile = report.msg_tile.transform;
			var sections = Enumerable.Range(0, tile.childCount).Select(i => tile.GetChild(i).gameObject).ToList();
			Assert.Contains(sections, s => s.GetComponent<TextMeshProUGUI>() && text(s) == "The battle of the ford");
			Assert.Contains(sections, s => s.GetComponent<Image>() && sprite(s) == "images/banners/banner_victory");
			// Only rows with non-empty button text count, so rows without a button label are left
			// out of the indexes.
			var armies = report.msg_tile.GetComponentsInChildren<directorMessageRow>().Where(r => r.button_text && text(r.button_text) != "").ToList();
			g.click(armies[0].button);
			Assert.Equal("/army_manage.php?a=4", g.sent);
			g.click(armies[1].button);
			Assert.Equal("/upgrade.php?u=5", g.sent);
			// the army preview's units (icon:count:row:units:number) sit in their row's places, as a battle's do
			var preview = report.msg_tile.GetComponentsInChildren<directorSimpleContent>().Where(u => u.textObject && text(u.textObject) != "");
			// The expected x positions -50, 50 and 0 follow the order in which the preview's units
			// are found in the hierarchy.
			Assert.Equal(new[] { -50f, 50f, 0f }, preview.Select(u => u.transform.localPosition.x));
		}
		using (var g = new game("custom2.php"))
		{
			var choose = popup(g);
			// Only Buttons that also carry a directorMessageRow are listed, so the index 4 counts
			// only such rows.
			var buttons = choose.msg_tile.GetComponentsInChildren<Button>().Where(b => b.GetComponent<directorMessageRow>()).ToList();
			Assert.Equal("Defend", text(buttons[1].GetComponent<directorMessageRow>().frame_text));
			g.click(buttons[1].gameObject);
			Assert.Equal("/war_do.php?a=2", g.sent);
			g.click(buttons[4].gameObject);
			Assert.Equal("/ranks_do.php?x=1&p2=12", g.sent);
			var icons = choose.gameObject.GetComponentsInChildren<directorSimpleContent>().Where(i => i.GetComponent<Image>() && i.GetComponent<Image>().overrideSprite).ToList();
			g.click(icons[1].buttonObject);
			Assert.Equal("/items_do.php?i=8", g.sent);
			choose.input.GetComponent<InputField>().text = "Hello there";
			g.click(choose.msg_button_optional);
			// The optional button sends the typed text with its space escaped as %20.
			Assert.Equal("/message_do.php?to=Cora&text=Hello%20there", g.sent);
		}
	}

	[Fact]
	public void a_unit_slider_sends_its_value_and_panels_and_progress_bars_play_out()
	{
		using (var g = new game("custom3.php"))
		{
			var train = popup(g);
			var slider = child<Slider>(train.msg_tile);
			Assert.Equal(10, vault.data.popupSliderValue);
			slider.value = 0.5f;
			// The vault value follows the slider at once, without a click: 10 at the start, 30 at
			// half.
			Assert.Equal(30, vault.data.popupSliderValue);
			Assert.Equal(1, train.progress_bar.GetComponent<directorMessageRow>().frame_icon.GetComponent<Image>().fillAmount);
			Assert.Equal(3, train.msg_panel.transform.childCount);
			Assert.False(train.msg_button_optional.activeSelf);
			// startLoading and 0.2 s of frames let the timed panels and bars run, after which the
			// optional button shows. The popup is then read again.
			g.layout.startLoading();
			Engine.run(0.2f);
			train = popup(g);
			Assert.True(train.msg_button_optional.activeSelf);
			child<Slider>(train.msg_tile).value = 0.25f;
			g.click(train.msg_button_optional);
			Assert.Equal("/train_do.php?n=20", g.sent);
			// After sending, the button is disabled, so a second g.click on it would fail.
			Assert.False(train.msg_button_optional.GetComponent<Button>().enabled);
		}
	}

	[Fact]
	public void a_tall_custom_popup_is_capped_by_the_camera()
	{
		using (var g = new game("custom_tall.php"))
		{
			Assert.Equal(9, popup(g).msg_tile.transform.childCount);
			// With nine sections the tile's height is held at twice the camera size less 300.
			Assert.Equal(vault.data.cameraSize * 2 - 300, popup(g).msg_tile.GetComponent<RectTransform>().sizeDelta.y);
		}
	}

	[Fact]
	public void a_button_section_without_its_fields_logs_its_error_and_the_popup_still_shows()
	{
		using (var g = new game("custom_but.php"))
		{
			// The button section without its fields only logs its error; the popup still opens
			// with its title and a working button.
			Assert.Contains("Error retrieving button data!", g.log.ToString());
			Assert.Equal("Oops", text(popup(g).msg_title));
			g.click(child<Button>(popup(g).msg_tile).gameObject);
			Assert.Equal("/button_do.php?b=1", g.sent);
		}
	}

	[Fact]
	public void a_new_player_goes_from_welcome_to_a_named_kingdom()
	{
		using (var g = new game("start.php"))
		{
			g.click(child<directorPopupMessage>(g.layout.defaultCanvas).msg_button);
			// Single(p => p) skips the welcome popup if it is still listed after being destroyed,
			// leaving only the intro.
			var intro = g.layout.defaultCanvas.GetComponentsInChildren<directorPopupMessage>().Single(p => p);
			intro.input.GetComponent<InputField>().text = "Aldric & Bree";
			g.click(intro.msg_button);
			Assert.Equal("/_specific.php?a=realms&n=Aldric%20%26%20Bree", g.sent);
			var realms = g.layout.defaultCanvas.GetComponentsInChildren<directorPopupMessage>().Single(p => p);
			var rows = realms.scrollRect.GetComponentsInChildren<directorSimpleContent>();
			Assert.False(rows[2].buttonObject.activeSelf);
			g.click(rows[1].buttonObject);
			Assert.Equal("/_specific.php?a=pick_race&r=1", g.sent);

			var races = g.layout.scrollContent.GetComponentsInChildren<directorInitialSelectRace>().Single(p => p);
			Assert.Equal("Humans", text(races.race_1));
			g.click(races.button_1);
			Assert.Equal("/_specific.php?a=pick_race&s=2&p1=3", g.sent);
			// races.button_1 may already be destroyed by the next screen, so the check passes
			// whether it is gone or disabled.
			Assert.False(races.button_1 && races.button_1.GetComponent<Button>().enabled);
			var confirm = g.layout.scrollContent.GetComponentsInChildren<directorInitialSelectRace>().Single(p => p);
			var sound = vault.data.soundManager.GetComponent<soundController>();
			// Picking a race sets clip 2 of the sound controller and plays it, and the back button
			// in the next test stops it.
			Assert.Same(sound.sound[2], sound.soundSource.clip);
			Assert.True(sound.soundSource.isPlaying);
			g.click(confirm.button_1);

			var create = g.layout.scrollContent.GetComponentsInChildren<directorInitialCreateKingdom>().Single(p => p);
			Assert.Equal("images/icons/champions/champion_human", sprite(create.frame_icon));
			create.input_field.GetComponent<InputField>().text = "Ashford";
			g.click(create.button_1);
			Assert.Equal("/_specific.php?a=create&p2=Ashford", g.sent);
		}
	}

	[Fact]
	public void the_login_sends_the_e_mail_and_password_escaped_and_the_race_confirmation_goes_back_quietly()
	{
		using (var g = new game("_specific.php?a=login"))
		{
			var login = child<directorInitial>(g.layout.defaultCanvas);
			login.input_field.GetComponent<InputField>().text = "me@x.com";
			login.input_field2.GetComponent<InputField>().text = "p&ss";
			g.click(login.button_1);
			Assert.Equal("/_specific.php?a=signin&e=me%40x.com&p=p%26ss", g.sent);
			// Wrong credentials come back as a red message row in the scroll content.
			Assert.Equal("Wrong e-mail or password", text(child<directorInitialMessageRed>(g.layout.scrollContent).text));
		}
		using (var g = new game("_specific.php?a=pick_race&s=2&p1=3"))
		{
			var confirm = child<directorInitialSelectRace>(g.layout.scrollContent);
			g.click(confirm.button_back);
			Assert.Equal("/_specific.php?a=pick_race&p2=-1", g.sent);
			Assert.False(vault.data.soundManager.GetComponent<soundController>().soundSource.isPlaying);
		}
	}

	[Fact]
	public void a_tutorial_on_the_content_points_its_arrow_and_its_target_sends_its_link()
	{
		using (var g = new game("tutorial_c.php"))
		{
			var tutorial = g.layout.tutorialObject.GetComponent<directorSimpleContent>();
			Assert.Same(g.layout.defaultCanvas.transform, tutorial.transform.parent);
			Assert.True(tutorial.iconObject2.activeSelf);
			Assert.False(tutorial.buttonObject2.activeSelf);
			Assert.NotNull(tutorial.iconObject2.GetComponent<iTween>());
			// The arrow carries an iTween, so its x is checked within a range rather than exactly.
			Assert.InRange(tutorial.iconObject2.transform.localPosition.x, 100, 100 + Screen.width / 10);
			Assert.Equal(-20, tutorial.iconObject2.transform.localPosition.y);
			Assert.Equal(new Vector2(600, 120), tutorial.buttonObject.GetComponent<RectTransform>().sizeDelta);
			Assert.Equal(-60, tutorial.buttonObject.transform.localPosition.y);
			g.click(tutorial.buttonObject);
			Assert.Equal("/castle_do.php", g.sent);
		}
	}

	[Fact]
	public void a_tutorial_target_of_minus_one_covers_the_screen_and_mid_puts_it_mid_screen()
	{
		using (var g = new game("tutorial_top.php"))
		{
			var tutorial = g.layout.tutorialObject.GetComponent<directorSimpleContent>();
			Assert.Same(vault.data.topBar.transform, tutorial.transform.parent);
			// A target of minus one puts the tutorial under the top bar, with a button 640 wide
			// and four screens tall covering the screen.
			Assert.Equal(new Vector2(640, Screen.height * 4), tutorial.buttonObject.GetComponent<RectTransform>().sizeDelta);
			Assert.True(tutorial.iconObject5.activeSelf);
		}
		using (var g = new game("tutorial_bottom.php"))
		{
			var tutorial = g.layout.tutorialObject.GetComponent<directorSimpleContent>();
			Assert.Same(vault.data.bottomTab.transform, tutorial.transform.parent);
			// The mid position places the tutorial at half the screen height, under the bottom
			// tab.
			Assert.Equal(Screen.height / 2, tutorial.transform.localPosition.y);
			Assert.True(tutorial.iconObject4.activeSelf);
			Assert.Equal(new Vector2(200, 80), tutorial.buttonObject2.GetComponent<RectTransform>().sizeDelta);
			g.click(tutorial.buttonObject2);
			Assert.Equal("/mail_do.php", g.sent);
		}
	}
}
