// The part of the Unity scene: its objects, the prefabs that layoutManager and the directors spawn, and what
// the Inspector wires (fields, sliders, buttons). Read off the scripts; the tests build the same scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;

/// <summary>
/// Builds the whole scene in code from the string tables below. make creates an object, adds the
/// components its spec names, and recursively creates a child object for each empty GameObject
/// field of the game's scripts. Each child's components come from a per-spec override, from fields,
/// or from a row spec. prefab wraps make for the assets that layoutManager and the directors spawn,
/// then applies rows=, child.field links and slider input wiring. build resets engine state and
/// hands load to Engine.load; load makes the fixed objects, every prefab and the references between
/// them.
/// </summary>
public static class scene
{
	// what each object is made of: T TextMeshProUGUI, X Text, I Image, B Button (with its Image and talkToServer),
	// F InputField, P TMP_InputField, S Slider with sliderController (Q: moved by adjust_spirit_value,
	// U: adjust_music_volume, V: adjust_sound_volume), D directorSimpleContent, M messageFrameMover,
	// R directorMessageRow, W directorContentRLRow, L LayoutElement, C ScrollRect, Y destroyer, Z recycleGameObject;
	// other words are classes; @name is a row's spec
	static readonly string[] fieldTable = {
		"armyManager: melee1=@cell melee2=@cell melee3=@cell melee4=@cell ranged1=@cell ranged2=@cell ranged3=@cell ranged4=@cell special1=@cell special2=@cell special3=@cell special4=@cell icon=I title=T",
		"battleManager: general_bottom=@general general_top=@general",
		"chatManager: button=B button2=B button3=B color_overlay=I frame_tile=I icon=I input_field=P text=T text2=T text3=T text4=T text5=T text6=T",
		"directorChampionInventory: champion_icon=I slot_1_image=@slot slot_2_image=@slot slot_3_image=@slot slot_4_image=@slot slot_5_image=@slot slot_6_image=@slot slot_7_image=@slot slot_8_image=@slot",
		"directorChampionProfile: frame_icon=I",
		"directorChatFrame: chat_box_text=T",
		"directorContentFrame: disabled_shadow=I frame_bottom=I frame_button_1=B frame_button_2=B frame_button_3=B frame_button_text_1=T frame_button_text_2=T frame_button_text_3=T frame_icon=I frame_icon2=I frame_icon3=I frame_text=TX frame_text2=TX frame_text3=TX frame_text4=TX frame_text5=T frame_text6=T frame_text7=T frame_text8=T frame_text9=T frame_tile=I frame_title=T frame_top=I icon_border=I input_field=F input_field2=FT input_field3=F input_field4=F progress_bar=I shadow=I slider=S",
		"directorContentHead: head_frame_icon=I head_frame_text=TX progress_bar=I progress_bar2=I progress_bar3=I text1_1=T text1_2=T text1_3=T text1_4=T text1_5=T text1_6=T text2_1=T text2_2=T text2_3=T text2_4=T text2_5=T text2_6=T",
		"directorContentRL: button1=B button1_text=T button2=B button2_text=T button3=B button3_text=T button4=B button5=B frame_tile=I icon=I icon2=I icon3=I icon4=I icon5=I input=P progress_bar=I progress_bar2=I progress_bar3=I slider=S text=TX text2=T text3=T text4=T title=T",
		"directorContentRLRow: row_icon=B row_shadow=I row_text=T row_text2=T row_text3=T",
		"directorHomeStats: stats_c1_1=T stats_c1_2=T stats_c1_3=T stats_c1_4=T stats_c1_5=T stats_c1_6=T stats_c2_1=T stats_c2_2=T stats_c2_3=T stats_c2_4=T stats_c2_5=T stats_c2_6=T stats_c3_1=T stats_c3_2=T stats_c3_3=T stats_c3_4=T stats_c3_5=T stats_c3_6=T stats_icon=I",
		"directorInitial: button_1=B button_2=B button_back=B frame_icon=I input_field=F input_field2=F text1=T text2=T text3=T text4=T text5=T title=T",
		"directorInitialCreateKingdom: button_1=B button_back=B enter_kingdom_name=T frame_icon=I input_field=F title=T",
		"directorInitialMessageRed: text=T",
		"directorInitialSelectRace: button_1=B button_2=B button_3=B button_4=B button_5=B button_6=B button_back=B frame_icon=I race_1=T race_2=T race_3=T race_4=T race_5=T race_6=T title=T",
		"directorMessageRow: button=B button_text=T frame_icon=I frame_icon2=I frame_text=LT frame_text2=T shadow=I",
		"directorPaging: arrow_left=B arrow_right=B",
		"directorPopupMessage: input=F msg_bottom=IT msg_button=B msg_button_optional=B msg_button_optional_text=T msg_button_text=T msg_tile=I msg_title=T msg_top=I scrollRect=C",
		"directorRanking: alliance_name=T button_alliance=B button_kingdom1=B button_kingdom2=B colorOverlay=I icon=I kingdom_name=T land=T land_txt=T members=T members_txt=T position=T text_3=T text_4=T",
		"directorSimpleContent: buttonObject=B buttonObject2=B iconObject=I iconObject2=IM iconObject3=M iconObject4=M iconObject5=M textObject=T textObject2=IT textObject3=T textObject4=T",
		"directorSmallFrame: button1=B button1_text=T button2=B button2_text=T button3=B button4=B button4_text=T button5=B button5_text=T button6=B button6_text=T icon=I icon2=I icon3=I small_frame_text=TX small_frame_tile=I text1=TX text2=T text3=T text4=TX text5=TX text6=T text7=T text8=T",
		"directorTopBar: button_1=B button_2=B button_3=B button_4=B button_5=B tab_text_1=T tab_text_2=T tab_text_3=T tab_text_4=T tab_text_5=T",
		"directorTopResourceBar: champion_icon=I champion_spirit=I food=T gold=T mana=T stone=T turns=T champion_level=T topLock=I",
		"sliderController: hover_bg=I hover_text=T input_field=F text1=T text2=T text3=T text4=T",
		"soundController: sliderMusic=U sliderSounds=V",
	};

