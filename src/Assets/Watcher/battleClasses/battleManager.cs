/*
 * Plays back a recorded battle on a canvas. startLoading resets state and positions the two
 * general panels. It then hands each layout entry of act.Map.content to processObject, which, by
 * prefab number, spawns the score bar, spawns units, parses the action script, keeps the effect
 * lists and summary entry, or sets champion icons; effect icons are laid out for both sides
 * afterward. Units are appended to unitPointer in spawn order, and the ids in each battleAction
 * index that list. Update consumes one action each time battleGo is set, and the attack coroutine
 * sets it again when done, so steps run one after another until the summary opens. The skip flag
 * cuts waits and animations short and halts the chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;
using watcherClasses;

namespace battleClasses
{
    /// <summary>
    /// The prefabs array is indexed directly: 0 for a unit, 1 for the score bar, 2 for an effect
    /// icon, 3 for the summary shadow and 5 for a trample marker. The summary entry's own prefab
    /// number, 4, selects the dialog, so the array needs at least six entries.
    /// </summary>
    public class battleManager : MonoBehaviour
    {
        public GameObject[] prefabs;
        /// <summary>
        /// Indexed by effect id in spawn_effect; unit_attack only spawns entry 1, once on each
        /// target.
        /// </summary>
        public GameObject[] effects;
        /// <summary>
        /// Filled by parse_actions and consumed in order by Update through nextStep.
        /// </summary>
        public List<battleAction> action;

        /// <summary>
        /// Set in startLoading to cameraSize - 77. Positions here use negative y, and rows 1 and 4
        /// mirror each other around y = -midScreen.
        /// </summary>
        public float midScreen;
        /// <summary>
        /// Half of the camera height beyond 480, which pushes the top rows down on tall screens. It
        /// is only written when cameraSize exceeds 480.
        /// </summary>
        public float armyOffset;

        /// <summary>
        /// Handshake with Update: when true, Update consumes exactly one action and clears the
        /// flag. A losses-only step or the attack coroutine sets it again.
        /// </summary>
        public bool battleGo;

        /// <summary>
        /// Index of the next action to play; startLoading resets it to 0.
        /// </summary>
        public int nextStep;

        /// <summary>
        /// While true, coroutines drop their waits and animations and no longer re-arm battleGo, so
        /// playback halts after the running step.
        /// </summary>
        public bool skip;
        /// <summary>
        /// Effect icons slide in over this value plus 0.5 seconds.
        /// </summary>
        public float toScreenTime = .2f;

        /// <summary>
        /// The longer of the two sides' effect-icon chains. The first attack waits this long and
        /// then zeroes it, so later attacks start at once.
        /// </summary>
        public float effectSpawnDelay;

        public string replay_txt = string.Empty;

        /// <summary>
        /// Its storedValue1 and storedValue2 hold the running scores of side 0 and side 1.
        /// </summary>
        public GameObject score_bar;
        public GameObject general_top;
        public GameObject general_bottom;

        /// <summary>
        /// Shown only while a trample attack runs: marker 1 shows trample_top and marker 2 shows
        /// trample_bottom.
        /// </summary>
        public GameObject trample_top;
        public GameObject trample_bottom;

        /// <summary>
        /// Layout entries whose icons mix numeric score bonuses with effect icon names, one entry
        /// for side 0 and one for side 1.
        /// </summary>
        public JNLayoutObject effects0;
        public JNLayoutObject effects1;

        /// <summary>
        /// The layout entry the summary dialog is built from.
        /// </summary>
        public JNLayoutObject summary_object;

        public GameObject uiCanvas;
        public GameObject shadowObject;

        public GameObject battleCanvas;

        /// <summary>
        /// Unit objects in spawn order; the integer unit ids in actions are indexes into this list.
        /// </summary>
        public List<GameObject> unitPointer;

        /// <summary>
        /// Must run before playback. It resets state, builds the scene from act.Map.content, then
        /// sets battleGo so Update starts consuming actions.
        /// </summary>
        public void startLoading()
        {
            // Example: a cameraSize of 480 gives a midScreen of 403.
            midScreen = vault.data.cameraSize - 77;
            nextStep = 0;
            battleGo = false;
            skip = false;

            // Cleared so that unit ids count from 0 in this battle's spawn order.
            unitPointer.Clear();

            vault.data.soundManager.GetComponent<soundController>().playSound(0, 5f, .5f);

            // виртуальный мир 640 х 960
            if (vault.data.cameraSize > 480)
            {
                // Example: a cameraSize of 560 gives an armyOffset of 40 and a midScreen of 483.
                // The bottom general then sits at y = -966 + 164 = -802.
                armyOffset = (vault.data.cameraSize - 480) / 2;
                general_bottom.transform.position = new Vector3(556, midScreen * -2 + 164, 0);
            }

            // True when cameraSize is under 477, in which case the bottom general is placed from
            // cameraSize; 450 gives y = -900 + 164 + 75 = -661. For a cameraSize of 477 to 480,
            // neither branch moves it.
            if (midScreen < 400)
            {
                general_bottom.transform.position = new Vector3(556, vault.data.cameraSize * -2 + 164 +75, 0);

            }

            // Default icons; a prefab-5 content entry handled by populate_champions replaces both.
            string iconurl = "champions/champion_human";
            general_bottom.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                Resources.Load("images/icons/" + iconurl, typeof(Sprite)) as Sprite;

            iconurl = "units/unit_006";
            general_top.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                Resources.Load("images/icons/" + iconurl, typeof(Sprite)) as Sprite;

            // Both markers use the centre slot of a one-unit row (x 234), in row 1 and row 4.
            GameObject top = objectManager.Instantiate(prefabs[5], calculate_position(1, 1, 1), battleCanvas);
            GameObject bottom = objectManager.Instantiate(prefabs[5], calculate_position(4, 1, 1), battleCanvas);

            trample_top = top;
            trample_bottom = bottom;

            trample_top.SetActive(false);
            trample_bottom.SetActive(false);


            // Entries are handled in content order. parse_actions reads unitPointer for trample
            // steps, so the armies entry has to come before the actions entry.
            foreach (JNLayoutObject layoutObject in act.Map.content)
            {
                processObject(layoutObject);
            }

            // Moved to the end of the sibling order so they draw over the units spawned during the
            // loop.
            trample_top.transform.SetAsLastSibling();
            trample_bottom.transform.SetAsLastSibling();

            // Reads effects0 and effects1, so content must carry both prefab-3 entries. Each call
            // also starts score animations for its side's numeric bonuses.
            float effectChain1 = populate_effect_frames(0);
            float effectChain2 = populate_effect_frames(1);

            // Example: chains of 0.65 and 0.8 seconds give a delay of 0.8.
            if (effectChain1 > effectChain2)
            {
                effectSpawnDelay = effectChain1;
            }
            else
            {
                effectSpawnDelay = effectChain2;
            }

            if (!skip)
            {
                battleGo = true;
            }
        }


        /// <summary>
        /// Dispatches by prefab number: 0 is the score bar (needs links[0]), 1 is armies and 2 is
        /// actions (both need texts[0]), 3 is an effect list chosen by texts[0] "0" or "1", 4 is
        /// the summary and 5 is champions. Other numbers are ignored.
        /// </summary>
        private void processObject(JNLayoutObject layoutObject)
        {
            if (layoutObject.prefab == 0 && layoutObject.links[0] != string.Empty)
            {
                spawn_score_bar(layoutObject);
            }
            else if (layoutObject.prefab == 1 && layoutObject.texts[0] != string.Empty)
            {
                spawn_armies(layoutObject);
            }
            else if (layoutObject.prefab == 2 && layoutObject.texts[0] != string.Empty)
            {
                parse_actions(layoutObject);
            }
            else if (layoutObject.prefab == 3 && layoutObject.texts[0] == "0")
            {
                effects0 = layoutObject;
            }
            else if (layoutObject.prefab == 3 && layoutObject.texts[0] == "1")
            {
                effects1 = layoutObject;
            }
            else if (layoutObject.prefab == 4)
            {
                summary_object = layoutObject;
            }
            else if (layoutObject.prefab == 5)
            {
                populate_champions(layoutObject);
            }

        }

        public void spawn_score_bar(JNLayoutObject layoutObject)
        {
            // Placed at x 320, the centre of the 640-wide layout, at y -midScreen.
            GameObject initialObject = objectManager.Instantiate(prefabs[1], new Vector3(320, midScreen * -1, 0) , battleCanvas);

            score_bar = initialObject;

            // Listeners are cleared first so that only the handlers below fire. The first button
            // stops sound 4, then asks talkToServer to fetch links[1].
            score_bar.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();
            score_bar.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(delegate
            {
                vault.data.soundManager.GetComponent<soundController>().StopSoundWithTransition(4);
            });

            score_bar.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(delegate
            {
                score_bar.GetComponent<directorSimpleContent>().buttonObject.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1], "1", string.Empty);
            });

            // links[0] and links[2] are the captions of the two buttons.
            score_bar.GetComponent<directorSimpleContent>().buttonObject.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(
                     layoutObject.links[0], 1);

            score_bar.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.RemoveAllListeners();

            score_bar.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.AddListener(delegate {
                skip_button();
            });

            score_bar.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(
                    layoutObject.links[2], 1);


            // Both score labels and stored scores start at 0; adjust_score adds to these.
            score_bar.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText("0", 0);
            score_bar.GetComponent<directorSimpleContent>().textObject2.GetComponent<TextMeshProUGUI>().SetText("0", 0);
            score_bar.GetComponent<directorSimpleContent>().storedValue1 = 0;
            score_bar.GetComponent<directorSimpleContent>().storedValue2 = 0;


        }

        /// <summary>
        /// Expects exactly two icons: [0] for the top general and [1] for the bottom. An empty
        /// entry, or any other count, shows the shadow_red background instead.
        /// </summary>
        public void populate_champions(JNLayoutObject layoutObject)
        {
            if (layoutObject.icons.Count == 2)
            {
                if (layoutObject.icons[0] != string.Empty)
                {
                    general_top.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                     Resources.Load("images/icons/" + layoutObject.icons[0], typeof(Sprite)) as Sprite;
                }
                else
                {
                    general_top.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                     Resources.Load("images/background/shadow_red", typeof(Sprite)) as Sprite;
                }

                if (layoutObject.icons[1] != string.Empty)
                {
                    general_bottom.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                     Resources.Load("images/icons/" + layoutObject.icons[1], typeof(Sprite)) as Sprite;
                }
                else
                {
                    general_bottom.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                     Resources.Load("images/background/shadow_red", typeof(Sprite)) as Sprite;
                }
            }
            else
            {
                general_top.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                     Resources.Load("images/background/shadow_red", typeof(Sprite)) as Sprite;

                general_bottom.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                     Resources.Load("images/background/shadow_red", typeof(Sprite)) as Sprite;

            }
        }

        /// <summary>
        /// Each text is one step, "type:source:score|target:loss|...". Example: "1:4:30|0:12|2:5"
        /// becomes an attack by unit 4, worth 30 points, that hits unit 0 for 12 and unit 2 for 5.
        /// Entries with an empty first segment or a type other than 1, 2 or 3 are skipped.
        /// Non-numeric fields make int.Parse throw.
        /// </summary>
        public void parse_actions(JNLayoutObject layoutObject)
        {
            action = new List<battleAction>();
            List<int> targets = new List<int>();
            List<int> losses = new List<int>();

            int k = 0;
            int i = 1;

            int actionType = 1;
            for (k = 0; k < layoutObject.texts.Count; k++)
            {
                string[] steps = layoutObject.texts[k].Split('|');

                if (steps[0] != string.Empty)
                {
                    string[] firstStep = steps[0].Split(':');
                    i = 1;
                    targets.Clear();
                    losses.Clear();
                    int tramples = 0;

                    //150603 - Тромплинг
                    if (firstStep[0] == "2")
                    {
                        // Type 2 is a trample attack. It becomes type 1, and the source unit's
                        // side picks the marker: 1 for a unit in rows 4 to 6 (storedValue1 of 1),
                        // 2 otherwise. This requires that unit to be in unitPointer already.
                        firstStep[0] = "1";
                        if (unitPointer[int.Parse(firstStep[1])].GetComponent<directorSimpleContent>().storedValue1 == 1)
                        {
                            tramples = 1;
                        }
                        else
                        {
                            tramples = 2;
                        }
                    }

                    if (firstStep[0] == "1")
                    {

                        actionType = 1;
                        int source = int.Parse(firstStep[1]);
                        int preScore = int.Parse(firstStep[2]);


                        // Segments after the first are target:loss pairs, so targets and losses
                        // end up the same length.
                        for (i = 1; i < steps.Length; i++)
                        {
                            firstStep = steps[i].Split(':');
                            targets.Add(int.Parse(firstStep[0]));
                            losses.Add(int.Parse(firstStep[1]));
                        }
                        
                        // ToArray copies the shared lists, which are cleared for the next entry.
                        int[] intargets = targets.ToArray();
                        int[] inlosses = losses.ToArray();

                        action.Add(new battleAction() { actionType = actionType, sourceId = source, targets = intargets, losses = inlosses, score = preScore, trample_marker=tramples });
                    }
                    else if (firstStep[0] == "3")
                    {

                        // Type 3 carries the same fields, but Update applies its losses directly,
                        // with no attack animation and no score change.
                        actionType = 3;
                        int source = int.Parse(firstStep[1]);
                        int preScore = int.Parse(firstStep[2]);


                        for (i = 1; i < steps.Length; i++)
                        {
                            firstStep = steps[i].Split(':');
                            targets.Add(int.Parse(firstStep[0]));
                            losses.Add(int.Parse(firstStep[1]));
                        }

                        int[] intargets = targets.ToArray();
                        int[] inlosses = losses.ToArray();

                        action.Add(new battleAction() { actionType = actionType, sourceId = source, targets = intargets, losses = inlosses, score = preScore, trample_marker=tramples });
                    }

                }

            }
        }

        /// <summary>
        /// Each text is "icon:count:row:unitsInRow:slot". Spawn order fixes the unit ids that
        /// actions use.
        /// </summary>
        public void spawn_armies(JNLayoutObject layoutObject)
        {
            int i = 0;
            for (i = 0; i < layoutObject.texts.Count; i++)
            {
                string[] unit = layoutObject.texts[i].Split(':');
                GameObject initialObject = objectManager.Instantiate(prefabs[0], calculate_position(int.Parse(unit[2]), int.Parse(unit[3]), int.Parse(unit[4])), battleCanvas);
                populate_unit(initialObject, unit);
            }
        }

        /// <summary>
        /// For one side, numeric icons are summed into a score bonus and the rest become effect
        /// icons. These are laid out three per row, 47 units apart (x 509, 556, 603, then wrap).
        /// Each is spawned 150 to the right and slides in 0.05 seconds after the previous one.
        /// Returns the chain length plus 0.5 seconds; for example, four icons give 0.2 + 0.5 = 0.7.
        /// </summary>
        public float populate_effect_frames(int player)
        {
            int startX = 509;
            int startY = 0;
            int effectNumber = 0;
            int px = -207;

            int effectPtr = 0;
            int infantryCount = 0;
            int attackCount = 0;

            int infantryCount2 = 0;
            int attackCount2 = 0;

            float effectSequence = 0;

            List<string> effectForUnit = new List<string>();



            if (player == 0)
            {
                for (effectPtr = 0; effectPtr < effects0.icons.Count; effectPtr++)
                {
                    if (int.TryParse(effects0.icons[effectPtr], out infantryCount))
                    {
                        attackCount += infantryCount;
                    }
                    else
                    {
                        effectForUnit.Add(effects0.icons[effectPtr]);
                    }
                }
            }

            if (player == 1)
            {
                for (effectPtr = 0; effectPtr < effects1.icons.Count; effectPtr++)
                {
                    if (int.TryParse(effects1.icons[effectPtr], out infantryCount2))
                    {
                        attackCount2 += infantryCount2;
                    }
                    else
                    {
                        effectForUnit.Add(effects1.icons[effectPtr]);
                    }
                }
            }

            // Side 0 icons start at y -207 and wrap downward. Side 1 starts 120 above the bottom
            // general and wraps upward, because startY goes negative there.
            if (player == 1)
            {
                px = (int)general_bottom.transform.position.y + 120;
            }


            foreach (string i in effectForUnit)
            {
                if (startX > 603)
                {
                    startX = 509;
                    if (player == 1)
                    {
                        startY = startY - 47;
                    }
                    else
                    {
                        startY = startY + 47;
                    }
                }

                Vector3 position = new Vector3(startX + 150, px - startY, 0);
                GameObject initialObject = objectManager.Instantiate(prefabs[2], position, battleCanvas);
                initialObject.GetComponent<Image>().overrideSprite =
                        Resources.Load("images/icons/" + i, typeof(Sprite)) as Sprite;
                StartCoroutine(animate_effect_to_screen(initialObject, effectSequence));

                effectSequence = effectSequence + 0.05f;


                effectNumber++;
                startX = startX + 47;

            }

            // startY now holds 47 per wrap. It is nudged to 5 (or -5 for side 1) so that a panel
            // with no wrap gets height 0. Example: five icons for side 0 wrap once, giving a
            // startY of 47 and a panel height of 42.
            if (startY == 0)
            {
                startY = 5;
            }


            if (player == 0)
            {
                general_top.GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(150, startY - 5);
            }

            if (player == 1)
            {
                if (startY == 5)
                {
                    startY = -5;
                }

                general_bottom.GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(150, startY * -1 - 5);
                // The bottom panel's third element sits 156 above the bottom general, plus the
                // wrapped height.
                general_bottom.GetComponent<directorSimpleContent>().iconObject3.transform.position = new Vector3(556, general_bottom.transform.position.y + 75 + 10 + 46 + 25 + startY * -1, 0);
            }

            // Bonuses go straight into the score bar, side 0 into storedValue1 and side 1 into
            // storedValue2, so score_bar must already be spawned.
            if (attackCount>0)
            {
                StartCoroutine(adjust_score(0, attackCount));
            }

            if (attackCount2 > 0)
            {
                StartCoroutine(adjust_score(1, attackCount2));
            }

            return effectSequence + 0.5f;
        }

        /// <summary>
        /// Waits its stagger delay, then moves the icon 150 units left, with an ease-out, over
        /// toScreenTime + 0.5 seconds.
        /// </summary>
        private IEnumerator animate_effect_to_screen(GameObject effect, float delay)
        {
            yield return new WaitForSeconds(delay);

            iTween.MoveBy(effect, iTween.Hash("x", -150, "easeType", "easeOutCubic", "time", toScreenTime + 0.5f));
        }


        /// <summary>
        /// Rows 1 to 3 belong to the top army and rows 4 to 6 to the bottom. Rows 1 and 4 face each
        /// other, mirrored around y = -midScreen, with 120 between rows.
        /// </summary>
        public Vector3 calculate_position(int row, int units, int unit_no)
        {
            float px, py;

            float[] xCrd = new float[8];
            float[] yCrd = new float[8];

            float movingY = 0;
            float movingYMod = 0;
            // On short screens (midScreen under 400) the rows are pulled together. A midScreen of
            // 350 gives a movingY of 50 and a step of 10, so the top rows sit at -270, -160 and
            // -50 and the bottom rows at -430, -540 and -650.
            if (midScreen < 400)
            {
                movingY = 400 - midScreen;
                movingYMod = movingY/ 5;
            }

            yCrd[3] = -80 - armyOffset + movingY - movingYMod*2;
            yCrd[2] = -200 - armyOffset + movingY - movingYMod*1;
            yCrd[1] = -320 - armyOffset + movingY;

            // Example: with a midScreen of 403 and no offset, row 1 is at -320, so row 4 is at
            // -403 - 83 = -486, then rows 5 and 6 are at -606 and -726.
            yCrd[4] = midScreen * -1 + (midScreen  + yCrd[1]) * -1;
            yCrd[5] = yCrd[4] - 120 + movingYMod;
            yCrd[6] = yCrd[5] - 120 + movingYMod;


            // Slots are 112 apart, starting from x 66. One unit centres at 234; two sit at 178 and
            // 290; three at 122, 234 and 346; four at 66 through 402. Other counts leave the entry
            // at 0, and a row or slot outside 0 to 7 throws.
            if (units == 1)
            {
                xCrd[1] = 66 + 1.5f * 112;
            }
            else if (units == 2)
            {
                xCrd[1] = 66 + 112;
                xCrd[2] = 66 + 2 * 112;
            }
            else if (units == 3)
            {
                xCrd[1] = 66 + 0.5f * 112;
                xCrd[2] = 66 + 1.5f * 112;
                xCrd[3] = 66 + 2.5f * 112;
            }
            else if (units == 4)
            {
                xCrd[1] = 66 + 0 * 112;
                xCrd[2] = 66 + 1 * 112;
                xCrd[3] = 66 + 2 * 112;
                xCrd[4] = 66 + 3 * 112;
            }

            px = xCrd[unit_no];

            py = yCrd[row];

            Vector3 position = new Vector3(px, py, 0);

            return position;
        }

        /// <summary>
        /// unit[0] is the icon under images/icons/units, and unit[1] is the count, shown and stored
        /// in storedValue2. storedValue1 records the side (1 for rows above 3) and later picks
        /// which score an attack adds to.
        /// </summary>
        public void populate_unit(GameObject target, string[] unit)
        {
            string imageURL = unit[0];
            target.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite =
                        Resources.Load("images/icons/units/" + imageURL, typeof(Sprite)) as Sprite;

            target.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(unit[1], 0);
            target.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().color = new Vector4(1f, 1f, 1f, 1f);

            target.GetComponent<directorSimpleContent>().storedValue2 = int.Parse(unit[1]);

            if (int.Parse(unit[2]) > 3)
            {
                target.GetComponent<directorSimpleContent>().storedValue1 = 1;

            }
            else
            {
                target.GetComponent<directorSimpleContent>().storedValue1 = 0;
            }

            target.transform.localScale = new Vector3(1, 1, 1);
            unitPointer.Add(target);
        }

        /// <summary>
        /// Resumes playback on the next Update.
        /// </summary>
        public void press_button(int effect_id)
        {
            battleGo = true;
        }

        /// <summary>
        /// Spawns the effect at the target's position, with z forced to -150.
        /// </summary>
        public void spawn_effect(GameObject target, int effect_id)
        {
            Vector3 position = target.transform.position;
            position.z = -150;
            objectManager.Instantiate(effects[effect_id], position, battleCanvas);
        }

        /// <summary>
        /// The new count is stored at once, before the text animation ends, so later actions read
        /// the reduced value. Losses above 0 turn the text red. Example: a count of 40 with 12
        /// losses animates down to 28.
        /// </summary>
        public void apply_losses(GameObject target, int losses)
        {
            int count = target.GetComponent<directorSimpleContent>().storedValue2;
            int newCount = count - losses;

            if (losses > 0)
            {
                target.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().color = new Vector4(1f, 0f, 0f, 1f);
            }
            StartCoroutine(unit_count_drop(target, count, newCount));
            target.GetComponent<directorSimpleContent>().storedValue2 = newCount;
        }

        /// <summary>
        /// Counts the label down over 0.3 seconds, truncating each frame's value; with skip set, it
        /// jumps straight to the end value. The final SetText writes the exact value, since the
        /// loop can stop just short of it.
        /// </summary>
        private IEnumerator unit_count_drop(GameObject target, int initialCount, int targetCount)
        {

   
            float transformTime = .3f;
            float currentTime = 0;

            if (!skip)
            {
                while (currentTime <= transformTime)
                {
                    int currentCount = (int)Mathf.Lerp(initialCount, targetCount, currentTime / transformTime);
                    currentTime += Time.deltaTime;

                    target.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>()
                                        .SetText(currentCount.ToString(), 0);

                    yield return null;
                }
            }

            target.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>()
                                        .SetText(targetCount.ToString(), 0);

        }

        /// <summary>
        /// One attack step: show the trample marker, wait once for the effect icons, and grow the
        /// source to 1.2 scale. Then spawn effects[1] on each target, apply losses pairwise, add
        /// the score, shrink back and re-arm battleGo. With skip set, all waits and animations are
        /// passed over and battleGo stays false.
        /// </summary>
        private IEnumerator unit_attack(GameObject source, int[] targets, int[] losses, int score, int trample = 0)
        {
            float transformTime = .2f;
            float currentTime = 0;

            if (trample == 1)
            {
                trample_top.SetActive(true);
            }

            if (trample == 2)
            {
                trample_bottom.SetActive(true);
            }

            Vector3 originalScale = source.transform.localScale;
            Vector3 destinationScale = new Vector3(1.2f, 1.2f, 1.2f);

            // Only the first attack waits, since the delay is zeroed afterward.
            if ((!skip) && (effectSpawnDelay > 0))
            {
                yield return new WaitForSeconds(effectSpawnDelay);
                effectSpawnDelay = 0;
            }
       

            if (!skip)
            {
                while (currentTime <= transformTime)
                {
                    source.transform.localScale = Vector3.Lerp(originalScale, destinationScale, currentTime / transformTime);
                    currentTime += Time.deltaTime;
                    yield return null;
                }
            }

            if (!skip)
            {
                foreach (int id in targets)
                {
                    spawn_effect(unitPointer[id], 1);
                }
                yield return new WaitForSeconds(.2f);
            }


            // losses[i] pairs with the i-th target, in the order parse_actions read them.
            int i = 0;
            foreach (int id in targets)
            {
                apply_losses(unitPointer[id], losses[i]);
                i++;
            }

            // The source's storedValue1 (0 for the top side, 1 for the bottom) chooses which score
            // receives the points.
            StartCoroutine(adjust_score(source.GetComponent<directorSimpleContent>().storedValue1, score));
            if (!skip)
            {
                yield return new WaitForSeconds(.2f);

            }
            currentTime = 0;

            if (!skip)
            {

                while (currentTime <= transformTime)
                {
                    source.transform.localScale = Vector3.Lerp(destinationScale, originalScale, currentTime / transformTime);
                    currentTime += Time.deltaTime;
                    yield return null;
                }
            }
            // Restores the exact original scale, which the lerp loop may not reach.
            source.transform.localScale = originalScale;

            if (trample == 1)
            {
                trample_top.SetActive(false);
            }

            if (trample == 2)
            {
                trample_bottom.SetActive(false);
            }


            if (!skip)
            {
                battleGo = true;
            }
        }

        /// <summary>
        /// Animates one score label over 0.3 seconds, from its stored value toward stored + change,
        /// then adds the change to the stored value, read afresh. Overlapping calls for one side
        /// each animate from the old value, but the stored total still adds up: two +10 calls
        /// starting from 0 end at 20.
        /// </summary>
        private IEnumerator adjust_score(int side, int scoreChange)
        {
            float transformTime = .3f;
            float currentTime = 0;

            int currentScore = 0;
            GameObject score_object;

            // Side 0 uses textObject and storedValue1; any other value uses textObject2 and
            // storedValue2.
            if (side == 0)
            {
                score_object = score_bar.GetComponent<directorSimpleContent>().textObject;
                currentScore = score_bar.GetComponent<directorSimpleContent>().storedValue1;
            }
            else
            {
                score_object = score_bar.GetComponent<directorSimpleContent>().textObject2;
                currentScore = score_bar.GetComponent<directorSimpleContent>().storedValue2;
            }

            while (currentTime <= transformTime)
            {
                int currentCount = (int)Mathf.Lerp(currentScore, currentScore + scoreChange, currentTime / transformTime);
                 currentTime += Time.deltaTime;

                score_object.GetComponent<TextMeshProUGUI>().SetText(currentCount.ToString(), 0);

                yield return null;
            }

            if (side == 0)
            {
                score_bar.GetComponent<directorSimpleContent>().storedValue1 = 
                    score_bar.GetComponent<directorSimpleContent>().storedValue1 + scoreChange;
                currentScore = score_bar.GetComponent<directorSimpleContent>().storedValue1;
            }
            else
            {
                score_bar.GetComponent<directorSimpleContent>().storedValue2 = 
                    score_bar.GetComponent<directorSimpleContent>().storedValue2 + scoreChange;
                currentScore = score_bar.GetComponent<directorSimpleContent>().storedValue2;
            }

            score_object.GetComponent<TextMeshProUGUI>().SetText(currentScore.ToString(), 0);

        }

        private IEnumerator spectacular_effects()
        {
            Vector3 position = new Vector3(100, midScreen * -1 - 150, 10);
            gameObject.GetComponent<effectsManager>().StaticSpawn(0, position);
            yield return new WaitForSeconds(.5f);

            position = new Vector3(250, midScreen * -1 - 150, 10);
            gameObject.GetComponent<effectsManager>().StaticSpawn(0, position);
            yield return new WaitForSeconds(.5f);

            position = new Vector3(400, midScreen * -1 - 150, 10);
            gameObject.GetComponent<effectsManager>().StaticSpawn(0, position);

            position = new Vector3(200, -600, -10);
            Vector3 direction = new Vector3(100, -400, -700);
            gameObject.GetComponent<effectsManager>().DirectionalSpawn(1, position, direction);

            yield return new WaitForSeconds(.5f);

            position = new Vector3(200, -300, -200);
            direction = new Vector3(200, -1300, -200);

            gameObject.GetComponent<effectsManager>().DirectionalSpawn(1, position, direction);

            yield return new WaitForSeconds(.5f);

            position = new Vector3(0, -600, -10);
            direction = new Vector3(400, -400, -700);
            gameObject.GetComponent<effectsManager>().DirectionalSpawn(1, position, direction);

            yield return new WaitForSeconds(7.5f);

            show_summary();
        }

        /// <summary>
        /// Each call stops sound 4 and adds a new shadow, at half the screen width, and a new
        /// dialog, at 95% of the screen height, to the UI canvas. The dialog comes from prefabs at
        /// summary_object's prefab number and is filled from that entry, so summary_object must
        /// already be loaded.
        /// </summary>
        public void show_summary()
        {
            Vector3 locus = new Vector3(Screen.width / 2, 0, 0);

            shadowObject = objectManager.Instantiate(prefabs[3], locus, uiCanvas);

            shadowObject.transform.localScale = new Vector3(1, 1, 1);



            vault.data.soundManager.GetComponent<soundController>().StopSoundWithTransition(4);

            Vector3 innerlocus = new Vector3(Screen.width / 2, Screen.height * .95f, 0);

            JNLayoutObject replayLink = summary_object;


            GameObject dialog = objectManager.Instantiate(prefabs[replayLink.prefab], innerlocus, uiCanvas);


            dialog.GetComponent<directorPopupMessage>().battle_canvas = battleCanvas;
            dialog.GetComponent<directorPopupMessage>().populate_custom(replayLink, 900, null, shadowObject);

            dialog.transform.localScale = new Vector3(1, 1, 1);

        }

        /// <summary>
        /// Hides the battle and stops playback; skip makes any running attack finish without waits.
        /// </summary>
        public void close_button()
        {
            battleCanvas.SetActive(false);
            battleGo = false;
            skip = true;
        }

        /// <summary>
        /// Ends playback at once and opens the summary. Running coroutines finish without waiting
        /// and do not re-arm battleGo.
        /// </summary>
        public void skip_button()
        {
            skip = true;
            battleGo = false;



            show_summary();
        }

        /// <summary>
        /// Runs one action per armed frame. A type 3 action applies its losses and re-arms at once,
        /// so the next action runs on the following frame. Other types start unit_attack, which
        /// re-arms when it finishes. Once every action is used, the next armed frame shows the
        /// summary.
        /// </summary>
        void Update()
        {
            if ((battleGo) && (nextStep < action.Count))
            {
                battleGo = false;

                if (action[nextStep].actionType == 3)
                {
                    int i = 0;
                    foreach (int id in action[nextStep].targets)
                    {
                        apply_losses(unitPointer[id], action[nextStep].losses[i]);
                        i++;
                    }
                    battleGo = true;

                }
                else
                {
                    StartCoroutine(unit_attack(unitPointer[action[nextStep].sourceId],
                        action[nextStep].targets, action[nextStep].losses, action[nextStep].score, action[nextStep].trample_marker));
                }
                nextStep++;


            }
            else if ((battleGo) && (nextStep >= action.Count))
            {
                battleGo = false;
                show_summary();
            }


        }

    }

    /// <summary>
    /// One parsed step. targets and losses are parallel arrays of unit ids and counts, score goes
    /// to the source's side, and trample_marker is 0 for none, 1 for the top marker and 2 for the
    /// bottom marker.
    /// </summary>
    public class battleAction
    {
        public int actionType { get; set; }
        public int sourceId { get; set; }
        public int[] targets { get; set; }
        public int[] losses { get; set; }
        public int score { get; set; }
        public int trample_marker { get; set; }
    }
}
