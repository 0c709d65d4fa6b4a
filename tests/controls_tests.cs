/*
 * Exercises the game's controls through the entry points the UI would use: sliders are moved by
 * setting Slider.value, inputs by setting their text and firing onEndEdit, and holds by a pointer
 * down, a timed Engine.run and a pointer up. Each test opens the game on one server page, or on
 * none for the camera and effects, then checks what the controls show, what they store and the
 * link a click sends. Screen size and clipboard are set or emptied first where a test depends on
 * them.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using watcherClasses;
using Xunit;
using static game;

public class controls_tests
{
	/// <summary>
	/// Goes through Slider.value, which clamps to minValue..maxValue and runs the slider's
	/// listeners only when the value changes.
	/// </summary>
	static void slide(GameObject slider, float value) { slider.GetComponent<Slider>().value = value; }
	static void type(GameObject input, string value)
	{
		input.GetComponent<InputField>().text = value;
		// Setting text never fires onEndEdit, so it is invoked here as when the user ends an edit.
		input.GetComponent<InputField>().onEndEdit.Invoke(value);
	}
	/// <summary>
	/// Holds the pointer down for the given seconds of game time.
	/// </summary>
	static void press(GameObject target, float seconds)
	{
		target.GetComponent<clipboardManager>().OnPointerDown(new PointerEventData());
		Engine.run(seconds);
		target.GetComponent<clipboardManager>().OnPointerUp(new PointerEventData());
	}

	[Fact]
	public void a_slider_fills_its_input_shows_its_value_and_the_frame_button_and_the_input_moves_it_back()
	{
		using (var g = new game("units.php"))
		{
			var units = g.frame<directorContentFrame>(0);
			var slider = units.slider.GetComponent<sliderController>();
			Assert.False(units.frame_button_1.activeSelf);
			Assert.False(slider.hover_bg.activeSelf);
			// The slider's full travel stands for 100 here: 0.45 reads as 45, and 1 matches the
			// hiddenValue of 100 below.
			slide(units.slider, 0.45f);
			Assert.Equal("45", units.input_field.GetComponent<InputField>().text);
			Assert.True(slider.hover_bg.activeSelf);
			Assert.Equal("45", text(slider.hover_text));
			Assert.True(units.frame_button_1.activeSelf);
			type(units.input_field, "120");
			// the input is clamped to the checkpoint, and the slider moved there shows "Max"
			Assert.Equal("Max", units.input_field.GetComponent<InputField>().text);
			Assert.Equal(1, units.slider.GetComponent<Slider>().value);
			Assert.Equal(100, slider.hiddenValue);
			type(units.input_field, "12");
			Assert.Equal(12, slider.hiddenValue);
			g.click(units.frame_button_1);
			Assert.Equal("/units_do.php?t=1&p3=12", g.sent);
		}
	}

	[Fact]
	public void a_slider_stops_at_its_checkpoint_and_an_empty_or_max_input_keeps_the_value()
	{
		using (var g = new game("buildings.php"))
		{
			var miners = g.frames[4].GetComponent<directorContentFrame>();
			var slider = miners.slider.GetComponent<sliderController>();
			slide(miners.slider, 0.5f);
			// Half of this slider would be 40 of its 80, above the checkpoint of 30, so it stops
			// there and moves back to 30/80 = 0.375.
			Assert.Equal("Max", miners.input_field.GetComponent<InputField>().text);
			Assert.Equal(30, slider.hiddenValue);
			Assert.Equal(30f / 80, miners.slider.GetComponent<Slider>().value);
			type(miners.input_field, "Max");
			Assert.Equal(30, slider.hiddenValue);
			type(miners.input_field, "12");
			type(miners.input_field, "");
			Assert.Equal("12", miners.input_field.GetComponent<InputField>().text);
			Assert.Equal(12, slider.hiddenValue);

			var empty = g.frames.Last().GetComponent<directorContentRL>();
			slide(empty.slider, 0.5f);
			Assert.Equal(0, empty.slider.GetComponent<Slider>().value);
			Assert.Equal(0, empty.slider.GetComponent<sliderController>().hiddenValue);
		}
	}

	[Fact]
	public void a_slider_moved_below_zero_logs_and_counts_as_zero()
	{
		using (var g = new game("units.php"))
		{
			var units = g.frame<directorContentFrame>(0);
			slide(units.slider, -0.5f);
			Assert.Contains("Something wrong 0", g.log.ToString());
			Assert.Equal("0", units.input_field.GetComponent<InputField>().text);
			Assert.Equal(0, units.slider.GetComponent<sliderController>().hiddenValue);
		}
	}

	[Fact]
	public void the_spirit_slider_totals_its_value_and_the_popup_sends_it()
	{
		using (var g = new game("custom_spirit.php"))
		{
			var popup = g.layout.uiCanvas.GetComponentsInChildren<directorPopupMessage>().Single();
			var slider = child<sliderController>(popup.msg_tile);
			slide(slider.gameObject, 0.5f);
			// text3 reads 100 times text1 here: 15 shown as 1500.
			Assert.Equal("15", text(slider.text1));
			Assert.Equal("1500", text(slider.text3));
			Assert.Equal(15, vault.data.popupSliderValue);
			g.click(popup.msg_button_optional);
			Assert.Equal("/spirit_do.php?n=15", g.sent);
		}
	}

	[Fact]
	public void sound_plays_after_its_delay_and_stops_and_the_volume_sliders_set_the_sources()
	{
		using (var g = new game("account.php"))
		{
			var settings = g.all<soundController>()[0];
			slide(settings.sliderMusic, 0.3f);
			slide(settings.sliderSounds, 0.7f);
			Assert.Equal(0.3f, vault.data.music.GetComponent<AudioSource>().volume);
			Assert.Equal(0.3f, PlayerPrefs.GetFloat("musicVolume"));
			Assert.Equal(0.7f, vault.data.sounds.GetComponent<AudioSource>().volume);
			Assert.Equal(0.7f, PlayerPrefs.GetFloat("soundsVolume"));

			var sound = vault.data.soundManager.GetComponent<soundController>();
			// AudioSource.isPlaying changes only in Play and Stop, so these checks show when
			// soundController calls them: with a 0.5 s delay the clip is set at once, not playing
			// at 0.3 s and playing by 0.8 s.
			sound.playSound(3, 5, 0.5f);
			Assert.Same(sound.sound[3], sound.soundSource.clip);
			Engine.run(0.3f);
			Assert.False(sound.soundSource.isPlaying);
			Engine.run(0.5f);
			Assert.True(sound.soundSource.isPlaying);
			sound.stopSound();
			Assert.False(sound.soundSource.isPlaying);
			sound.playSound(3, 5, 0);
			Engine.run(0.1f);
			// After a 1 s transition is asked for, the sound still plays at first and has been
			// stopped 0.6 s later.
			sound.StopSoundWithTransition(1);
			Assert.True(sound.soundSource.isPlaying);
			Engine.run(0.6f);
			Assert.False(sound.soundSource.isPlaying);
		}
	}

	[Fact]
	public void the_chat_send_button_sends_the_post_link_with_the_escaped_text()
	{
		using (var g = new game("chat.php"))
		{
			var chat = g.frame<chatManager>(1);
			chat.input_field.GetComponent<TMP_InputField>().text = "Hi all & welcome";
			g.click(chat.button);
			Assert.Equal("/chat_do.php?post=Hi%20all%20%26%20welcome", g.sent);
			chat.input_field.GetComponent<TMP_InputField>().text = "a\n\n";
			Assert.Contains("found!", g.log.ToString());
		}
	}

	[Fact]
	public void holding_a_chat_text_copies_it_without_tags_and_holding_the_input_pastes_it()
	{
		using (var g = new game("chat.php"))
		{
			// Starting from an empty clipboard makes the 0.5 s check meaningful: any text found
			// afterwards came from the holds below.
			UniPasteBoard.SetClipBoardString(string.Empty);
			var message = g.all<chatManager>()[1];
			// The copy needs a hold longer than 0.5 s and no longer than 1.5 s; the input's paste
			// below needs more than 1.5 s and at most 2.5 s.
			press(message.text4, 0.5f);
			Assert.Equal(string.Empty, UniPasteBoard.GetClipBoardString());
			press(message.text4, 1.5f);
			Assert.Equal("Hello everyone!", UniPasteBoard.GetClipBoardString());
			var note = g.layout.uiCanvas.GetComponentsInChildren<messageFrameMover>().Single(m => m.GetComponent<TextMeshProUGUI>());
			Assert.Equal("Copied", text(note.gameObject));
			Engine.run(7);
			// note == null uses UnityEngine.Object's ==, which is true once the note has been
			// destroyed.
			Assert.True(note == null);

			var input = g.frame<chatManager>(1).input_field;
			input.GetComponent<TMP_InputField>().text = "Re: ";
			press(input, 1.5f);
			Assert.Equal("Re: ", input.GetComponent<TMP_InputField>().text);
			press(input, 2.5f);
			Assert.Equal("Re: Hello everyone!", input.GetComponent<TMP_InputField>().text);
		}
	}

	[Fact]
	public void the_camera_is_sized_from_the_screen_and_reset_to_the_top()
	{
		// Screen is static and shared by every test, so the height is restored in finally.
		Screen.height = 1136;
		try
		{
			using (var g = new game())
			{
				Camera camera = Camera.main;
				// 568 is half of the 1136 screen height; the x of 320 is half of the default 640
				// screen width.
				Assert.Equal(568, camera.orthographicSize, 3);
				Assert.Equal(568, vault.data.cameraSize, 3);
				Assert.Equal(-568, vault.data.cameraMax, 3);
				Assert.Equal(new Vector3(320, -568, 0), camera.transform.position);
				camera.transform.position = new Vector3(0, -900, 0);
				vault.data.resetCamera = true;
				Engine.frame();
				Assert.Equal(new Vector3(320, -568, 0), camera.transform.position);
			}
		}
		finally { Screen.height = 960; }
	}

	[Fact]
	public void the_wheel_and_touch_move_the_camera_only_within_its_bounds()
	{
		using (var g = new game())
		{
			Transform camera = Camera.main.transform;
			// With the default cameraMin the step down ends at -480; after cameraMin is lowered to
			// -1500 the next step goes 400 further, to -880.
			Engine.command("scroll -1");
			Assert.Equal(-480, camera.position.y);
			vault.data.cameraMin = -1500;
			Engine.command("scroll -1");
			Assert.Equal(-880, camera.position.y);
			// Scrolling up two steps does not move the camera at all, rather than stopping part
			// way.
			Engine.command("scroll 2");
			Assert.Equal(-880, camera.position.y);
			Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, 100) });
			Engine.frame();
			Input.touches.Clear();
			// A touch moving 100 up lowers the camera by 250, from -880 to -1130.
			Assert.Equal(-1130, camera.position.y);
		}
	}

	[Fact]
	public void effects_spawn_where_asked_and_fade_their_material()
	{
		using (var g = new game())
		{
			var effects = g.layout.battleCanvas.GetComponent<effectsManager>();
			effects.spawn_effect(1);
			Assert.Equal(new Vector3(320, -550, -150), g.layout.battleCanvas.transform.GetChild(g.layout.battleCanvas.transform.childCount - 1).position);
			// The 0.8 forward.y checked below is (3, 4, 0) normalized: its length is 5, so y =
			// 4/5.
			effects.DirectionalSpawn(0, new Vector3(1, 1, 1), new Vector3(3, 4, 0));
			effects.testSpawn(0);
			var spawned = Engine.scene_objects().Where(o => o.transform.parent == null && o.GetComponent<directorShadow>()).ToList();
			Assert.Equal(new Vector3(200, 100, -20), spawned[0].transform.position);
			Assert.Equal(0.8f, spawned[0].transform.forward.y, 3);
			Assert.Equal(-480 - 127, spawned[1].transform.position.y);

			var shadow = spawned[0].GetComponent<directorShadow>();
			Material material = shadow.GetComponent<Renderer>().materials[0];
			shadow.FadeOut();
			Engine.run(1.5f);
			Assert.InRange(material.color.a, 0.45f, 0.55f);
			Engine.run(2);
			Assert.Equal(0, material.color.a);
			shadow.FadeIn();
			Engine.run(3.5f);
			Assert.Equal(1, material.color.a);
			// MagicEffects[0]'s own material still has alpha 1 after all the fading above.
			Assert.Equal(1, effects.MagicEffects[0].GetComponent<Renderer>().materials[0].color.a);
		}
	}

	[Fact]
	public void the_heads_icon_toggles_its_text()
	{
		using (var g = new game("kingdom_frames.php"))
		{
			var head = g.frame<directorContentHead>(1);
			g.click(head.head_frame_icon);
			Assert.False(head.head_frame_text.activeSelf);
			g.click(head.head_frame_icon);
			Assert.True(head.head_frame_text.activeSelf);
		}
	}
}
