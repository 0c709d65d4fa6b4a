/*
 * Checks what happens to the screen between pages: recycled frames are hidden and reused, others
 * destroyed, overlays added on top, locks set and cleared, and scroll and camera kept or reset.
 * Tests load further pages into the same game with g.go or clicks and compare objects held from
 * before. Unity's null equality tells destroyed objects apart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using Xunit;
using static game;

public class nav_tests
{
	[Fact]
	public void a_new_screen_shuts_recycled_frames_for_reuse_and_destroys_the_others()
	{
		using (var g = new game())
		{
			GameObject stats = g.frames[0];
			GameObject castle = g.frames[1];
			g.go("messages.php");
			// The stats frame stays under the canvas but inactive, ready for reuse, while the
			// castle frame compares equal to null once destroyed.
			Assert.False(stats.activeSelf);
			Assert.Same(g.layout.defaultCanvas.transform, stats.transform.parent);
			Assert.True(castle == null);
			g.go("index.php");
			// Going back reuses the very same stats object, while the castle frame is built anew.
			Assert.Same(stats, g.frames[0]);
			Assert.True(stats.activeSelf);
			Assert.NotSame(castle, g.frames[1]);
			g.go("messages.php");
			// three page changes later, only the inbox frame is on screen, and the canvas holds nothing else but the pools' frames
			Assert.Equal("Inbox", text(g.frames.Single().GetComponent<directorSmallFrame>().small_frame_text));
			Transform canvas = g.layout.defaultCanvas.transform;
			var left = Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(i).gameObject).Where(o => o).ToList();
			Assert.All(left.Where(o => !o.activeSelf), o => Assert.NotNull(o.GetComponent<recycleGameObject>()));
			Assert.Equal(3, left.Count(o => !o.activeSelf));
		}
	}

	[Fact]
	public void an_overlay_answer_is_laid_over_the_screen_without_cleaning_it()
	{
		using (var g = new game())
		{
			GameObject castle = g.frames[1];
			g.go("overlay.php");
			Assert.True(castle);
			Assert.Contains(g.frames, f => f.GetComponent<directorSmallFrame>() is directorSmallFrame s && text(s.small_frame_text) == "Laid over");
			// Five frames means the overlay's frame is added to those already on screen.
			Assert.Equal(5, g.frames.Count);
			Assert.Equal(" ", text(g.layout.go_title));
			Assert.True(vault.data.topBar == null);
		}
	}

	[Fact]
	public void a_locked_screen_shows_the_locks_and_stops_scrolling_until_the_next_screen()
	{
		using (var g = new game("locked.php"))
		{
			Assert.False(g.layout.scrollView.GetComponent<ScrollRect>().vertical);
			Assert.True(g.layout.bottomLock.activeSelf);
			Assert.True(vault.data.topBar.GetComponent<directorTopResourceBar>().topLock.activeSelf);
			g.go("index.php");
			Assert.True(g.layout.scrollView.GetComponent<ScrollRect>().vertical);
			Assert.False(g.layout.bottomLock.activeSelf);
			Assert.False(vault.data.topBar.GetComponent<directorTopResourceBar>().topLock.activeSelf);
		}
	}

	[Fact]
	public void launch_starts_the_next_screen_at_the_top_where_a_plain_link_keeps_the_scroll()
	{
		using (var g = new game("ranking.php"))
		{
			var scroll = g.layout.scrollView.GetComponent<ScrollRect>();
			GameObject camera = Camera.main.gameObject;
			scroll.verticalNormalizedPosition = 0.3f;
			g.go("ranking.php");
			// A plain link leaves the scroll position where it was.
			Assert.Equal(0.3f, scroll.verticalNormalizedPosition);

			// The camera is moved away first so that the paging arrow's reset can be seen: scroll
			// goes to 1, the camera to cameraMax, and resetCamera is cleared.
			camera.transform.position = new Vector3(320, -900, 0);
			g.click(g.frame<directorPaging>(0).arrow_right);
			Assert.Equal("/ranking.php?p=3", g.sent);
			Assert.Equal(1, scroll.verticalNormalizedPosition);
			Assert.Equal(vault.data.cameraMax, camera.transform.position.y);
			Assert.False(vault.data.resetCamera);

			g.click(g.frame<directorRanking>(1).button_kingdom1);
			Assert.Equal("/kingdom.php?k=7", g.sent);
		}
	}

	[Fact]
	public void a_scroll_override_sets_the_scroll_once_and_a_screen_without_reload_keeps_its_sizes()
	{
		using (var g = new game())
		{
			var content = g.layout.scrollContent.GetComponent<RectTransform>();
			float height = content.sizeDelta.y;
			g.go("scrolled.php");
			Assert.Equal(0.25f, g.layout.scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition);
			// scrollOverride returns to -1 once applied, so later pages don't scroll again.
			Assert.Equal(-1, vault.data.scrollOverride);
			Assert.Equal(height, content.sizeDelta.y);
		}
	}

	[Fact]
	public void an_action_object_sends_its_method_to_the_frame_that_pointer_three_holds()
	{
		using (var g = new game("units.php"))
		{
			var units = g.frame<directorContentFrame>(0);
			Assert.Same(units.gameObject, vault.data.objectPointer3);
			units.slider.GetComponent<Slider>().value = 0.5f;
			g.click(units.frame_button_1);
			Assert.Equal("/units_do.php?t=1&p3=50", g.sent);
			// Unlike the link buttons in other tests, this action button stays enabled and its
			// frame stays active after sending.
			Assert.True(units.frame_button_1.GetComponent<Button>().enabled);
			Assert.True(units.gameObject.activeSelf);
		}
	}

	[Fact]
	public void the_chat_tab_the_debug_button_and_shell_content_come_from_their_objects()
	{
		using (var g = new game("actions.php"))
		{
			Assert.Equal("Chat\n3 new", text(g.layout.bottom_tab_chat));
			Assert.True(vault.data.debugButton.activeSelf);
			Assert.Single(g.frames);
			Assert.Equal(vault.data.cameraSize * 2 - 153, g.layout.scrollView.GetComponent<RectTransform>().sizeDelta.y);
			g.go("messages.php");
			// The debug button shown by actions.php is hidden again by the next page.
			Assert.False(vault.data.debugButton.activeSelf);
		}
	}
}
