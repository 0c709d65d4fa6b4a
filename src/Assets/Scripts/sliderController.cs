/*
 * Handles slider and input-field events for amount pickers and volume settings. adjust_input_value
 * and update_from_input keep the slider, the input field and hiddenValue in agreement, clamping at
 * sliderCheckpoint. adjust_spirit_value maps the slider into the range sliderMin to sliderMax and
 * publishes the result to watcherClasses.vault.data. A value change shows a hover label for one
 * second, and Update hides it once hover_disappear has passed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class sliderController : MonoBehaviour
{
    public GameObject input_field;
    public int sliderMin;
    public int sliderMax;
    public int sliderCheckpoint;
    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;
    public GameObject frame_button;
    public GameObject hover_bg;
    public GameObject hover_text;
    /// <summary>
    /// Holds the amount last chosen, whether the slider or the input field set it.
    /// </summary>
    public int hiddenValue;
    public int xpPerSpirit;
    public System.DateTime slider_load = System.DateTime.Now;
    public System.DateTime hover_disappear = System.DateTime.Now;
    /// <summary>
    /// Suppresses the hover label on the first value change.
    /// </summary>
    public bool firstLoad = true;

    /// <summary>
    /// sliderValue is the slider's 0 to 1 position, and zero or negative values are logged and
    /// treated as 0. Example: with sliderMax 200, sliderCheckpoint 150 and position 0.8, value is
    /// 160. That snaps the slider to 0.75, shows "Max" and sets hiddenValue to 150.
    /// </summary>
    public void adjust_input_value(float sliderValue)
    {
        int value = 0;

        if (sliderValue > (float)0)
        {
        }
        else
        {
            Debug.Log("Something wrong " + sliderValue);
            sliderValue = 0f;
        }

        // The cast truncates toward zero, so position 0.999 with sliderMax 200 gives 199.
        value = (int)(sliderMax * sliderValue);

        if (value >= sliderCheckpoint && value > 0)
        {
            this.gameObject.GetComponent<Slider>().value = System.Convert.ToSingle(sliderCheckpoint) / System.Convert.ToSingle(sliderMax);
            input_field.GetComponent<InputField>().text = "Max";
            hiddenValue = sliderCheckpoint;
        }
        else if (value >= sliderCheckpoint && value == 0)
        {
            this.gameObject.GetComponent<Slider>().value = 0;
        }
        else
        {
            input_field.GetComponent<InputField>().text = value.ToString();
            if (!hover_bg.Equals(null) && firstLoad == false)
            {
                hover_disappear = System.DateTime.Now.AddSeconds(1);
                hover_bg.SetActive(true);
                hover_text.GetComponent<TextMeshProUGUI>().text = value.ToString();
            }
            firstLoad = false;
            hiddenValue = value;
        }

        if (!frame_button.Equals(null))
        {
            if (!frame_button.activeSelf)
                frame_button.SetActive(true);
        }
    }

    public void adjust_spirit_value(float sliderValue)
    {
        // Example: with min 1, max 11 and position 0.5, hiddenValue is 6. With xpPerSpirit 20,
        // text3 shows 120.
        hiddenValue = (int)((sliderMax - sliderMin) * sliderValue) + (int)sliderMin;
        int totalValue = hiddenValue * xpPerSpirit;

        watcherClasses.vault.data.popupSliderValue = hiddenValue;

        if (!hover_bg.Equals(null) && firstLoad == false)
        {
            hover_disappear = System.DateTime.Now.AddSeconds(1);
            hover_bg.SetActive(true);
            hover_text.GetComponent<TextMeshProUGUI>().text = hiddenValue.ToString();
        }

        firstLoad = false;

        text1.GetComponent<TextMeshProUGUI>().SetText(hiddenValue.ToString());
        text3.GetComponent<TextMeshProUGUI>().SetText(totalValue.ToString());

    }

    /// <summary>
    /// Empty input restores the current hiddenValue, and "Max" leaves everything unchanged. Any
    /// other text must parse as an integer, or Int32.Parse throws. A value at or above
    /// sliderCheckpoint is clamped to it, and the slider is moved to match.
    /// </summary>
    public void update_from_input(string inputValue)
    {
        if (inputValue == "")
            inputValue = hiddenValue.ToString();

        if (inputValue != "Max")
        {
            if (System.Int32.Parse(inputValue) >= sliderCheckpoint)
            {
                hiddenValue = sliderCheckpoint;
                input_field.GetComponent<InputField>().text = sliderCheckpoint.ToString();

                this.gameObject.GetComponent<Slider>().value =System.Convert.ToSingle(sliderCheckpoint) / System.Convert.ToSingle(sliderMax);
            }
            else
            {
                input_field.GetComponent<InputField>().text = inputValue;
                hiddenValue = System.Int32.Parse(inputValue);
            }

            if (!frame_button.activeSelf)
                frame_button.SetActive(true);
        }
    }

    public void adjust_music_volume(float sliderValue)
    {
        watcherClasses.vault.data.music.GetComponent<AudioSource>().volume = sliderValue;
        // Stores the volume in PlayerPrefs under musicVolume alongside applying it to the shared
        // music source.
        PlayerPrefs.SetFloat("musicVolume",sliderValue);
    }

    public void adjust_sound_volume(float sliderValue)
    {
        watcherClasses.vault.data.sounds.GetComponent<AudioSource>().volume = sliderValue;
        PlayerPrefs.SetFloat("soundsVolume", sliderValue);
    }

    /// <summary>
    /// Hides the hover label once the one-second window set by the last value change has passed.
    /// </summary>
    private void Update()
    {

        if (!hover_bg.Equals(null))
        {
            if(hover_disappear <= System.DateTime.Now && hover_bg.activeSelf)
            {
                hover_bg.SetActive(false);
            }
        }

    }
}
