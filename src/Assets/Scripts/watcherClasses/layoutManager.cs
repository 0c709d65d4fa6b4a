/*
 * Builds one screen of the interface from the layout held in act.Map. It clears the old children,
 * then places the top bar, the title and an optional tab. Next it walks act.Map.content in order
 * and hands each entry, by its prefab number, to a spawner that instantiates the matching prefab
 * and moves a shared downward cursor, currentPosition. When vault.data.screenReload is set, the
 * final cursor sizes the background, the scroll content and the scroll view, and the scroll
 * position is then restored or overridden. Spawners share state: this object's transform is the
 * spawn anchor, and vault.data slots (objectPointer1-3, topBar, bottomTab) let later entries reach
 * objects made by earlier ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace watcherClasses
{
	/// <summary>
	/// Its public fields are wired in the Unity inspector. startLoading is the entry point for a
	/// normal screen and startBattle is the entry point for a battle screen.
	/// </summary>
	public class layoutManager : MonoBehaviour {
		public int contentSize = 1040; // height
		/// <summary>
		/// Indexed directly by a layout entry's prefab number, so slot N must hold the prefab for
		/// number N. Slots 13 (top bar), 17 (popup shadow) and 61 (debug object) are also used by
		/// fixed index.
		/// </summary>
		public GameObject[] prefabs;
		public GameObject defaultCanvas,battleCanvas,uiCanvas,scrollView,scrollContent,shadowObject,tutorialObject,bottomLock,bottom_tab_chat,go_title,go_main_bg;
		/// <summary>
		/// Running vertical cursor in layout units, growing downward; each element is placed at y =
		/// -currentPosition and the cursor then advances by the element's height.
		/// </summary>
		public int currentPosition=0;
		/// <summary>
		/// Both flags are cleared at the start of startLoading; spawnTutorial sets hasTutorial so
		/// the tutorial can be re-ordered once all content exists.
		/// </summary>
		public bool forceDebug,hasTutorial;
		public GameObject skill; // to test the skill spawn
		/// <summary>
		/// Walks the hierarchy depth-first, handling grandchildren before their parent. A child
		/// with recycleGameObject is shut down, and a child with destroyer, directorMessageRow or
		/// directorContentRLRow is destroyed. Any other child stays in place, but its descendants
		/// are still processed.
		/// </summary>
		public void cleanCanvas(GameObject canvas)
		{
			// The count is read once. Unity defers Destroy until after the current update, so
			// GetChild(i) stays valid across the loop even after siblings are destroyed.
			int length = canvas.transform.childCount;
	        for (int i = 0; i < length; i++) {
				// Recursing first means nested recyclable or destroyable pieces are handled even
				// when their parent is left alone.
				cleanCanvas(canvas.transform.GetChild(i).gameObject);
				if(canvas.transform.GetChild(i).gameObject.GetComponent<recycleGameObject>()!=null)
				{
					canvas.transform.GetChild(i).gameObject.GetComponent<recycleGameObject>().Shutdown();
				}
			else
			{
				destroyer tmp1=canvas.transform.GetChild(i).gameObject.GetComponent<destroyer>();
				directorMessageRow tmp2=canvas.transform.GetChild(i).gameObject.GetComponent<directorMessageRow>();
				directorContentRLRow tmp3=canvas.transform.GetChild(i).gameObject.GetComponent<directorContentRLRow>();
				if(tmp1!=null||tmp2!=null||tmp3!=null)
				{
					Destroy(canvas.transform.GetChild(i).gameObject);
				}
			}
		      }
	    }
		/// <summary>
		/// Clones the skill object at the given position, keeping the skill prefab's own rotation.
		/// </summary>
		private void StaticSpawn(Vector3 position)
		{
		    Instantiate(skill,position,skill.transform.rotation);
		}
		/// <summary>
		/// Shows the battle canvas and clears leftovers from it and from the UI overlay before
		/// battleManager starts its own loading. startLoading in this class hides the battle canvas
		/// again.
		/// </summary>
		public void startBattle()
		{
			battleCanvas.SetActive(true);
			cleanCanvas(battleCanvas);
			cleanCanvas(uiCanvas);
			battleCanvas.GetComponent<battleClasses.battleManager>().startLoading();
		}
		/// <summary>
		/// Rebuilds the whole screen from act.Map. The order matters: the canvases are cleaned,
		/// then the popup, top bar, title and tab are placed, then the content entries, then sizing
		/// and scroll restore. The loading indicator is hidden last.
		/// </summary>
		public void startLoading()
		{
			forceDebug = false; // reset flag
			hasTutorial = false; // reset flag
			vault.data.debugButton.SetActive(false);// reset debug button
			// When the UI is locked, vertical scrolling is disabled and the bottom lock overlay is
			// shown; both are reversed otherwise.
			if(vault.data.lockUI==true)
			{
				scrollView.GetComponent<ScrollRect>().vertical = false;
				bottomLock.SetActive(true); // shell lock
			}
			else	
			{
				scrollView.GetComponent<ScrollRect>().vertical = true;
				bottomLock.SetActive(false); // shell lock
			}
			if(battleCanvas.activeSelf)
			{
				battleCanvas.SetActive(false);
			}
			// do not clean if over lay page
			if(act.Map.reqType!=3)
			{
				// With reqType 3 the page is laid over the existing one, so the default canvas and
				// scroll content keep their children.
				cleanCanvas(defaultCanvas);
				cleanCanvas(scrollContent);
			}
			
			gameObject.GetComponent<talkToServer>().dbg("ScrollPosition: "+ scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition, string.Empty);
			// The scroll position is saved before the jump to the top (1 is the top for
			// ScrollRect), so it can be put back at the end unless vault.data.resetCamera is set.
			float currentScroll = scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition;
			scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
			// A screen whose first entry is shell content (prefab 20) always clears the default
			// canvas, even for an overlay request. The Count check guards an empty content list.
			if(act.Map.content.Count>0&&act.Map.content[0].prefab==20)
			{
				cleanCanvas(defaultCanvas);
			}
			// The UI overlay and the bottom tab are rebuilt on every load, whatever the request
			// type.
			cleanCanvas(uiCanvas);
			cleanCanvas(vault.data.bottomTab);
			// d is the same Transform as this.transform, so every later assignment to
			// this.transform.position also moves d.position, the point used for instantiation.
			Transform d = this.transform;
			// A popup prefab number above 0 adds a shadow at bottom centre and the popup at 95% of
			// screen height, both under uiCanvas. The popup gets this manager and the shadow in
			// its populate call.
			if(act.Map.popup.prefab>0)
			{
				Vector3 shadowPosition = new Vector3 (Screen.width/2, 0, 0);
				shadowObject = objectManager.Instantiate(prefabs[17],shadowPosition,uiCanvas);
				// Scale is forced to 1 after each instantiation under a canvas, and the same is
				// done for every overlay object below.
				shadowObject.transform.localScale = new Vector3(1,1,1);
				Vector3 position = new Vector3 (Screen.width/2, Screen.height*0.95f, 0);
				float offsetFix = Screen.height*0.95f;

				gameObject.GetComponent<talkToServer>().dbg("popY:"+offsetFix.ToString(),string.Empty);
				GameObject popupObject = objectManager.Instantiate(prefabs[act.Map.popup.prefab],position,uiCanvas);
				popupObject.GetComponent<directorPopupMessage>().populate_message(act.Map.popup,900,this,shadowObject);
				popupObject.transform.localScale = new Vector3(1,1,1);
			}
			// The cursor starts from 0 for each load; everything placed below depends on this
			// reset.
			currentPosition = 0;
			// The string "-1" in top[0] means no top bar. Otherwise the bar is placed at top
			// centre, stored in vault.data.topBar for tutorials and other code, and locked to
			// match lockUI.
			if(act.Map.top[0]!="-1")
			{
				this.transform.position = new Vector3 (Screen.width/2, Screen.height, 0);
				GameObject topBar = objectManager.Instantiate(prefabs[13],d.position,uiCanvas);
				vault.data.topBar = topBar;
				topBar.GetComponent<directorTopResourceBar>().populate_resource_bar(act.Map.top);
				topBar.transform.localScale = new Vector3(1,1,1);
				if(vault.data.lockUI==true)
				{
					topBar.GetComponent<directorTopResourceBar>().topLock.SetActive(true);
				}
				else	
				{
					topBar.GetComponent<directorTopResourceBar>().topLock.SetActive(false);
				}
				// Moving the bar to first sibling makes it render beneath later uiCanvas siblings
				// such as the popup and its shadow.
				topBar.transform.SetAsFirstSibling();
			}
			// The 86 units for the top bar area are reserved even when no bar is spawned, so
			// content starts at the same height either way.
			currentPosition+=86;
			// An empty title is replaced by a single space before it is assigned to the text
			// component.
			if(act.Map.title==string.Empty)
			{
				act.Map.title=" ";
			}
			go_title.GetComponent<TMPro.TextMeshProUGUI>().text = act.Map.title;
			// Another 55 units are reserved for the title, so the cursor now stands at 141.
			currentPosition+=55;
			// tab[0] is both the flag and the prefab index, with -1 meaning no tab. With the
			// cursor at 141 the tab sits at y -141 and the cursor becomes 183. The tab component
			// also receives the whole tab array and the override links.
			if(act.Map.tab[0]!=-1)
			{
				d.position = new Vector3(320,(currentPosition*-1),0);
				GameObject topBar = objectManager.Instantiate(prefabs[act.Map.tab[0]],d.position,defaultCanvas);
				topBar.GetComponent<directorTopBar>().adjust_colors(act.Map.tab);
				topBar.GetComponent<directorTopBar>().override_links(vault.data.override_tab,act.Map.tab[0]);
				currentPosition+=42;
			}
			
			// Entries are handled strictly in list order, because each one reads and advances the
			// shared cursor, and because action entries need pointers set by earlier ones.
			foreach(JNLayoutObject tmp in act.Map.content)
			{
				processObject(tmp);
			}
			// Once all content exists, the tutorial is moved to sibling index 100 so content
			// spawned after it in the loop is not drawn above it.
			if(hasTutorial==true)
			{
				tutorialObject.transform.SetSiblingIndex(100);
			}
			// Sizing only happens on a screen reload. Without it the scroll content and view keep
			// their previous sizes, and those set by prefab 20.
			if(vault.data.screenReload==true)
			{
				if(forceDebug==true)
				{
					currentPosition+=30;
					GameObject debugObject = objectManager.Instantiate(prefabs[61],d.position,defaultCanvas);
					debugObject.transform.position = new Vector3(320,(currentPosition*-1),0);
				}
				// 50 units of bottom padding are added after the last element.
				currentPosition+=50;
		Debug.Log("Layout finished:"+currentPosition);
				gameObject.GetComponent<talkToServer>().dbg("Layout finished:"+currentPosition,string.Empty);
				// The content is kept at least one viewport tall, minus 105 units scaled by
				// cameraSize*2/960. For example, with cameraSize 480 the minimum is 960 - 105 =
				// 855, so a cursor of 600 becomes 855.
				if(currentPosition<(vault.data.cameraSize*2)-(float)105*((vault.data.cameraSize*2)/(float)960))
				{
					currentPosition=(int)(vault.data.cameraSize*2)-(int)((float)105*((vault.data.cameraSize*2)/(float)960));
				}
				Image mainBG = go_main_bg.GetComponent<Image>();
				// The background height is rounded up to a whole number of 208-unit tiles after
				// adding 100. For example, a cursor of 855 gives 955/208 = 4.59, which rounds up
				// to 5 tiles, or 1040.
				mainBG.rectTransform.sizeDelta = new Vector2(640,(float)(int)Mathf.Ceil((float)((currentPosition+100)/(float)208D))*208);
				scrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(640,currentPosition);
				// The scroll view is always the viewport height minus 153, whatever the content
				// length.
				scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(640,(vault.data.cameraSize*2)-153);
				gameObject.GetComponent<talkToServer>().dbg("scrollContent height:"+scrollContent.GetComponent<RectTransform>().sizeDelta.y,string.Empty);
				gameObject.GetComponent<talkToServer>().dbg("scrollView height:"+scrollView.GetComponent<RectTransform>().sizeDelta.y,string.Empty);
			}
			// Without resetCamera the saved scroll fraction is restored; with it, the view stays
			// at the top set earlier.
			if(vault.data.resetCamera!=true)
			{
				scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition = currentScroll;
			}
			// scrollOverride is a one-shot request, with -1 meaning none. It wins over the
			// restored position and is cleared so it applies to this load only.
			if(vault.data.scrollOverride!=-1)
			{
				scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition = vault.data.scrollOverride;
				vault.data.scrollOverride= -1;
		Debug.Log("scrolling");
			}
			vault.data.loadingIndicator.SetActive(false);
		}
		/// <summary>
		/// Dispatches one entry by its prefab number. Most numbers go to spawnObject with a
		/// director component name, a method to call by SendMessage, a fallback height and an
		/// optional pointer slot. Special numbers run their own spawner or change existing UI
		/// without moving the cursor. A prefab-0 entry with empty texts[0] matches no branch and is
		/// logged as not found.
		/// </summary>
		private void processObject(JNLayoutObject layoutObject)
		{
			if(layoutObject.prefab == -2)
			{
				// Prefab -2 only reveals the debug button; it spawns nothing and leaves the cursor
				// unchanged.
				vault.data.debugButton.SetActive(true);
		Debug.Log("forcing debug mode");
			}
			else if(layoutObject.prefab == -1) // chat
			{
				// The bottom chat tab shows texts[0], with each literal backslash-n turned into a
				// real line break. Nothing is spawned.
				bottom_tab_chat.GetComponent<TMPro.TextMeshProUGUI>().text = layoutObject.texts[0].Replace("\\n","\n");
			}
			else if(layoutObject.prefab == 0 && layoutObject.texts[0]!=string.Empty)
			{
				// Prefab 0 places nothing; it forwards the entry to an object made earlier, as
				// chosen by processAction.
				processAction(layoutObject);
			}
			else if(layoutObject.prefab == 1) // CHAT
			{
				spawnObject(layoutObject,"directorChatFrame","change_chat_box_text",0,0);
			}
			else if(layoutObject.prefab == 2) // bigcontent
			{
				spawnObject(layoutObject,"directorContentFrame","populate_content_frame",0,0);
			}
			else if(layoutObject.prefab == 4) // small frame
			{
				spawnObject(layoutObject,"directorSmallFrame","change_small_frame_text",0,0);
			}
			else if(layoutObject.prefab == 5) // effects frame
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_effects_frame",0,0);
			}
			else if(layoutObject.prefab == 6) // GENERIC small frame
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_small_frame_center",0,0);
			}
			else if(layoutObject.prefab == 8) // 42 frame
			{
				spawnObject(layoutObject,"directorHomeStats","populate_stats_frame",0,0);
			}
			else if(layoutObject.prefab == 9) // HEAD
			{
				spawnObject(layoutObject,"directorContentHead","populate_head_frame",0,0);
			}
			else if(layoutObject.prefab == 10) // 42 frame row
			{
				// An empty method name means the prefab is placed without any populate call, and
				// it takes its 42 units unless a component supplies a height.
				spawnObject(layoutObject,string.Empty,string.Empty,42,0);
			}
			else if(layoutObject.prefab == 11) // EVENT icon
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_event_frame",0,0);
			}
			else if(layoutObject.prefab == 12) // 150
			{
				spawnObject(layoutObject,"directorContentFrame","populate_profession_frame",0,0);
			}
			else if(layoutObject.prefab == 16) // 42 centered labels
			{
				spawnObject(layoutObject,"directorContentRL","populate_small",71,0);
			}
			else if(layoutObject.prefab == 19) // drill down soldiers
			{
				spawnObject(layoutObject,"directorContentFrame","populate_soldiers_frame",0,0);
			}
			else if(layoutObject.prefab == 20) // shell content
			{
				// Shell content sits at the origin of the default canvas and sizes both the scroll
				// content and the view to the viewport minus 153. It does not advance the cursor.
				objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(0,0,0),defaultCanvas);
				scrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(640,((vault.data.cameraSize*2)-153));
				scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(640,(vault.data.cameraSize*2)-153);
			}
			else if(layoutObject.prefab == 21) // initial welcome
			{
				spawnInitialWelcome(layoutObject);
			}
			else if(layoutObject.prefab == 22||layoutObject.prefab==23) // initial race class select
			{
				spawnInitialPickRace(layoutObject);
			}
			else if(layoutObject.prefab == 24) // initial kingdom select
			{
				spawnInitialCreateKingdom(layoutObject);
			}
			else if(layoutObject.prefab == 25 || layoutObject.prefab == 28) // initial message red
			{
				spawnInitialMessageRed(layoutObject);
			}
			else if(layoutObject.prefab == 26) // initial mesage green
			{
				spawnInitialMessageGreen(layoutObject);
			}
			else if(layoutObject.prefab == 29) // champion inventory
			{
				spawnObject(layoutObject,"directorChampionInventory","populate_inventory",0,0);
			}
			else if(layoutObject.prefab == 30) // end turn
			{
				spawnObject(layoutObject,"directorContentRL","populate_end_turn",200,0);
			}
			else if(layoutObject.prefab == 32) // alliance HEAD
			{
				spawnObject(layoutObject,"directorContentHead","populate_head_alliance",0,0);
			}
			else if(layoutObject.prefab == 33) // connect to a paging system
			{
				spawnObject(layoutObject,"directorPaging","set_links",46,0);
			}
			else if(layoutObject.prefab == 36) // champ OR Castle research OR building
			{
				spawnObject(layoutObject,"directorContentRL","populate_rnb",0,0);
			}
			else if(layoutObject.prefab == 37) // profile (user, alliance, kingdom)
			{
				spawnObject(layoutObject,"directorRanking","populate_kingdom",100,0);
			}
			else if(layoutObject.prefab == 38) // SIMPLE button
			{
				spawnObject(layoutObject,"directorContentRL","populate",0,0);
			}
			else if(layoutObject.prefab == 41) // Custom popup
			{
				// The custom popup goes on the UI overlay and does not advance the cursor.
				spawnCustomPopup(layoutObject);
			}
			else if(layoutObject.prefab == 42) // alliance hall control screen (main menu)
			{

				spawnObject(layoutObject,"directorContentRL","populate_alliance_note",0,0);
			}
			else if(layoutObject.prefab == 43) // alliance hall control screen apply
			{
				spawnObject(layoutObject,"directorContentRL","populate_alliance_apply",71,0);
			}
			else if(layoutObject.prefab == 44) // alliance log record row
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_alliance_log_row",0,0);
			}
			else if(layoutObject.prefab == 45) // champion HEAD
			{
				spawnObject(layoutObject,"directorContentHead","populate_head_champion",235,0);
			}
			else if(layoutObject.prefab == 46) // champ OR Castle research OR building
			{
				spawnObject(layoutObject,"directorContentRL","populate_champion_item_bonuses",0,0);
			}
			else if(layoutObject.prefab == 47) // message with 1 centered label
			{
				// The last argument 2 stores this element in vault.data.objectPointer2 so later
				// prefab-0 entries can target it.
				spawnObject(layoutObject,"directorSimpleContent","set_one_text",36,2);
			}
			else if(layoutObject.prefab == 48) // 100 frame for alliance members
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_alliance_member",102,0);
			}
			else if(layoutObject.prefab == 49) // castle head
			{
				spawnObject(layoutObject,"directorContentHead","populate_head_castle",200,0);
			}
			else if(layoutObject.prefab == 50) // land purchase screen
			{
				spawnObject(layoutObject,"directorContentFrame","populate_buy_land",208,0);
			}
			else if(layoutObject.prefab == 51) // specializations screen
			{
				spawnObject(layoutObject,"directorContentRL","populate_champion_specialities",250,0);
			}
			else if(layoutObject.prefab == 52) // special RESEARCH row
			{
				spawnObject(layoutObject,"directorContentFrame","populate_rnb",0,0);
			}
			else if(layoutObject.prefab == 54) // single unit
			{
				spawnObject(layoutObject,"directorContentFrame","populate_unit",0,0);
			}
			else if(layoutObject.prefab == 55) // army
			{
				spawnObject(layoutObject,"armyManager","populate_army",0,0);
			}
			else if(layoutObject.prefab == 56) // unit creation frame
			{
				// Stored as vault.data.objectPointer3 for later prefab-0 entries.
				spawnObject(layoutObject,"directorContentFrame","populate_unit_manager",0,3);
			}
			else if(layoutObject.prefab == 57) // 42 visible frame
			{
				spawnObject(layoutObject,string.Empty,string.Empty,42,0);
			}
			else if(layoutObject.prefab == 58) // 50 rich text
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_templates_frame",52,0);
			}
			else if(layoutObject.prefab == 59) // rich text small with buttons
			{
				spawnObject(layoutObject,"directorContentRL","populate_small_rl_frame_with_buttons",71,0); 
			}
			else if(layoutObject.prefab == 60) // kingdom head alliance
			{
				spawnObject(layoutObject,"directorContentHead","populate_head_kingdom",200,0);
			}
			else if(layoutObject.prefab == 62) // alliance hall chat frame
			{
				spawnObject(layoutObject,"chatManager","prep_chat_manager",120,0);
			}
			else if(layoutObject.prefab == 63) // single alliance chat message
			{
				spawnObject(layoutObject,"chatManager","populate_chat_msg",0,0);
			}
			else if(layoutObject.prefab == 64) // account creation frame
			{
				spawnObject(layoutObject,"directorContentFrame","populate_settings_account",358,0);
			}
			else if(layoutObject.prefab == 65) // magic schools select and the info
			{
				spawnObject(layoutObject,"directorContentRL","populate_magic_schools",120,0);
			}
			else if(layoutObject.prefab == 66) // spell rows
			{
				spawnObject(layoutObject,"directorContentFrame","populate_spell",0,0);
			}
			else if(layoutObject.prefab == 67) // spell unavailable
			{
				spawnObject(layoutObject,"directorContentRL","populate_empty",0,0);
			}
			else if(layoutObject.prefab == 68) // village/kingdom/alliance stats
			{
				spawnObject(layoutObject,"directorContentFrame","populate_stats",0,0);
			}
			else if(layoutObject.prefab == 69) // population
			{
				spawnObject(layoutObject,"directorContentFrame","populate_population",0,0);
			}
			else if(layoutObject.prefab == 70 || layoutObject.prefab==73 || layoutObject.prefab==75 || layoutObject.prefab==77 || layoutObject.prefab==95) // generic 42
			{
				spawnObject(layoutObject,string.Empty,string.Empty,42,0);
			}
			else if(layoutObject.prefab == 71) // 70 generic frame with halfed over flow
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_effect",70,0);
			}
			else if(layoutObject.prefab == 72) // council member frame
			{
				spawnObject(layoutObject,"directorContentRL","populate_council_member",130,0);
			}
			else if(layoutObject.prefab == 74) // alliance drill down
			{
				spawnObject(layoutObject,"directorRanking","populate_alliance",100,0);
			}
			else if(layoutObject.prefab == 76) // alliance war status
			{
				spawnObject(layoutObject,"directorContentRL","populate_war_status",110,0);
			}
			else if(layoutObject.prefab == 78) // warrant head page
			{
				// A fallback of 0 means the cursor moves only by the height the director component
				// sets on recycleGameObject or destroyer during populate.
				spawnObject(layoutObject,"directorContentRL","populate_head",0,0); // random height
			}
			else if(layoutObject.prefab == 79) // specialty row
			{
				spawnObject(layoutObject,"directorContentRL","populate_specialty",130,0); 
			}
			else if(layoutObject.prefab == 80) // deplared war info blurb
			{
				spawnObject(layoutObject,"directorContentRL","populate_war_info",0,0); // random height
			}
			else if(layoutObject.prefab == 81) // war report page enemy
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_war_member",102,0);
			}
			else if(layoutObject.prefab == 82) // end of war army report
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_small_bar_two",42,0);
			}
			else if(layoutObject.prefab == 83) // building/research
			{
				spawnObject(layoutObject,"directorContentFrame","populate_rnb",0,0);
			}
			else if(layoutObject.prefab == 84) // castle upgrades
			{
				spawnObject(layoutObject,"directorContentFrame","populate_castle_upgrade",0,0);
			}
			else if(layoutObject.prefab == 85) // castle vault
			{
				spawnObject(layoutObject,"directorContentFrame","populate_castle_vault",0,0);
			}
			else if(layoutObject.prefab == 86) // ah resources
			{
				spawnObject(layoutObject,"directorContentRL","populate_ah_resources",120,0);
			}
			else if(layoutObject.prefab == 87) // ah 42
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_bar_ah",42,0);
			}
			else if(layoutObject.prefab == 88) // ah resources
			{
				spawnObject(layoutObject,"directorContentFrame","populate_ah_resource",0,0);
			}
			else if(layoutObject.prefab == 89) // ah offer
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_ah_offer",52,0);
			}
			else if(layoutObject.prefab == 90) // ah my offer
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_my_ah_offer",72,0);
			}
			else if(layoutObject.prefab == 91) // ah log
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_ah_log",72,0);
			}
			else if(layoutObject.prefab == 92) // declare war screen
			{
				spawnObject(layoutObject,"directorContentFrame","populate_declaration",0,0);
			}
			else if(layoutObject.prefab == 93) // list of possible targets
			{
				spawnObject(layoutObject,"directorContentFrame","populate_war_targets",0,0);
			}
			else if(layoutObject.prefab == 94)
			{
				spawnObject(layoutObject,"directorContentFrame","populate_settings_music",0,0);
			}
			else if(layoutObject.prefab == 96) // alchemy project
			{
				spawnObject(layoutObject,"directorContentFrame","populate_alchemy_project",208,0);
			}
			else if(layoutObject.prefab == 97||layoutObject.prefab==98) // private message
			{
				spawnObject(layoutObject,"chatManager","populate_pm",0,0);
			}
			else if(layoutObject.prefab == 99) // private message header
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_inbox",42,0);
			}
			else if(layoutObject.prefab == 101) // Inventory slot
			{
				spawnObject(layoutObject,"directorChampionInventory","populate_inventory_row",100,0);
			}
			else if(layoutObject.prefab == 103) // device
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_device",62,0);
			}
			else if(layoutObject.prefab == 104) // initial login
			{
				spawnInitialLogin(layoutObject);
			}
			else if(layoutObject.prefab == 105) // combat SR
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_sr",62,0);
			}
			else if(layoutObject.prefab == 106) // chat only
			{
				spawnObject(layoutObject,"chatManager","prep_chat_manager",160,0);
			}
			else if(layoutObject.prefab == 107) // champ effects
			{
				spawnObject(layoutObject,"directorContentRL","populate_champion_effect",90,0);
			}
			else if(layoutObject.prefab == 108) // list of 3 buttons
			{
				spawnObject(layoutObject,"directorContentRL","populate_3_buttons",80,0);
			}
			else if(layoutObject.prefab == 109) // castle vault
			{
				spawnObject(layoutObject,"directorContentRL","populate_vault",0,0);
			}
			else if(layoutObject.prefab == 110) // temple
			{
				spawnObject(layoutObject,"directorContentFrame","populate_temple",0,0);
			}
			else if(layoutObject.prefab == 111) // temple head
			{
				spawnObject(layoutObject,"directorContentRL","populate_temple_head",0,0);
			}
			else if(layoutObject.prefab == 112) // avatar
			{
				spawnObject(layoutObject,"directorContentRL","populate_avatar",0,0);
			}
			else if(layoutObject.prefab == 113 || layoutObject.prefab == 114) // generic 42
			{
				spawnObject(layoutObject,string.Empty,string.Empty,42,0);
			}
			else if(layoutObject.prefab == 115) // tutorial
			{
				// this object doesn't shrink the layout instead it's sibling and attached to another spawned object
				spawnTutorial(layoutObject);
			}
			else if(layoutObject.prefab == 116) // initial login step 2
			{
				spawnInitialWelcome(layoutObject);
			}
			else if(layoutObject.prefab == 117) // canvas + icon
			{
				spawnObject(layoutObject,"directorContentRL","populate_with_icon",0,0);
			}
			else if(layoutObject.prefab == 118) // settings
			{
				spawnObject(layoutObject,"directorContentFrame","populate_settings",0,0);
			}
			else if(layoutObject.prefab == 119) // pack selection object
			{
				spawnObject(layoutObject,"directorContentFrame","populate_coin_pack",0,0);
			}
			else if(layoutObject.prefab == 120) // realm list
			{
				spawnInitialRealmList(layoutObject);
			}
			else if(layoutObject.prefab == 121) // profession v2
			{
				spawnObject(layoutObject,"directorContentFrame","populate_profession_frame_v2",0,0);
			}
			else if(layoutObject.prefab == 122) // leadership
			{
				spawnObject(layoutObject,"directorContentRL","populate_leadership",80,0);
			}
			else if(layoutObject.prefab == 123) // main zone 208 size that a user sees a lot
			{
				spawnObject(layoutObject,"directorContentFrame","populate_zone",208,0);
			}
			else if(layoutObject.prefab == 124) // search
			{
				spawnObject(layoutObject,"directorContentRL","populate_search",70,0);
			}
			else if(layoutObject.prefab == 125) // single unit v2
			{
				spawnObject(layoutObject,"directorContentFrame","populate_unit_v2",0,0);
			}
			else if(layoutObject.prefab == 126) // war target info
			{
				spawnObject(layoutObject,"directorSmallFrame","populate_war_stats",102,0);
			}
			else
			{
				// Unknown numbers are logged and skipped, leaving the cursor as it was.
				Debug.Log("!!! prefab method ("+layoutObject.prefab+ ") not found !!!");
			}
		}
		/// <summary>
		/// texts[0] picks the target: "2" or "3" select those pointer slots, and any other value
		/// selects slot 1. texts[1] names a component on that object and texts[2] names the method
		/// that receives the whole entry by SendMessage. The slot must have been filled by an
		/// earlier spawnObject call.
		/// </summary>
		private void processAction(JNLayoutObject layoutObject)
		{
			GameObject pointer = vault.data.objectPointer1;
			if(layoutObject.texts[0]=="2")
			{
				pointer = vault.data.objectPointer2;
			}
			else if(layoutObject.texts[0]=="3")
			{
				pointer = vault.data.objectPointer3;
			}
			pointer.GetComponent(layoutObject.texts[1]).SendMessage(layoutObject.texts[2],layoutObject);
		}
		/// <summary>
		/// Adds a 10-unit gap, places the prefab at x 320, y -cursor under the default canvas,
		/// populates it and advances by its height. For example, prefab 30 at cursor 183 is placed
		/// at y -193; with no component height set, the cursor becomes 393.
		/// </summary>
		private void spawnObject(JNLayoutObject layoutObject, string directorClass, string directorMethod, int elementHeight, int objectPointer=0)
		{
	currentPosition+=10;
			Transform d = this.transform;
			// Moving this transform also moves d, since both name the same Transform.
			this.transform.position = new Vector3(320,(currentPosition*-1),0);
			GameObject layoutElement = objectManager.Instantiate(prefabs[layoutObject.prefab],d.position,defaultCanvas);
			if(directorMethod!=string.Empty)
			{
				// SendMessage runs the method at once, so the director can set the component
				// height that is read just below.
				layoutElement.GetComponent(directorClass).SendMessage(directorMethod,layoutObject);
			}
			// Height priority is a positive recycleGameObject height, then a positive destroyer
			// height, then the fallback. When recycleGameObject is present with height 0,
			// destroyer is not consulted.
			recycleGameObject recycleObject = layoutElement.GetComponent<recycleGameObject>();
			destroyer buildObject = layoutElement.GetComponent<destroyer>(); // for the most part everything uses this
			if(recycleObject!=null)
			{
				if(layoutElement.GetComponent<recycleGameObject>().height>0)
				{
					currentPosition+=layoutElement.GetComponent<recycleGameObject>().height;
				}
				else
				{
					currentPosition+=elementHeight;
				}
			}
			else if(buildObject!=null)
			{
				if(layoutElement.GetComponent<destroyer>().height>0)
				{
					currentPosition+=layoutElement.GetComponent<destroyer>().height;
				}
				else
				{
					currentPosition+=elementHeight;
				}
			}
			else
			{
				currentPosition+=elementHeight;
			}
			// A slot of 0 stores nothing. Slots 1 to 3 overwrite the shared pointer that
			// processAction reads.
			if(objectPointer==1)
			{
				vault.data.objectPointer1 = layoutElement;
			}
			else if(objectPointer==2)
			{
				vault.data.objectPointer2 = layoutElement;
			}
			else if(objectPointer==3)
			{
				vault.data.objectPointer3 = layoutElement;
		Debug.Log("vault Pointer 3: "+layoutElement.name);
			}
		}
		/// <summary>
		/// Follows the same shadow-and-popup pattern as the popup in startLoading, but fills it
		/// from this entry through populate_custom. It replaces the shadowObject field and leaves
		/// the cursor alone.
		/// </summary>
		private void spawnCustomPopup(JNLayoutObject layoutObject)
		{
			Vector3 shadowPosition = new Vector3 (Screen.width/2, 0, 0);
			shadowObject = objectManager.Instantiate(prefabs[17],shadowPosition,uiCanvas);
			shadowObject.transform.localScale = new Vector3(1,1,1);
			Vector3 position = new Vector3 (Screen.width/2, Screen.height*0.95f, 0);
			GameObject popupObject = objectManager.Instantiate(prefabs[layoutObject.prefab],position,uiCanvas);
			popupObject.GetComponent<directorPopupMessage>().populate_custom(layoutObject,900,this,shadowObject);
			popupObject.transform.localScale = new Vector3(1,1,1);
		}
		/// <summary>
		/// icons[0] "c" anchors the tutorial in the content, offset from the current cursor.
		/// Otherwise icons[2] "4" attaches it to the top bar and any other value attaches it to the
		/// bottom tab. icons[1] is the vertical offset.
		/// </summary>
		private void spawnTutorial(JNLayoutObject layoutObject)
		{
			hasTutorial = true;
			// "*mid*" is replaced in place by half the screen height, computed in integers. A
			// screen 1080 high gives "540", which int.Parse below can read.
			if(layoutObject.icons[1]=="*mid*")
			{
				float yAnchor = Screen.height/2;
				layoutObject.icons[1] = yAnchor.ToString();
				Debug.Log("overriding position to:"+layoutObject.icons[1]);
			}
			if(layoutObject.icons[0]=="c")
			{
				Transform d = this.transform;
				// The offset in icons[1] is added to the negated cursor. For example, a cursor of
				// 400 with icons[1] "60" places the tutorial at y -340.
				this.transform.position = new Vector3(320,((currentPosition*-1)+int.Parse(layoutObject.icons[1])),0);
				GameObject populateObject = objectManager.Instantiate(prefabs[layoutObject.prefab],d.position,defaultCanvas);
				populateObject.GetComponent<directorSimpleContent>().populateTutorial(layoutObject);
				tutorialObject = populateObject;
			}
			else if(layoutObject.icons[2]=="4")
			{
				Transform d = vault.data.topBar.transform;
				this.transform.position = new Vector3(320,int.Parse(layoutObject.icons[1])*1,0);
				GameObject populateObject = objectManager.Instantiate(prefabs[layoutObject.prefab],d.position,vault.data.topBar);
	                // The local position set after instantiation decides the final placement under
	                // the top bar: x 0 and y equal to icons[1].
	                populateObject.transform.localPosition = new Vector3(0, int.Parse(layoutObject.icons[1]), 0);
				populateObject.GetComponent<directorSimpleContent>().populateTutorial(layoutObject);
				populateObject.transform.localScale = new Vector3(1,1,1);
				tutorialObject = populateObject;
			}
			else
			{
				Transform d = vault.data.bottomTab.transform;
				this.transform.position = new Vector3(320,int.Parse(layoutObject.icons[1])*1,0);
				GameObject populateObject = objectManager.Instantiate(prefabs[layoutObject.prefab],d.position,vault.data.bottomTab);
	                populateObject.transform.localPosition = new Vector3(0, int.Parse(layoutObject.icons[1]), 0);
				populateObject.GetComponent<directorSimpleContent>().populateTutorial(layoutObject);
				populateObject.transform.localScale = new Vector3(1,1,1);
				tutorialObject = populateObject;
			}
		}
		/// <summary>
		/// The red message is always placed at y -250 in the scroll content with no gap, whatever
		/// the cursor, and reserves 200 units.
		/// </summary>
		private void spawnInitialMessageRed(JNLayoutObject layoutObject)
		{
			int objectHeight = 200;
			GameObject layoutElement = objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(320,(250*-1),0),scrollContent);
			layoutElement.GetComponent<directorInitialMessageRed>().populate_message(layoutObject);
			currentPosition+=objectHeight;
		}
		private void spawnInitialMessageGreen(JNLayoutObject layoutObject)
		{
			int objectHeight = 200;
			// Centres a 916-unit frame vertically. For example, a screen 1080 high at scale 1
			// gives -(1080 - 916)/2 = -82.
			float fixedPosition = ((Screen.height-(916*vault.data.cameraScale))/2)*-1;
			objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(320,(fixedPosition),0),scrollContent);
			currentPosition+=objectHeight;
		}
		/// <summary>
		/// Places a 678-unit frame at a fixed vertical centre and slides it in sideways, then
		/// populates it as a race pick (22) or a confirmation (23).
		/// </summary>
		private void spawnInitialPickRace(JNLayoutObject layoutObject)
		{
			int objectHeight = 678;
			currentPosition+=10;
			int objectOffset = 640; // how far to the right
			int objectCenter = 320; // horizontal center
			// The fixed position is converted back to layout units by dividing by cameraScale. For
			// example, a screen 1280 high at scale 1 gives -(1280 - 840)/2 = -220.
			float fixedPosition = ((Screen.height-((684+156)*vault.data.cameraScale))/2)*-1/vault.data.cameraScale;
			Debug.Log(fixedPosition+"=((((" + Screen.height+") - ((684+156)*"+vault.data.cameraScale+"))/2)*-1) /"+vault.data.cameraScale);
			// links[1] "-1" starts the frame off the left side at x -320 and moves it right;
			// otherwise it starts at x 960 and moves left.
			if(layoutObject.links[1]=="-1")
			{
				objectOffset = objectOffset*-1;
			}
			GameObject layoutElement = objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(objectCenter+objectOffset,fixedPosition,0),scrollContent);
			layoutElement.transform.localScale = new Vector3(1,1,1);
			Debug.Log("Width:"+Screen.width+" Height:"+Screen.height+" offset:"+objectOffset+" center:"+objectCenter+" scale:"+vault.data.cameraScale);
			if(layoutObject.links[1]=="-1")
			{
				layoutElement.GetComponent<messageFrameMover>().animate_to_screen_right(1,0);
			}
			else
			{
				layoutElement.GetComponent<messageFrameMover>().animate_to_screen_left(1,0);
			}
			if(layoutObject.prefab == 22) // select race red
			{
				layoutElement.GetComponent<directorInitialSelectRace>().populate_message(layoutObject);
			}
			else if(layoutObject.prefab == 23) // confirm race
			{
				layoutElement.GetComponent<directorInitialSelectRace>().populate_message_confirm(layoutObject);
			}
			else
			{
				Debug.Log("WTF spawnInitialPickRace");
			}
			// A negative fixedPosition adds to the cursor; in the example above it grows by 678 +
			// 220 = 898. The cast truncates fractional positions.
			currentPosition+=objectHeight-(int)fixedPosition;
		}
		/// <summary>
		/// Works like the race pick but always starts at x 960, passes 0.6 to the mover and
		/// populates only prefab 24.
		/// </summary>
		private void spawnInitialCreateKingdom(JNLayoutObject layoutObject)
		{
			int objectHeight = 678;
			currentPosition+=10;
			float fixedPosition = ((Screen.height-((684+156)*vault.data.cameraScale))/2)*-1/vault.data.cameraScale;
			Debug.Log(fixedPosition+"=((((" + Screen.height+") - ((684+156)*"+vault.data.cameraScale+"))/2)*-1) /"+vault.data.cameraScale);
			GameObject layoutElement = objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(960,fixedPosition,0),scrollContent);
			if(layoutObject.links[1]=="-1")
			{
				layoutElement.GetComponent<messageFrameMover>().animate_to_screen_right(0.6f,0);
			}
			else
			{
				layoutElement.GetComponent<messageFrameMover>().animate_to_screen_left(0.6f,0);
			}
			if(layoutObject.prefab == 24)
			{
				layoutElement.GetComponent<directorInitialCreateKingdom>().populate_message(layoutObject);
			}
			else
			{
				Debug.Log("WTF spawnInitialCreateKingdom");
			}
			currentPosition+=objectHeight-(int)fixedPosition;
		}
		/// <summary>
		/// Same placement and slide as the kingdom frame, but the frame goes under the default
		/// canvas and is filled by populate_login.
		/// </summary>
		private void spawnInitialLogin(JNLayoutObject layoutObject)
		{
			int objectHeight = 678;
			currentPosition+=10;
			float fixedPosition = ((Screen.height-((684+156)*vault.data.cameraScale))/2)*-1/vault.data.cameraScale;
			Debug.Log(fixedPosition+"=((((" + Screen.height+") - ((684+156)*"+vault.data.cameraScale+"))/2)*-1) /"+vault.data.cameraScale);
			GameObject layoutElement = objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(960,fixedPosition,0),defaultCanvas);
			if(layoutObject.links[1]=="-1")
			{
				layoutElement.GetComponent<messageFrameMover>().animate_to_screen_right(0.6f,0);
			}
			else
			{
				layoutElement.GetComponent<messageFrameMover>().animate_to_screen_left(0.6f,0);
			}
			layoutElement.GetComponent<directorInitial>().populate_login(layoutObject);
			currentPosition+=objectHeight-(int)fixedPosition;
		}
		/// <summary>
		/// Prefab 21 builds the welcome frame in place and advances the cursor. Prefab 116 slides
		/// in a second step with three text blocks and an input field, and adds only the 10-unit
		/// gap.
		/// </summary>
		private void spawnInitialWelcome(JNLayoutObject layoutObject)
		{
			int objectHeight = 678;
			currentPosition+=10;
			float fixedPosition = ((Screen.height-(840*vault.data.cameraScale))/2)*-1/vault.data.cameraScale;
			if(layoutObject.prefab==21)
			{
				Debug.Log("initial welcome");
				GameObject layoutElement = objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(320,fixedPosition,0),defaultCanvas);	
				layoutElement.GetComponent<directorPopupMessage>().msg_title.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[0];
				layoutElement.GetComponent<directorPopupMessage>().msg_bottom.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[1];
				// Listeners run in the order added, so the frame starts sliding off before the
				// request for links[1] is sent.
				layoutElement.GetComponent<directorPopupMessage>().msg_button.GetComponent<Button>().onClick.AddListener(()=>{
					layoutElement.GetComponent<messageFrameMover>().animate_off_screen_left(0.3f,0);
				});
				layoutElement.GetComponent<directorPopupMessage>().msg_button.GetComponent<Button>().onClick.AddListener(()=>{
					layoutElement.GetComponent<directorPopupMessage>().msg_button.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1],"1",string.Empty);
				});
				layoutElement.GetComponent<directorPopupMessage>().msg_button_text.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.links[0];
	    		currentPosition+=objectHeight-(int)fixedPosition;
			}
			else if(layoutObject.prefab==116) // step 2
			{
				Debug.Log("initial welcome step 2");
				fixedPosition = ((Screen.height-((684+156)*vault.data.cameraScale))/2)*-1/vault.data.cameraScale;
				GameObject layoutElement = objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(960,fixedPosition,0),defaultCanvas);
					layoutElement.GetComponent<messageFrameMover>().animate_to_screen_left(0.6f,0);
				layoutElement.GetComponent<directorPopupMessage>().msg_title.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[0];
				layoutElement.GetComponent<directorPopupMessage>().msg_bottom.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[1];
				layoutElement.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[2];
				layoutElement.GetComponent<directorSimpleContent>().textObject2.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[3];
				layoutElement.GetComponent<directorSimpleContent>().textObject3.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[4];
				// The input field is pre-filled only when exactly six texts are present; with five
				// texts only, it keeps its prefab value.
				if(layoutObject.texts.Count==6)
				{
					layoutElement.GetComponent<directorPopupMessage>().input.GetComponent<InputField>().text=layoutObject.texts[5];
				}
				layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(()=>{
					layoutElement.GetComponent<messageFrameMover>().animate_off_screen_left(0.3f,0);
				});
				layoutElement.GetComponent<directorPopupMessage>().msg_button.GetComponent<Button>().onClick.AddListener(()=>{
					layoutElement.GetComponent<messageFrameMover>().animate_off_screen_left(0.3f,0);
				});
				layoutElement.GetComponent<directorPopupMessage>().msg_button.GetComponent<Button>().onClick.AddListener(()=>{
					// The user's input is escaped with Uri.EscapeDataString and appended to
					// links[1], so spaces and reserved characters reach the server in encoded
					// form.
					layoutElement.GetComponent<directorPopupMessage>().msg_button.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1]+Uri.EscapeDataString(layoutElement.GetComponent<directorPopupMessage>().input.GetComponent<InputField>().text),"1",string.Empty);
				});
				layoutElement.GetComponent<directorPopupMessage>().msg_button_text.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.links[0];
				layoutElement.GetComponent<directorPopupMessage>().msg_button_optional.GetComponent<Button>().onClick.AddListener(()=>{
					layoutElement.GetComponent<messageFrameMover>().animate_off_screen_left(0.3f,0);
				});
				layoutElement.GetComponent<directorPopupMessage>().msg_button_optional.GetComponent<Button>().onClick.AddListener(()=>{
					// The optional button slides the frame off like the main button, then requests
					// links[2].
					layoutElement.GetComponent<directorPopupMessage>().msg_button_optional.GetComponent<talkToServer>().downloadUrl(layoutObject.links[2],"1",string.Empty);
				});
			}
		}
		/// <summary>
		/// Builds the realm list inside the frame's scroll area from texts[3] onward. An entry
		/// containing "*h*" becomes a header row; one containing "*r*" becomes a realm row with an
		/// icon and a button. Each header or realm row takes 50 units, and every entry, matching or
		/// not, adds 20 more.
		/// </summary>
		private void spawnInitialRealmList(JNLayoutObject layoutObject)
		{
			int objectHeight = 678;
			currentPosition+=10;
			int objectOffset = 0;
			int startAt = 3;
			float fixedPosition = ((Screen.height-((684+156)*vault.data.cameraScale))/2)*-1/vault.data.cameraScale;
			Debug.Log(fixedPosition+"=((((" + Screen.height+") - ((684+156)*"+vault.data.cameraScale+"))/2)*-1) /"+vault.data.cameraScale);
			GameObject layoutElement = objectManager.Instantiate(prefabs[layoutObject.prefab],new Vector3(960,fixedPosition,0),defaultCanvas);
				layoutElement.GetComponent<messageFrameMover>().animate_to_screen_left(0.6f,0);
			layoutElement.GetComponent<directorPopupMessage>().msg_title.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[0];
			layoutElement.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[1];
			layoutElement.GetComponent<directorSimpleContent>().textObject2.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[2];
			layoutElement.GetComponent<directorSimpleContent>().textObject3.GetComponent<TMPro.TextMeshProUGUI>().text=layoutObject.texts[3];
			for(;startAt<layoutObject.texts.Count;startAt++)
			{
				// The header check comes first, so an entry containing both markers becomes a
				// header. The fields are split on '|', and index 1 holds the header label.
				if(layoutObject.texts[startAt].IndexOf("*h*")!=-1)
				{
					string[] rowData = layoutObject.texts[startAt].Split('|');
					Vector3 rowOffset = new Vector3(320,(currentPosition)-objectOffset,0);
					GameObject rowElement = objectManager.Instantiate(layoutElement.GetComponent<directorPopupMessage>().prefabs[1],rowOffset,layoutElement.GetComponent<directorPopupMessage>().scrollRect);
					rowElement.transform.localScale = new Vector3(1,1,1);
					// The world position given to Instantiate is replaced by this local position,
					// so rows stack at 0, -70, -140 and so on inside the scroll area.
					rowElement.transform.localPosition = new Vector3(0,(objectOffset*-1),0);
					rowElement.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text=rowData[1];
					objectOffset+=50;
				}
				else
				{
					if(layoutObject.texts[startAt].IndexOf("*r*")!=-1)
					{
						string[] rowData = layoutObject.texts[startAt].Split('|');
						Vector3 rowOffset = new Vector3(320,(currentPosition)-objectOffset,0);
						GameObject rowElement = objectManager.Instantiate(layoutElement.GetComponent<directorPopupMessage>().prefabs[0],rowOffset,layoutElement.GetComponent<directorPopupMessage>().scrollRect);
						rowElement.transform.localScale = new Vector3(1,1,1);
						rowElement.transform.localPosition = new Vector3(0,(objectOffset*-1),0);
						rowElement.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text=rowData[2];
						// Fields are icon name, label and realm argument. The icon is loaded from
						// Resources under images/icons/.
						rowElement.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite=Resources.Load<Sprite>("images/icons/"+rowData[1]);
						if(rowData[3]!=string.Empty)
						{
							// rowElement and rowData are declared inside the loop body, so each
							// listener captures its own row. Its button slides the frame off,
							// passing 1, and requests links[0] followed by rowData[3].
							rowElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(()=>{
							    layoutElement.GetComponent<messageFrameMover>().animate_off_screen_left(0.3f,1);
							});
							rowElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(()=>{
							    rowElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0]+rowData[3],"1",string.Empty);
							});
						}
						else
						{
							// A realm row with an empty argument gets no listeners and its button
							// is hidden.
							rowElement.GetComponent<directorSimpleContent>().buttonObject.SetActive(false);
						}
						objectOffset+=50;
					}
				}
				objectOffset+=20;
			}
			// The scroll area is 550 wide and as tall as the rows plus 10. For example, one header
			// and one realm row give 140 + 10 = 150.
			layoutElement.GetComponent<directorPopupMessage>().scrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(550,objectOffset+10);
			currentPosition+=objectHeight-(int)fixedPosition;
		}
		/// <summary>
		/// Only writes a log line and touches no layout state.
		/// </summary>
		private void examples()
		{
			Debug.Log("examples");
		}
	}
}
