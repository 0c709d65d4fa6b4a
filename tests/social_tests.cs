/*
 * Drives whole screens for the champion, alliance, chat, inbox and chat-rules pages. Each test
 * opens a game on one page and finds the frames it built, by component type and index or by
 * position in g.frames. It then checks their text, sprites, bar offsets and heights. Each click
 * goes through g.click and is followed by a check of g.sent, the URL that click requested. The
 * indices used depend on the order in which the page's frames are built.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using Xunit;
using static game;

public class social_tests
{
	/// <summary>
	/// Reads the right-edge offset of a bar's RectTransform. A more negative value means the bar's
	/// right edge sits further left of its anchor, so the bar is drawn shorter.
	/// </summary>
	static float bar(GameObject go) { return go.GetComponent<RectTransform>().offsetMax.x; }

	[Fact]
	public void champion_frames_are_shown_and_an_inventory_slot_sends_its_item()
	{
		using (var g = new game("champion.php"))
		{
			var head = g.frame<directorContentHead>(0);
			Assert.Equal("Sir Aldric", text(head.head_frame_text));
			Assert.Equal(-155, bar(head.progress_bar));
			Assert.Equal(-248, bar(head.progress_bar3));
			// Index 1 picks the second champion inventory built on the page.
			var slots = g.all<directorChampionInventory>()[1];
			Assert.Equal("images/icons/items/scroll_3_yellow", sprite(slots.slot_1_image));
			// Slot 2 exists, but its button is disabled, so it takes no clicks.
			Assert.False(slots.slot_2_image.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().enabled);
			g.click(slots.slot_3_image.GetComponent<directorSimpleContent>().buttonObject);
			Assert.Equal("/inventory.php?a=use&p1=12&p2=1", g.sent);

			// The second-to-last frame holds the leadership row. The last frame is checked next,
			// to show its button1 is hidden.
			var leadership = g.frames[g.frames.Count - 2].GetComponent<directorContentRL>();
			Assert.Equal("Commands 400 more soldiers", text(leadership.text));
			Assert.Equal(80, leadership.GetComponent<destroyer>().height);
			Assert.False(g.frames.Last().GetComponent<directorContentRL>().button1.activeSelf);
			g.click(leadership.button1);
			Assert.Equal("/leadership.php?up=1", g.sent);

			// Calls populate_frame directly with an icons list holding only "4", without a page
			// load, and then checks which sprite the profile icon takes from it.
			head.GetComponent<directorChampionProfile>().populate_frame(new JNLayoutObject { icons = { "4" } });
			Assert.Equal("images/icons/champions/champion_elven", sprite(head.GetComponent<directorChampionProfile>().frame_icon));
		}
	}

	[Fact]
	public void a_champion_whose_health_reads_zero_of_zero_shows_an_empty_bar()
	{
		using (var g = new game("champion.php"))
		{
			// Same page as the test above. Here only the second bar is read, the one the test name
			// ties to health of zero out of zero.
			Assert.Equal(-620, bar(g.frame<directorContentHead>(0).progress_bar2));
		}
	}

	[Fact]
	public void alliance_member_buttons_follow_the_members_rank()
	{
		using (var g = new game("alliance.php"))
		{
			var member = g.all<directorSmallFrame>()[1];
			Assert.False(member.button3.activeSelf);
			Assert.False(member.text4.activeSelf);
			// Indices 1 to 4 walk the members in order of rank. Each rank shows a different set of
			// buttons, and each button sends that member's id.
			var officer = g.all<directorSmallFrame>()[2];
			Assert.Equal("Gold 300", officer.text4.GetComponent<Text>().text);
			g.click(officer.button3);
			Assert.Equal("/amembers.php?give=12", g.sent);
			var leader = g.all<directorSmallFrame>()[3];
			Assert.Equal("images/interface/button_hod_blue", sprite(leader.button5));
			Assert.Equal("Expel", text(leader.button6_text));
			g.click(leader.button4);
			Assert.Equal("/amembers.php?up=7", g.sent);
			g.click(leader.button6);
			Assert.Equal("/amembers.php?out=7", g.sent);
			var recruit = g.all<directorSmallFrame>()[4];
			Assert.False(recruit.button4.activeSelf);
			g.click(recruit.button5);
			Assert.Equal("/amembers.php?ok=13", g.sent);
			g.click(recruit.button1);
			Assert.Equal("/profile.php?k=13", g.sent);

			// Frames 11 and 14 are fixed positions in this page's frame list and move if the page
			// gains or loses frames.
			var war = g.frames[11].GetComponent<directorContentRL>();
			g.click(war.button2);
			Assert.Equal("/war.php?defend=1", g.sent);
			var enemy = g.all<directorSmallFrame>()[5];
			Assert.False(enemy.button5.activeSelf);
			g.click(enemy.button6);
			Assert.Equal("/war.php?raid=21", g.sent);
			// The first target has both a row button and a hide button, each sending target id 3.
			// The second target's hide button is hidden.
			var targets = g.frames[14].GetComponentsInChildren<directorSimpleContent>();
			g.click(targets[0].GetComponent<directorMessageRow>().button);
			Assert.Equal("/war.php?t=3", g.sent);
			g.click(targets[0].buttonObject);
			Assert.Equal("/war.php?hide=3", g.sent);
			Assert.False(targets[1].buttonObject.activeSelf);
		}
	}

	[Fact]
	public void war_info_lays_its_text_rows_and_then_its_stat_rows()
	{
		using (var g = new game("alliance.php"))
		{
			var war = g.frames[11].GetComponent<directorContentRL>();
			var rows = war.parent_object.GetComponentsInChildren<directorContentRLRow>();
			Assert.Equal(4, rows.Length);
			Assert.Equal("images/icons/alliances/iron", sprite(rows[0].row_icon));
			// Rows 0 and 1 share the fill amount but fill in opposite directions.
			Assert.Equal(0.6f, rows[0].row_shadow.GetComponent<Image>().fillAmount);
			Assert.True(rows[0].row_shadow.GetComponent<Image>().fillClockwise);
			Assert.False(rows[1].row_shadow.GetComponent<Image>().fillClockwise);
			// Select(text) uses the statically imported text helper, so the three cells of the
			// last stat row are compared as strings.
			Assert.Equal(new[] { "Losses", "300", "420" }, new[] { rows[3].row_text, rows[3].row_text2, rows[3].row_text3 }.Select(text));
			// 130, two text rows of 40 and two stat rows of 25 with 10 between, 10 below: 310, raised to the 350 floor
			Assert.Equal(360, war.GetComponent<recycleGameObject>().height);
			Assert.Equal(0.6f, war.progress_bar.GetComponent<Image>().fillAmount);
		}
	}

	[Fact]
	public void chat_and_private_messages_are_shown_with_their_buttons()
	{
		using (var g = new game("chat.php"))
		{
			var hello = g.all<chatManager>()[1];
			Assert.Equal("Hello <b>everyone</b>!", text(hello.text4));
			Assert.False(hello.text6.activeSelf);
			g.click(hello.GetComponent<directorSmallFrame>().button3);
			Assert.Equal("/chat_do.php?reply=12", g.sent);
			var food = g.all<chatManager>()[2];
			Assert.True(food.text6.activeSelf);
			Assert.Equal("Send food", text(food.text6));
			g.click(food.button);
			Assert.Equal("/chat_do.php?give=11", g.sent);
			Assert.False(food.GetComponent<directorSmallFrame>().text1.activeSelf);
			g.click(food.GetComponent<directorSmallFrame>().button4);
			Assert.Equal("/chat_do.php?mute=11", g.sent);
			g.click(food.GetComponent<directorSmallFrame>().button5);
			Assert.Equal("/chat_do.php?report=11", g.sent);
			// The chat page also sets the text of the shared vault.data.objectPointer2 holder,
			// outside the frame list.
			Assert.Equal("Alliance chat", text(vault.data.objectPointer2.GetComponent<directorSimpleContent>().textObject));
		}
	}

	[Fact]
	public void a_chat_message_grows_with_its_text_and_its_action_button()
	{
		using (var g = new game("chat.php"))
		{
			var shortMessage = g.all<chatManager>()[1];
			// Expected height of a short message: a base of 190 plus 2.
			Assert.Equal(190 + 2, shortMessage.GetComponent<destroyer>().height);
			var longMessage = g.all<chatManager>()[2];
			float text = longMessage.text4.GetComponent<TextMeshProUGUI>().preferredHeight;
			// Guards that this message's text height plus 35 is over 80, so the height below is
			// built from the text rather than from the short case.
			Assert.True(text + 35 > 80);
			// Example: a preferred height of 60.4 gives (int)195.4 = 195, plus 2, so 197.
			Assert.Equal((int)(text + 35 + 100) + 2, longMessage.GetComponent<destroyer>().height);
			Assert.Equal(-83, longMessage.text4.transform.localPosition.y);
			Assert.Equal(-45, shortMessage.text4.transform.localPosition.y);
		}
	}

	[Fact]
	public void a_private_message_without_links_takes_no_clicks()
	{
		using (var g = new game("inbox.php"))
		{
			var read = g.all<chatManager>()[0];
			Assert.True(read.text6.activeSelf);
			g.click(read.button3);
			Assert.Equal("/mail.php?reply=5", g.sent);
			// The message has no link, so its main button is disabled while reply and read still
			// send requests.
			Assert.False(read.button.GetComponent<Button>().enabled);
			g.click(read.button2);
			Assert.Equal("/mail.php?read=5", g.sent);
			var council = g.all<chatManager>()[1];
			Assert.False(council.text6.activeSelf);
			Assert.False(council.button.GetComponent<Button>().enabled);
			Assert.False(council.button3.GetComponent<Button>().enabled);
			Assert.Equal(220 + 2, council.GetComponent<destroyer>().height);
		}
	}

	[Fact]
	public void a_simple_list_lays_menu_icon_and_plain_rows_and_adds_their_heights()
	{
		using (var g = new game("chat.php"))
		{
			// The r.title test uses the Unity object's bool conversion and skips rows whose title
			// is missing before reading its text.
			var list = g.all<directorContentRL>().First(r => r.title && text(r.title) == "Chat rules");
			var rows = list.parent_object.GetComponentsInChildren<directorContentRLRow>();
			Assert.False(rows[0].row_icon.activeSelf);
			Assert.Equal("images/icons/rules/shield", sprite(rows[1].row_icon));
			g.click(rows[2].row_icon);
			Assert.Equal("/rules.php", g.sent);
			// Rebuilds the expected height. The start is 50, each text row counts at least its
			// floor (25, then 140) plus 20, and two 29-high rows with their gaps are fixed.
			int height = 50;
			height += (int)System.Math.Max(25, rows[0].row_text.GetComponent<TextMeshProUGUI>().preferredHeight) + 20;
			height += (int)System.Math.Max(140, rows[1].row_text.GetComponent<TextMeshProUGUI>().preferredHeight) + 20;
			height += 29 + 20 + 29 + 20 + 10 + 50;
			// With both texts under their floors: 50 + 45 + 160 + 158 = 413, and adding 40 gives
			// 453.
			Assert.Equal(40 + height, list.GetComponent<recycleGameObject>().height);
			g.click(list.button2);
			Assert.Equal("/chat_do.php?leave=1", g.sent);
		}
	}
}