	// layoutManager.prefabs by id: holder and components, rows=... for the director's own prefabs array,
	// child.field=field for a child's field that the Inspector points at another field's object, panel>field,...
	// for a panel that holds those children; after the colon, the fields its methods use (Class.field where two
	// scripts have one), each a child; rows and children get one for every field, or those that their @spec names
	static readonly string[] prefabTable = {
		"13 Y directorTopResourceBar: champion_icon champion_spirit food gold mana stone topLock turns",
		"17 Y B",
		"61 Y T",
		"1 Z directorChatFrame: chat_box_text",
		"2 Y directorContentFrame: frame_button_1 frame_button_text_1 frame_icon frame_text frame_tile frame_title",
		"4 Z directorSmallFrame: button1 small_frame_text small_frame_tile",
		"5 Z directorSmallFrame rows=icon: button1 small_frame_tile",
		"6 Z directorSmallFrame: button1 small_frame_text",
		"8 Z directorHomeStats: stats_c1_1 stats_c1_2 stats_c1_3 stats_c1_4 stats_c1_5 stats_c1_6 stats_c2_1 stats_c2_2 stats_c2_3 stats_c2_4 stats_c2_5 stats_c2_6 stats_c3_1 stats_c3_2 stats_c3_3 stats_c3_4 stats_c3_5 stats_c3_6 stats_icon",
		"9 Z directorContentHead head_frame_icon=B: head_frame_icon head_frame_text",
		"10 Y",
		"11 Y directorSmallFrame: button1 icon icon2 small_frame_text small_frame_tile text1",
		"12 Y directorContentFrame slider.input_field=input_field slider.frame_button=frame_button_2: frame_button_2 frame_button_text_2 frame_icon frame_text frame_text2 frame_text3 frame_text4 frame_title input_field slider",
		"16 Z directorContentRL: frame_tile text",
		"19 Z directorContentFrame: frame_icon frame_text frame_text2 frame_text3 frame_title",
		"20 Y",
		"21 Y directorPopupMessage directorSimpleContent M: msg_bottom msg_button msg_button_text msg_title",
		"116 Y directorPopupMessage directorSimpleContent M: buttonObject input msg_bottom msg_button msg_button_optional msg_button_text msg_title textObject textObject2 textObject3",
		"22 Y directorInitialSelectRace M: button_1 button_2 button_3 button_4 button_5 button_6 race_1 race_2 race_3 race_4 race_5 race_6 title",
		"23 Y directorInitialSelectRace M: button_1 button_back frame_icon race_1 race_2 title",
		"24 Y directorInitialCreateKingdom M: button_1 button_back enter_kingdom_name frame_icon input_field title",
		"25 Y directorInitialMessageRed: text",
		"28 Y directorInitialMessageRed: text",
		"26 Y T",
		"29 Z directorChampionInventory: champion_icon",
		"30 Z directorContentRL rows=rl: row_icon",
		"32 Z directorContentHead: text1_1 text1_2 text1_3 text1_4 text1_5 text1_6 text2_1 text2_2 text2_3 text2_4 text2_5 text2_6",
		"33 Y directorPaging: arrow_left arrow_right",
		"36 Z directorContentRL: icon icon2 progress_bar progress_bar2 text text2",
		"37 Y directorRanking: alliance_name button_alliance button_kingdom1 button_kingdom2 colorOverlay icon kingdom_name land land_txt position",
		"38 Z directorContentRL rows=rl,rl,rl,rl: button1 button1_text button2 button2_text frame_tile parent_object text title",
		"40 Y directorPopupMessage M rows=msg: msg_button msg_button_optional msg_button_optional_text msg_row_panel msg_tile",
		"41 Y directorPopupMessage M rows=" + popupRows + ": input msg_bottom msg_button msg_button_optional msg_button_optional_text msg_tile msg_title msg_top",
		"42 Z directorContentRL: frame_tile text",
		"43 Y directorContentRL: button1 button1_text button2 button2_text text",
		"44 Y directorSmallFrame: icon small_frame_text small_frame_tile text2",
		"45 Z directorContentHead directorChampionProfile: head_frame_icon head_frame_text progress_bar progress_bar2 progress_bar3 text1_1 text1_2 text1_3 text1_4 text1_5 text1_6 text2_1 text2_2 text2_3 text2_4 text2_5 text2_6 frame_icon",
		"46 Z directorContentRL: frame_tile text",
		"47 Y D: buttonObject textObject",
		"48 Y directorSmallFrame: button1 button2 button3 button4 button4_text button5 button5_text button6 button6_text icon icon2 text1 text2 text3 text4 text5 text6",
		"49 Z directorContentHead: text1_1 text1_2 text1_3 text1_4 text1_5 text1_6 text2_1 text2_2 text2_3 text2_4 text2_5 text2_6",
		"50 Z directorContentFrame: frame_button_2 frame_icon2 frame_text frame_text2 frame_text3 frame_title input_field",
		"51 Y directorContentRL icon=@speciality icon2=@speciality icon3=@speciality icon4=@speciality icon5=@speciality icon6=@speciality icon7=@speciality icon8=@speciality: icon icon2 icon3 icon4 icon5 icon6 icon7 icon8",
		"52 Y directorContentFrame: disabled_shadow frame_bottom frame_button_1 frame_button_2 frame_button_text_1 frame_icon frame_icon2 frame_text frame_text2 frame_text3 frame_text4 frame_tile frame_title frame_top icon_border progress_bar progress_bar_parent shadow",
		"83 Y directorContentFrame: disabled_shadow frame_bottom frame_button_1 frame_button_2 frame_button_text_1 frame_icon frame_icon2 frame_text frame_text2 frame_text3 frame_text4 frame_tile frame_title frame_top icon_border progress_bar progress_bar_parent shadow",
		"54 Y directorContentFrame rows=tmp slider.input_field=input_field slider.frame_button=frame_button_2: disabled_shadow frame_button_2 frame_button_text_2 frame_icon frame_icon2 frame_icon3 frame_text frame_text2 frame_text3 frame_text4 frame_text5 frame_text6 frame_text7 frame_text8 frame_tile frame_title input_field slider",
		"125 Y directorContentFrame rows=tmp slider.input_field=input_field slider.frame_button=frame_button_2: disabled_shadow frame_button_1 frame_button_2 frame_button_text_1 frame_button_text_2 frame_icon frame_icon2 frame_icon3 frame_text frame_text2 frame_text3 frame_text4 frame_text5 frame_text6 frame_text7 frame_text8 frame_tile frame_title input_field slider",
		"55 Z armyClasses.armyManager: icon melee1 melee2 melee3 melee4 ranged1 ranged2 ranged3 ranged4 special1 special2 special3 special4",
		"56 Z directorContentFrame rows=text slider.input_field=input_field slider.frame_button=frame_button_1: frame_button_1 frame_button_2 frame_icon frame_icon2 frame_icon3 frame_text4 frame_text5 frame_text6 frame_text7 frame_title input_field input_field2 slider",
		"57 Y",
		"58 Y directorSmallFrame: button1 button1_text button2 button3 icon small_frame_text",
		"59 Y directorContentRL: button1 button1_text button2 button2_text text",
		"60 Z directorContentHead: head_frame_icon text1_1 text1_2 text1_3 text1_4 text1_5 text1_6 text2_1 text2_2 text2_3 text2_4 text2_5 text2_6",
		"62 Y chatManager directorSmallFrame: button input_field",
		"106 Y chatManager directorSmallFrame: button input_field",
		"63 Y chatManager directorSmallFrame text1>button1,button2,button3 directorSmallFrame.text2>button4,button5 text6>button: button button1 directorSmallFrame.button2 directorSmallFrame.button3 button4 button5 color_overlay frame_tile icon text1 text2 text3 text4 text5 text6",
		"64 Z directorContentFrame: frame_button_1 frame_button_2 frame_button_3 frame_button_text_1 frame_button_text_2 frame_button_text_3 frame_text frame_text2 frame_text3 frame_text4 frame_text5 frame_title input_field input_field2 input_field3 input_field4",
		"65 Y directorContentRL: button1 button2 button3 button4 button5 icon icon2 icon3 icon4 icon5 shadow1 shadow2 shadow3 shadow4 shadow5",
		"66 Y directorContentFrame: disabled_shadow frame_button_1 frame_button_text_1 frame_icon frame_text frame_text2 frame_text3 frame_text4 frame_text5 frame_text6 frame_tile frame_title",
		"67 Z directorContentRL rows=spell: frame_tile icon",
		"68 Z directorContentFrame rows=pair,icon: frame_text frame_text2 frame_tile frame_title shadow",
		"69 Z directorContentFrame rows=pair,icon: disabled_shadow frame_text frame_text2 frame_text3 frame_text4 frame_text5 frame_text6 frame_text7 frame_text8 frame_text9 frame_tile frame_title shadow",
		"70 Y",
		"73 Y",
		"75 Y",
		"77 Y",
		"95 Y",
		"71 Z directorSmallFrame rows=pair: button1 frame_text frame_text2 icon small_frame_tile text1 text2",
		"72 Z directorContentRL: button1 button1_text button2_text icon progress_bar progress_bar2 progress_bar3 text text2 title",
		"74 Y directorRanking: alliance_name button_kingdom1 button_kingdom2 colorOverlay icon land land_txt members members_txt position text_3 text_4",
		"76 Y directorContentRL: button1 button1_text button2 icon text",
		"78 Z directorContentRL: icon text",
		"79 Z directorContentRL: icon icon2 text text2 title",
		"80 Z directorContentRL rows=rl,rl,rl: button1 button1_text button2 button2_text button3 button3_text frame_tile parent_object progress_bar row_icon row_shadow row_text row_text2 row_text3 text text2 text3 text4 title",
		"81 Y directorSmallFrame: button1 button2 button3 button4 button4_text button5 button5_text button6 button6_text icon icon2 icon3 text1 text2 text3 text4 text5 text6",
		"82 Y directorSmallFrame: button1 button1_text button2 button2_text",
		"84 Z directorContentFrame: frame_button_1 frame_text frame_text2 frame_text3 frame_text4 frame_text5 frame_title",
		"85 Z directorContentFrame input_field=@vault input_field2=@vault input_field3=@vault input_field4=@vault: frame_text frame_text2 frame_text3 frame_text4 frame_title input_field input_field2 input_field3 input_field4",
		"86 Y directorContentRL: button1 button2 button3 button4",
		"87 Y directorSmallFrame: button1 button2 button3 button4 text1 text2 text3 text4",
		"88 Z directorContentFrame slider.input_field=input_field slider.frame_button=frame_button_2: frame_button_2 frame_button_text_2 frame_icon frame_text3 frame_text4 frame_title input_field input_field2 slider",
		"89 Y directorSmallFrame: text1 text2",
		"90 Y directorSmallFrame: button1 button1_text text1 text2 text3",
		"91 Y directorSmallFrame: icon text1 text2",
		"92 Z directorContentFrame: frame_button_2 frame_button_text_2 frame_text frame_title",
		"93 Z directorContentFrame rows=target: button buttonObject buttonObject2 frame_text frame_tile frame_title textObject textObject2 textObject3 textObject4",
		"94 Z directorContentFrame soundController: frame_text frame_text2 frame_title sliderMusic sliderSounds",
		"96 Y directorContentFrame: frame_button_1 frame_button_text_1 frame_icon frame_text frame_text2 frame_title",
		"97 Y chatManager directorSmallFrame: chatManager.button chatManager.button2 chatManager.button3 chatManager.color_overlay chatManager.frame_tile chatManager.icon chatManager.text chatManager.text2 chatManager.text3 chatManager.text4 chatManager.text5 chatManager.text6",
		"98 Y chatManager directorSmallFrame: chatManager.button chatManager.button2 chatManager.button3 chatManager.color_overlay chatManager.frame_tile chatManager.icon chatManager.text chatManager.text2 chatManager.text3 chatManager.text4 chatManager.text5 chatManager.text6",
		"99 Z directorSmallFrame: button1 icon icon2 small_frame_text text1",
		"101 Z directorChampionInventory: slot_1_image slot_2_image slot_3_image slot_4_image slot_5_image",
		"103 Z directorSmallFrame: button1 button1_text button2 button2_text icon icon2 text1 text2",
		"104 Y directorInitial M: button_1 button_2 button_back input_field input_field2 text1 text2 text3 text4 text5 title",
		"105 Z directorSmallFrame: button1 icon icon2 icon3 text1 text2 text3 text4 text5 text6",
		"107 Y directorContentRL: frame_tile icon text title",
		"108 Y directorContentRL: button1 button1_text button2 button2_text button3 button3_text",
		"109 Z directorContentRL input=F slider.input_field=input slider.frame_button=button3: button1 button1_text button2 button2_text button3 button3_text frame_tile icon icon2 icon3 icon4 input slider text text2 text3 text4 title",
		"110 Y directorContentFrame: frame_button_1 frame_button_2 frame_button_text_1 frame_button_text_2 frame_icon frame_text frame_text2 frame_text3 frame_title",
		"111 Z directorContentRL: button1 button1_text icon text",
		"112 Z directorContentRL: button1 button1_text icon",
		"113 Y",
		"114 Y",
		"115 Y D: buttonObject buttonObject2 iconObject iconObject2 iconObject3 iconObject4 iconObject5 textObject textObject2",
		"117 Z directorContentRL: button1 icon text",
		"118 Z directorContentFrame rows=simple: buttonObject buttonObject2 frame_tile frame_title textObject textObject2 textObject3",
		"119 Y directorContentFrame: frame_button_1 frame_button_text_1 frame_icon frame_text frame_text2 frame_title",
		"120 Y directorPopupMessage directorSimpleContent M rows=realm,realmHead: msg_title scrollRect textObject textObject2 textObject3",
		"121 Y directorContentFrame: frame_button_1 frame_button_2 frame_button_text_1 frame_button_text_2 frame_icon frame_text frame_text2 frame_text3 frame_text4 frame_title input_field",
		"122 Y directorContentRL: button1 icon text title",
		"123 Y directorContentFrame: frame_bottom frame_button_1 frame_button_text_1 frame_icon frame_text frame_tile frame_title frame_top icon_border progress_bar",
		"124 Y directorContentRL: button1 button1_text input text",
		"126 Y directorSmallFrame: button1 button2 button3 icon icon2 icon3 text1 text2 text3 text4 text5 text6 text7 text8",
	};
	// directorPopupMessage.prefabs 0..26 (20 unused): GenericMessageRow, LargeText, ButtonPrefab, title, unit row,
	// UnitPanel, SliderSpirits, BannerPanel, WarProgress, ProgressPanel, panel text, ResultsPanel, ResultsRow,
	// RowLargeIcons, ResultsRowDescriptive, unit background, SpecialOfferRow, button box, SliderUnits, IconHolder,
	// -, UnitDetailBG, DetailedUnitPanel, EventOrBattlePanel, GenericRectangleButtonPrefab, GreyPanel, WhiteRectangleButtonPrefab
	const string popupRows = "msg,tmp,button,tmp,unit,template,spirits,image,iconRow,panel,panelText,results,msg,large,tmp,iconRow,offer,plain,spirits,iconHolder,plain,unitBg,plain,event,rlm,iconRow,white";
	static readonly Dictionary<string, string> rowTable = new Dictionary<string, string> {
		["plain"] = "Y", ["icon"] = "Y I", ["image"] = "Y I", ["tmp"] = "Y T", ["text"] = "Y X", ["rl"] = "W I",
		["spell"] = "R I: button", ["msg"] = "R L: frame_icon frame_icon2 frame_text", ["large"] = "R L: frame_icon frame_text frame_text2 button shadow",
		["pair"] = "Y R: frame_text frame_text2", ["template"] = "Y R: frame_text frame_icon button button_text", ["iconRow"] = "Y R: frame_icon",
		["offer"] = "Y R: frame_icon frame_icon2 frame_text", ["event"] = "Y R: frame_text", ["button"] = "Y B R: frame_icon frame_text",
		["simple"] = "Y D", ["realm"] = "Y D: textObject iconObject buttonObject", ["realmHead"] = "Y D: textObject", ["iconHolder"] = "Y I D: buttonObject", ["unitBg"] = "Y I D: textObject", ["target"] = "Y D R",
		["results"] = "Y D: iconObject iconObject2 textObject textObject2 buttonObject buttonObject2", ["rlm"] = "Y D: textObject textObject2 textObject3",
		["white"] = "Y D: textObject textObject2 iconObject buttonObject buttonObject2", ["panel"] = "Y R C: frame_text", ["panelText"] = "Y R T L: frame_text",
		["spirits"] = "Y Q", ["unit"] = "Z directorContentFrame rows=tmp: frame_button_1 frame_icon frame_icon2 frame_icon3 frame_text3 frame_text4 frame_text5 frame_text6 frame_text7 frame_title shadow", ["note"] = "Y T M",
		["score"] = "Y D buttonObject=@scoreButton buttonObject2=@scoreButton: textObject textObject2 buttonObject buttonObject2",
		["scoreButton"] = "B D: textObject", ["general"] = "D: iconObject iconObject2 iconObject3", ["cell"] = "D iconObject3=@count: buttonObject iconObject iconObject2 iconObject3 textObject", ["count"] = "D M: textObject",
		["slot"] = "I D: buttonObject iconObject2", ["vault"] = "D: iconObject iconObject2 textObject textObject2", ["speciality"] = "D: textObject textObject2", ["unitCell"] = "Y D: iconObject textObject",
		["effect"] = "Y I directorShadow Renderer",
	};

