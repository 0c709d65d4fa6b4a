/*
 * Implements press-and-hold copy and paste for a UI element: a pointer press starts a timer that
 * Update advances every frame, and releasing the pointer cancels it. When input is false, a hold
 * longer than one second copies text1's label to the system clipboard with rich-text tags removed
 * and slides a confirmation popup in and out. When input is true, a hold longer than two seconds
 * appends the clipboard to text1's input field. After either action the timer stops and resets, so
 * one hold triggers once.
 */
using System.Text.RegularExpressions;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using watcherClasses;

public class clipboardManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler, ISelectHandler
{
    /// <summary>
    /// Only prefabs[0] is used, as the copy confirmation popup.
    /// </summary>
    public GameObject[] prefabs;
    public GameObject parent;
    public GameObject text1;

    /// <summary>
    /// Chooses the mode: true pastes into a TMP_InputField on text1 after 2 s, and false copies
    /// from a TextMeshProUGUI on text1 after 1 s.
    /// </summary>
    public bool input;

    /// <summary>
    /// Seconds the pointer has been held; reset to 0 on release and after each action.
    /// </summary>
    float time;

    bool timerOn;

    public void copy_to_clipboard()
    {
        Debug.Log("Copy time: " + time);

        // Repeats the one-second hold rule, so a direct call after a shorter hold does nothing.
        if(time > 1)
        {
            // The non-greedy pattern removes each tag separately, so "<b>Hi</b> there" becomes "Hi
            // there".
            UniPasteBoard.SetClipBoardString(Regex.Replace(text1.GetComponent<TextMeshProUGUI>().text, "<.*?>", string.Empty));

            Vector3 position = new Vector3(320 * vault.data.cameraScale, 5, 0);

            GameObject popupText = objectManager.Instantiate(prefabs[0], position, parent);

            // The popup is moved to twice the spawn offset, so cameraScale 1 gives local x 640,
            // and is then animated toward the left.
            popupText.transform.localPosition = new Vector3((320 * vault.data.cameraScale) * 2, 0, 0);

            popupText.GetComponent< messageFrameMover >().animate_to_screen_left(.6f, 1);

            // The exit animation starts after the popup has shown for one second.
            StartCoroutine(remove_with_delay(popupText));
        }
    }

    public void paste_from_clipboard()
    {
        Debug.Log("Paste time: " + time);

        // Appends rather than replaces, so existing input is kept and the clipboard text goes at
        // the end.
        text1.GetComponent<TMP_InputField>().text = text1.GetComponent<TMP_InputField>().text + UniPasteBoard.GetClipBoardString();
    }

    public void startTimer()
    {
        timerOn = true;
    }

    public void Update()
    {
        if (timerOn)
        {
            time += Time.deltaTime;

            if (input)
            {
                if (time > 2)
                {
                    paste_from_clipboard();

                    // Stopping the timer here keeps a continued hold from firing the action again.
                    timerOn = false;

                    time = 0;
                }
            }
            else
            {
                if (time > 1)
                {
                    copy_to_clipboard();

                    timerOn = false;

                    time = 0;
                }
            }
        }
    }

    IEnumerator remove_with_delay(GameObject popupText)
    {
        yield return new WaitForSeconds(1);

        popupText.GetComponent<messageFrameMover>().animate_off_screen_left(.3f, 1);
    }

    public void OnPointerEnter(PointerEventData evd)
    {
        
    }

    public void OnPointerExit(PointerEventData evd)
    {
        
    }

    public void OnPointerClick(PointerEventData evd)
    {
        
    }

    public void OnPointerDown(PointerEventData evd)
    {
        startTimer();
    }

    public void OnPointerUp(PointerEventData evd)
    {
        // Releasing before the threshold cancels the action, and the next hold starts again from
        // zero.
        timerOn = false;

        time = 0;
    }

    public void OnSelect(BaseEventData evd)
    {
        
    }

}