	// the tab bars' labels, as the prefabs hold them (an empty one: no such tab)
	static readonly Dictionary<int, string> tabLabels = new Dictionary<int, string> {
		[0] = "Messages|Events|Temple|Settings|Help", [18] = "Kingdom|Army|Manage|Castle|Magic",
		[27] = "Champion|Inventory|Actions|Council|", [31] = "World|World events|Quests||",
		[34] = "Alliance|Members|Bastion|Tower|War", [35] = "Economy|Military|Magic|Champion|",
		[53] = "Economy|Military|Defence|Magic|Special", [100] = "Ranking|Kingdom|Messages||", [102] = "Kingdoms|Alliances|Land||",
	};

	/// <summary>
	/// Class.field to component codes, parsed from fieldTable; it is static and filled only on the
	/// first build, then reused by every later one.
	/// </summary>
	static readonly Dictionary<string, string> fields = new Dictionary<string, string>();
	/// <summary>
	/// Row prefabs by kind, so each kind is built once per build and every user of a kind shares
	/// that one object.
	/// </summary>
	static readonly Dictionary<string, GameObject> rows = new Dictionary<string, GameObject>();
	/// <summary>
	/// Holder under which every prefab and row is created; load replaces it on each build.
	/// </summary>
	static GameObject assets;

	// the scene as Unity loads it; the watcher asks the server for the first page when it starts
	public static void build(string server, string first = "index.php")
	{
		// Engine state, map and vault are replaced before anything is made, so nothing from a
		// previous build is picked up.
		Engine.reset();
		act.Map = new JNMapObject();
		vault.data = new vault();
		// Emptied so this build makes new rows under its new assets holder instead of returning
		// objects made for the last one.
		rows.Clear();
		if (fields.Count == 0)
			foreach (string line in fieldTable)
			{
				string[] words = line.Split(' ');
				// Each word after the class name is field=codes, split on its single '='. For
				// example "directorPaging: arrow_left=B" stores "directorPaging.arrow_left" as
				// "B", so a child made for that field gets an Image, a Button and a talkToServer.
				foreach (string word in words.Skip(1)) fields[words[0].TrimEnd(':') + "." + word.Split('=')[0]] = word.Split('=')[1];
			}
		Engine.load(() => load(server));
		// Reads the watcher that load stores in vault.data.watcherObject and gives its
		// talkToServer the page to request first.
		vault.data.watcherObject.GetComponent<talkToServer>().firstPage = first;
	}

	static void load(string server)
	{
		assets = new GameObject("assets");
		Engine.asset(assets);

		// An empty spec adds no components and a null parent makes a root object; these objects
		// serve only as parents and as targets for the fields set below.
		GameObject uiCanvas = make("uiCanvas", "", null);
		GameObject canvas = make("canvas", "", null);
		GameObject mainBg = make("go_main_bg", "I", canvas);
		GameObject title = make("go_title", "T", canvas);
		GameObject scrollView = make("scrollView", "C", canvas);
		GameObject scrollContent = make("scrollContent", "", scrollView);
		GameObject defaultCanvas = make("defaultCanvas", "", scrollContent);
		GameObject bottomTab = make("bottomTab", "bottomTabManager", canvas);
		GameObject bottomChat = make("bottom_tab_chat", "T", bottomTab);
		GameObject bottomLock = make("bottomLock", "I", bottomTab);
		bottomLock.SetActive(false);
		GameObject loading = make("loadingIndicator", "I", uiCanvas);
		GameObject debug = make("debugButton", "B", uiCanvas);
		debug.SetActive(false);
		GameObject music = make("music", "AudioSource", null);
		GameObject sounds = make("sounds", "AudioSource", null);
		GameObject soundManager = make("soundManager", "", null);
		// soundController is added after make, so make creates no children for its GameObject
		// fields; its sources are assigned by hand below.
		soundManager.AddComponent<soundController>();

		vault.data.bottomTab = bottomTab;
		vault.data.loadingIndicator = loading;
		vault.data.debugButton = debug;
		vault.data.music = music;
		vault.data.sounds = sounds;
		vault.data.soundManager = soundManager;
		mainBg.GetComponent<Image>().sprite = Resources.Load<Sprite>("images/background/main_bg");
		loading.GetComponent<Image>().sprite = Resources.Load<Sprite>("images/interface/loading");
		bottomLock.GetComponent<Image>().sprite = Resources.Load<Sprite>("images/interface/lock");
		var sound = soundManager.GetComponent<soundController>();
		sound.soundSource = sounds.GetComponent<AudioSource>();
		sound.MusicSources = music;
		// Ten clips whose names carry their index 0 to 9 in Range order.
		sound.sound = Enumerable.Range(0, 10).Select(i => new AudioClip { name = "sounds/sound_" + i }).ToArray();
		sound.defaultSetting = new UnityEngine.Audio.AudioMixerSnapshot { name = "default" };
		sound.bgSilent = new UnityEngine.Audio.AudioMixerSnapshot { name = "bgSilent" };
		sound.soundMuted = new UnityEngine.Audio.AudioMixerSnapshot { name = "soundMuted" };

		GameObject battleCanvas = make("battleCanvas", "battleClasses.battleManager effectsManager", null);
		var battle = battleCanvas.GetComponent<battleClasses.battleManager>();
		var effects = battleCanvas.GetComponent<effectsManager>();
		// Slots 3 and 4 stay null here and are filled from layout.prefabs[17] and [41] once
		// layoutManager's prefabs exist. The two "image" entries are the same cached object.
		battle.prefabs = new[] { row("unitCell"), row("score"), row("image"), null, null, row("image") };
		// The score row's buttonObject is built from the "scoreButton" spec, so it has a Button
		// whose click calls battle.close_button. Because rows are cached, every user of "score" in
		// this build shares this listener.
		UnityEventTools.AddPersistentListener(battle.prefabs[1].GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick, battle.close_button);
		// row returns the cached "effect" object, so every entry here, in effects.prefabs and
		// MagicEffects, and layout.skill are all one object.
		battle.effects = new[] { row("effect"), row("effect") };
		battle.uiCanvas = uiCanvas;
		battle.battleCanvas = battleCanvas;
		effects.prefabs = new[] { row("effect"), row("effect") };
		effects.MagicEffects = new[] { row("effect"), row("effect") };
		effects.defaultCanvas = battleCanvas;

		// type resolves each word by simple or full name. The watcher gets talkToServer,
		// layoutManager, MyIAPManager and buy.
		GameObject watcher = make("watcher", "watcherClasses.talkToServer layoutManager MyIAPManager buy", null);
		var layout = watcher.GetComponent<layoutManager>();
		watcher.GetComponent<talkToServer>().server = server;
		vault.data.watcherObject = watcher;
		// notChildren excludes every layoutManager field, so make left them all empty and they are
		// assigned here by hand.
		layout.defaultCanvas = defaultCanvas;
		layout.battleCanvas = battleCanvas;
		layout.uiCanvas = uiCanvas;
		layout.scrollView = scrollView;
		layout.scrollContent = scrollContent;
		layout.bottomLock = bottomLock;
		layout.bottom_tab_chat = bottomChat;
		layout.go_title = title;
		layout.go_main_bg = mainBg;
		layout.skill = effects.MagicEffects[0];

		// Indexed by prefab id, so ids up to 126 fit. Ids that neither prefabTable nor tabLabels
		// names, such as 3, 7 and 14, stay null and are skipped by the loop below.
		layout.prefabs = new GameObject[127];
		foreach (string line in prefabTable)
		{
			int id = int.Parse(line.Split(' ')[0]);
			// The first word is the id and the rest of the line is the spec; a non-numeric id
			// makes int.Parse throw.
			layout.prefabs[id] = prefab("prefab " + id, line.Substring(line.IndexOf(' ') + 1));
		}
		// Reuses the lock sprite loaded onto bottomLock above, so this has to run after that load.
		layout.prefabs[13].GetComponent<directorTopResourceBar>().topLock.GetComponent<Image>().sprite = bottomLock.GetComponent<Image>().sprite;
		var head = layout.prefabs[9].GetComponent<directorContentHead>();
		// Prefab 9 overrides head_frame_icon to B so that it has a Button. Its click calls
		// toggle_text_visibility with head_frame_text as the argument.
		UnityEventTools.AddObjectPersistentListener<GameObject>(head.head_frame_icon.GetComponent<Button>().onClick, head.toggle_text_visibility, head.head_frame_text);
		// Only the destroyer of prefab 119 gets this height; every other destroyer keeps its own
		// value.
		layout.prefabs[119].GetComponent<destroyer>().height = 208;
		// a tab bar has a tab (its button and label) for each label it holds
		foreach (var tabs in tabLabels)
		{
			// Each label string holds four '|' separators and so splits into five entries; a
			// string with fewer would make labels[i - 1] go out of range.
			string[] labels = tabs.Value.Split('|');
			// Example: key 27 holds "Champion|Inventory|Actions|Council|", so tabNumbers is 1 to
			// 4. The bar's field list then names button_1 to button_4 and tab_text_1 to
			// tab_text_4, and button_5 and tab_text_5 get no child.
			var tabNumbers = Enumerable.Range(1, 5).Where(i => labels[i - 1] != string.Empty);
			GameObject bar = layout.prefabs[tabs.Key] = prefab("prefab " + tabs.Key, "Y directorTopBar: " + string.Join(" ", tabNumbers.Select(i => "button_" + i + " tab_text_" + i)));
			// fieldTable gives tab_text_N the code T, so the child found here has a
			// TextMeshProUGUI to take the label.
			foreach (int i in tabNumbers) child_field(bar, "tab_text_" + i).GetComponent<TextMeshProUGUI>().text = labels[i - 1];
		}
		// Can only run now that layout.prefabs is filled; these replace the null placeholders in
		// battle.prefabs.
		battle.prefabs[3] = layout.prefabs[17];
		battle.prefabs[4] = layout.prefabs[41];
		// Runs after the tab bars are added so that every prefab is visited. battle_canvas is in
		// notChildren, so make left it empty for this to set.
		foreach (GameObject p in layout.prefabs.Where(p => p != null))
		{
			if (p.GetComponent<directorPopupMessage>() is directorPopupMessage popup) popup.battle_canvas = battleCanvas;
			if (p.GetComponent<chatManager>() is chatManager chat) wire_chat(chat, uiCanvas);
		}

		// The camera object gets its own talkToServer, separate from the watcher's.
		make("camera", "Camera watcherClasses.talkToServer cameraController cameraMover", null);
		// The battle canvas is hidden only after everything that refers to it has been wired.
		battleCanvas.SetActive(false);
	}

	// the chat frame's send button and input; a long press copies a chat text or pastes into the input
	static void wire_chat(chatManager chat, GameObject uiCanvas)
	{
		// Only chat prefabs whose input_field got a child, such as 62 and 106, wire sending. In 97
		// and 98 only the listed chatManager fields get children, and input_field is not among
		// them.
		if (chat.input_field != null)
		{
			// Clicks call send_chat_message, and every change to the input's text calls prep_input
			// with no argument.
			UnityEventTools.AddPersistentListener(chat.button.GetComponent<Button>().onClick, chat.send_chat_message);
			UnityEventTools.AddVoidPersistentListener(chat.input_field.GetComponent<TMP_InputField>().onValueChanged, chat.prep_input);
		}
		// text4 and the input field each get their own clipboardManager; either one is skipped
		// when it is null.
		foreach (GameObject target in new[] { chat.text4, chat.input_field }.Where(t => t != null))
		{
			var clip = target.AddComponent<clipboardManager>();
			clip.prefabs = new[] { row("note") };
			clip.parent = uiCanvas;
			clip.text1 = target;
			// True only for the input field, so the text object and the input are told apart.
			clip.input = target == chat.input_field;
		}
	}

	static GameObject row(string kind)
	{
		// rowTable[kind] throws KeyNotFoundException for a kind it does not hold.
		if (rows.ContainsKey(kind)) return rows[kind];
		rows[kind] = prefab("row " + kind, rowTable[kind]);
		// Only a spec that adds Renderer, as "effect" does, gets a single material named "effect".
		if (rows[kind].GetComponent<Renderer>() is Renderer r) r.materials = new[] { new Material { name = "effect" } };
		// wire_chat gives this row to each clipboardManager as its only prefab, with the text
		// already set.
		if (kind == "note") rows[kind].GetComponent<TextMeshProUGUI>().text = "Copied";
		return rows[kind];
	}

	// a prefab asset: spec words are holder and components, rows=... its director's prefabs, child.field=field links
	static GameObject prefab(string name, string line)
	{
		// Only the words before ':' are spec words here; make reads the field list after ':' from
		// the full line itself.
		string spec = line.Split(':')[0];
		// Links are words holding both '.' and '=', such as "slider.input_field=input_field".
		// Their left sides go to make as skip, which passes "input_field" down to the slider child
		// so that field stays empty for the link to fill.
		var links = spec.Split(' ').Where(w => w.Contains('.') && w.Contains('=')).ToList();
		GameObject p = make(name, line, assets, 0, links.Select(l => l.Split('=')[0]).ToList());
		// For "rows=rl,rl,rl", every component of the prefab with a public field named prefabs
		// gets a three-element array of the one cached "rl" row. Prefab 41 gets its 27 rows from
		// popupRows in the order listed.
		foreach (string word in spec.Split(' ').Where(w => w.StartsWith("rows=")))
			foreach (Component c in p.GetComponents<Component>())
				if (c.GetType().GetField("prefabs") is FieldInfo f) f.SetValue(c, word.Substring(5).Split(',').Select(row).ToArray());
		foreach (string link in links)
		{
			// Splits on both separators: "slider.frame_button=frame_button_2" gives slider,
			// frame_button and frame_button_2. The slider child's frame_button then points at the
			// prefab's existing frame_button_2 object, not at a new one.
			string[] parts = link.Split('=', '.');
			GameObject child = child_field(p, parts[0]);
			foreach (Component c in child.GetComponents<Component>())
				if (c.GetType().GetField(parts[1]) is FieldInfo f) f.SetValue(c, child_field(p, parts[2]));
		}
		// Has to follow the links, because sliderController.input_field is in notChildren and only
		// a link sets it. Only an InputField there (code F) gets onEndEdit calling
		// update_from_input.
		foreach (sliderController slider in p.GetComponentsInChildren<sliderController>())
			if (slider.input_field?.GetComponent<InputField>() is InputField input)
				UnityEventTools.AddPersistentListener<string>(input.onEndEdit, slider.update_from_input);
		return p;
	}

	// field, or Class.field where two scripts have one
	static GameObject child_field(GameObject p, string field)
	{
		// Checks the holder's components in order and returns the first whose field, named by the
		// last segment, holds a non-null GameObject. With a Class prefix such as
		// "directorSmallFrame.text2", only a component of that type name matches.
		foreach (Component c in p.GetComponents<Component>())
			if (c.GetType().GetField(field.Split('.').Last())?.GetValue(c) is GameObject go && (!field.Contains('.') || field.StartsWith(c.GetType().Name + "."))) return go;
		// Also thrown when the field exists but is empty, for example because the spec's field
		// list left it out.
		throw new ArgumentException(p.name + " has no " + field);
	}

	// fields that the scene or the running code sets, not children of their own
	static readonly string[] notChildren = { "layoutManager.", "battleManager.score_bar", "battleManager.trample_", "battleManager.uiCanvas",
		"battleManager.shadowObject", "battleManager.battleCanvas", "effectsManager.defaultCanvas", "directorPopupMessage.battle_canvas",
		"directorPopupMessage.progress_bar", "directorPopupMessage.msg_panel", "soundController.MusicSources", "sliderController.input_field" };

	// an object with the components its spec names and a child for every GameObject field of its scripts
	static GameObject make(string name, string spec, GameObject parent, int depth = 0, List<string> skip = null, List<string> only = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		// A "@kind" code is replaced by that row's spec, so a child is built like a row but is not
		// cached as one.
		if (spec.StartsWith("@")) spec = rowTable[spec.Substring(1)];
		if (spec.Contains(':'))
		{
			// The words after ':' become the only fields that get children. Without ':' the list
			// stays null and every field qualifies.
			only = only ?? spec.Split(':')[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
			spec = spec.Split(':')[0];
		}
		var overrides = new Dictionary<string, string>();
		var panels = new List<string>();
		// Word kinds are tested in order: '=' makes an override (field=code), '>' a panel, any
		// lowercase letter a class name resolved by type, and an all-uppercase word a string of
		// one-letter codes. The order matters because "text6>button" also contains lowercase
		// letters.
		foreach (string word in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (word.Contains('=')) overrides[word.Split('=')[0]] = word.Split('=')[1];
			else if (word.Contains('>')) panels.Add(word);
			else if (word.Any(char.IsLower)) add(go, type(word));
			else foreach (char code in word) add_code(go, code, depth);
		}
		// Only the game's own scripts, from layoutManager's assembly, get children; Unity
		// components such as Button are left as they are.
		foreach (Component c in go.GetComponents<Component>().Where(c => c.GetType().Assembly == typeof(layoutManager).Assembly))
			foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
			{
				string key = c.GetType().Name + "." + f.Name;
				// A field is skipped if it already holds an object, is named in skip, is absent
				// from the field list under both its bare and Class.field names, or starts with a
				// notChildren entry.
				if (f.GetValue(c) != null || (skip != null && skip.Contains(f.Name)) || (only != null && !only.Contains(f.Name) && !only.Contains(key)) || notChildren.Any(n => key.StartsWith(n))) continue;
				// Precedence for the child's code: an override in this spec, then fieldTable by
				// Class.field, else "", which makes a plain object with no components.
				string code = overrides.TryGetValue(f.Name, out string o) ? o : fields.TryGetValue(key, out string t) ? t : "";
				// The child is one level deeper and receives only the skip entries prefixed with
				// this field's name, with that prefix cut off. No field list is passed, so its own
				// comes from its code.
				f.SetValue(c, make(f.Name, code, go, depth + 1, skip?.Where(s => s.StartsWith(f.Name + ".")).Select(s => s.Substring(f.Name.Length + 1)).ToList()));
			}
		// as a prefab nests them: a panel holds its controls, a button its label, a slider's hover background its value
		foreach (string panel in panels)
			foreach (string held in panel.Split('>')[1].Split(','))
				child_field(go, held).transform.SetParent(child_field(go, panel.Split('>')[0]).transform);
		// Each *_text field, and hover_text, is moved under its holder: "frame_button_text_1" maps
		// to "frame_button_1" and "button1_text" to "button1". "tab_text_1" maps to "tab_1", which
		// directorTopBar has no field for, so tab labels stay where they are.
		foreach (Component c in go.GetComponents<Component>())
			foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
			{
				string holder = f.Name == "hover_text" ? "hover_bg" : Regex.Replace(f.Name, "_text(_[0-9])?$", "$1");
				// Only a label still directly under this object moves, so one already placed in a
				// panel stays there; the holder field must also hold an object.
				if (holder != f.Name && f.GetValue(c) is GameObject held && held.transform.parent == go.transform && c.GetType().GetField(holder)?.GetValue(c) is GameObject h)
					held.transform.SetParent(h.transform);
			}
		return go;
	}

	static Type type(string name)
	{
		// Searches the game assembly first, then UnityEngine's, and returns the first type whose
		// simple or full name matches. A namespaced word such as "battleClasses.battleManager"
		// therefore matches by full name.
		foreach (Type t in typeof(layoutManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()))
			if (t.Name == name || t.FullName == name) return t;
		// A word naming no class in either assembly stops the build with this exception.
		throw new ArgumentException("no class " + name);
	}

	static void add_code(GameObject go, char code, int depth)
	{
		// D, R, W, S and Q add scripts with GameObject fields that make would fill with more
		// children, so from depth 3 on they are dropped, which ends the nesting. For example,
		// prefab 55's root (0) leads to melee1 @cell (1), then iconObject3 @count (2), then that
		// object's textObject (3), which gets only its T.
		if (depth >= 3 && "DRWSQ".IndexOf(code) >= 0) return;
		switch (code)
		{
			case 'T': add(go, typeof(TextMeshProUGUI)); break;
			case 'X': add(go, typeof(Text)); break;
			case 'I': add(go, typeof(Image)); break;
			case 'B': add(go, typeof(Image)); add(go, typeof(Button)); add(go, typeof(talkToServer)); break;
			case 'F': add(go, typeof(InputField)); break;
			case 'P': add(go, typeof(TMP_InputField)); break;
			case 'D': add(go, typeof(directorSimpleContent)); break;
			case 'M': add(go, typeof(messageFrameMover)); break;
			case 'R': add(go, typeof(directorMessageRow)); break;
			case 'W': add(go, typeof(directorContentRLRow)); break;
			case 'L': add(go, typeof(LayoutElement)); break;
			case 'C': add(go, typeof(ScrollRect)); break;
			case 'Y': add(go, typeof(destroyer)); break;
			case 'Z': add(go, typeof(recycleGameObject)); break;
			// Any other letter, including S, Q, U and V, makes a Slider with a sliderController;
			// only those four attach a listener to onValueChanged.
			default:
				add(go, typeof(Slider));
				var slider = (sliderController)add(go, typeof(sliderController));
				var onSlide = go.GetComponent<Slider>().onValueChanged;
				if (code == 'S') UnityEventTools.AddPersistentListener<float>(onSlide, slider.adjust_input_value);
				if (code == 'Q') UnityEventTools.AddPersistentListener<float>(onSlide, slider.adjust_spirit_value);
				if (code == 'U') UnityEventTools.AddPersistentListener<float>(onSlide, slider.adjust_music_volume);
				if (code == 'V') UnityEventTools.AddPersistentListener<float>(onSlide, slider.adjust_sound_volume);
				break;
		}
		// An object coded T or X gets a fixed 560 by 30 rect.
		if (go.GetComponent<Graphic>() is Graphic g && (code == 'T' || code == 'X')) g.rectTransform.sizeDelta = new Vector2(560, 30);
	}

	/// <summary>
	/// Matches on exact type, so asking again for a component already present, such as Image from
	/// "I" and then from "B", returns that one instead of adding a second.
	/// </summary>
	static Component add(GameObject go, Type type)
	{
		foreach (Component c in go.GetComponents<Component>()) if (c.GetType() == type) return c;
		return go.AddComponent(type);
	}
}
