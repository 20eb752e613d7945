/*
 * Debug screen for triggering unlock and skill notices by hand. GetMenus builds eight menus, each
 * holding text fields with default IDs and one button action. Awake turns every menu into a center
 * grid of labels, fields and a green button, and adds a left column of toggles that switch the
 * current grid. Pressing a menu button reads that grid's fields by key, runs the action and then
 * slides the debug UI out. CloseNotice destroys any open notice and slides the UI back in, and
 * OnDestroy removes the debug UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using DebugSimpleUI.View;

public class NoticeTest : MonoBehaviour
{
   /// <summary>
   /// Created in Awake. The button handlers use it to read fields and move the UI out, and
   /// CloseNotice uses it to move the UI back in.
   /// </summary>
   private DebugSimpleUIView debug_ui_view;

   /// <summary>
   /// Builds the menus in display order, and the first entry is the grid selected at start. Each
   /// action receives its own Menus, the gathered fields keyed by InputMenu.key, and the close
   /// callback. Each action does nothing while a notice of the kind it shows is already open.
   /// </summary>
   private Menus[] GetMenus()
   {
      Menus unlock_gasha = new Menus
      {
         toggle_string = "ガシャ開放",
         input_list = new InputMenu[]
         {
            new InputMenu{ label = "ガシャIDを入力してください。", title = string.Empty, inputStr = "2000001", key = "gasha_input" },
         },
         button = new ButtonMenu
         {
            text = "ガシャ開放演出表示",
            action = ( this_menus, input_list, CloseNotice ) =>
            {
               // A second press while an unlock notice exists is ignored entirely, with no error
               // dialog.
               if ( UnlockNotice.Instance == null )
               {
                  // The error dialog shows the field's label as its text, and CloseNotice is
                  // passed through to it.
                  if ( !input_list.ContainsKey( this_menus.input_list[ 0 ].key ) )
                  {
                     Menus.ErrorDialog( this_menus.input_list[ 0 ].label, CloseNotice );
                     return;
                  }

                  // The field is found through the menu's own key, so the key in InputMenu and the
                  // dictionary key have to match exactly.
                  var value = input_list[ this_menus.input_list[ 0 ].key ].InputText;
                  if ( string.IsNullOrEmpty( value ) )
                  {
                     Menus.ErrorDialog( this_menus.input_list[ 0 ].label, CloseNotice );
                     return;
                  }
                  int id = 0;
                  // Text that is not empty but does not parse falls back to the field's default
                  // ID. For example, "abc" shows ID 2000001.
                  if ( int.TryParse( value, out id ) )
                  {
                     UnlockNotice.ShowGashaUnlock(
                        Localization.Get( "NOTICE_UNLOCK_GASHA_TITLE" ),
                        string.Format( Localization.Get( "NOTICE_UNLOCK_GASHA_MESSAGE" ), "？？？" ),
                        id,
                        Localization.Get( "NOTICE_UNLOCK_GASHA_BUTTON" ),
                        null,
                        CloseNotice );
                  }
                  else
                  {
                     UnlockNotice.ShowGashaUnlock(
                        Localization.Get( "NOTICE_UNLOCK_GASHA_TITLE" ),
                        string.Format( Localization.Get( "NOTICE_UNLOCK_GASHA_MESSAGE" ), "？？？" ),
                        2000001,
                        Localization.Get( "NOTICE_UNLOCK_GASHA_BUTTON" ),
                        null,
                        CloseNotice );
                  }
               }
            },
         },
      };

      // Follows the same flow as the gasha menu. Text that does not parse falls back to the
      // field's default ship ID.
      Menus unlock_ship = new Menus
      {
         toggle_string = "戦艦開放",
         input_list = new InputMenu[]
         {
            new InputMenu{ label = "戦艦IDを入力してください。", title = string.Empty, inputStr = "40100033", key = "captain_input" },
         },
         button = new ButtonMenu
         {
            text = "戦艦開放演出表示",
            action = ( this_menus, input_list, CloseNotice ) =>
            {
               if ( UnlockNotice.Instance == null )
               {
                  if ( !input_list.ContainsKey( this_menus.input_list[ 0 ].key ) )
                  {
                     Menus.ErrorDialog( this_menus.input_list[ 0 ].label, CloseNotice );
                     return;
                  }

                  var value = input_list[ this_menus.input_list[ 0 ].key ].InputText;
                  if ( string.IsNullOrEmpty( value ) )
                  {
                     Menus.ErrorDialog( this_menus.input_list[ 0 ].label, CloseNotice );
                     return;
                  }
                  int id = 0;
                  if ( int.TryParse( value, out id ) )
                  {
                     UnlockNotice.ShowShipUnlock(
                        Localization.Get( "NOTICE_UNLOCK_SHIP_TITLE" ),
                        Localization.Get( "NOTICE_UNLOCK_SHIP_MESSAGE" ),
                        new int[] { id },
                        Localization.Get( "NOTICE_UNLOCK_SHIP_BUTTON" ),
                        null,
                        CloseNotice );
                  }
                  else
                  {
                     UnlockNotice.ShowShipUnlock(
                        Localization.Get( "NOTICE_UNLOCK_SHIP_TITLE" ),
                        Localization.Get( "NOTICE_UNLOCK_SHIP_MESSAGE" ),
                        new int[] { 40100033 },
                        Localization.Get( "NOTICE_UNLOCK_SHIP_BUTTON" ),
                        null,
                        CloseNotice );
                  }
               }
            },
         },
      };


      // Three part IDs. Any field whose text parses is sent, and the rest are dropped.
      Menus unlock_vparts = new Menus
      {
         toggle_string = "強化パーツ開放",
         input_list = new InputMenu[]
         {
            new InputMenu{ label = "強化パーツ開放演出表示", title = "0は装備除外", inputStr = "3010010", key = "vparts_input1" },
            new InputMenu{ label = string.Empty , title = "0は装備除外", inputStr = "3010050", key = "vparts_input2" },
            new InputMenu{ label = string.Empty , title = "0は装備除外", inputStr = "3010100", key = "vparts_input3" },
         },
         button = new ButtonMenu
         {
            text = "強化パーツ開放演出表示",
            action = ( this_menus, input_list, CloseNotice ) =>
            {
               if ( UnlockNotice.Instance == null )
               {
                  // Unlike the other menus, this one skips missing keys, empty fields and
                  // non-numeric text instead of reporting them. For example, the inputs "3010010",
                  // "" and "x" send just [3010010]. The text "0" parses and is kept like any other
                  // number.
                  var vparts_list = new List<int>();

                  for ( int i = 0; i < this_menus.input_list.Length; i++ )
                  {
                     var menu = this_menus.input_list[ i ];
                     if ( !input_list.ContainsKey( menu.key ) )
                     {
                        continue;
                     }

                     if ( !string.IsNullOrEmpty( input_list[ menu.key ].InputText ) )
                     {
                        int id = 0;
                        if ( int.TryParse( input_list[ menu.key ].InputText, out id ) )
                        {
                           vparts_list.Add( id );
                        }
                     }
                  }

                  // The error appears only when no field parsed at all, and it uses the first
                  // field's label as its text.
                  if ( vparts_list.Count <= 0 )
                  {
                     Menus.ErrorDialog( this_menus.input_list[ 0 ].label, CloseNotice );
                     return;
                  }

                  // The IDs keep the order of the fields they came from.
                  UnlockNotice.ShowPartsUnlock(
                     Localization.Get( "NOTICE_UNLOCK_PARTS_TITLE" ),
                     Localization.Get( "NOTICE_UNLOCK_PARTS_MESSAGE" ),
                     vparts_list.ToArray(),
                     Localization.Get( "NOTICE_UNLOCK_PARTS_BUTTON" ),
                     null,
                     CloseNotice );
               }
            },
         },
      };

      // Both the quest ID field and the user rank field must exist, be non-empty and parse as
      // integers before anything is shown.
      Menus unlock_chara_quest = new Menus()
      {
         toggle_string = "キャラクエスト開放",
         input_list = new InputMenu[]
         {
            new InputMenu{ label = "キャラクエストIDを入力してください。", title = string.Empty, inputStr = "30100469", key = "chara_quest_id_input" },
            new InputMenu{ label = "ユーザーランクを入力してください。", title = string.Empty, inputStr = "1" , key = "chara_quest_user_rank_input" },
         },
         button = new ButtonMenu
         {
            text = "キャラクエスト開放演出",
            action = ( this_menus, input_list, CloseNotice ) =>
            {
               if ( UnlockNotice.Instance == null )
               {
                  // The first field that fails stops the action with an error dialog. Missing and
                  // empty fields show the field's label, while non-numeric text shows a fixed
                  // message.
                  foreach ( var menu in this_menus.input_list )
                  {
                     if ( !input_list.ContainsKey( menu.key ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }

                     var value = input_list[ menu.key ].InputText;
                     if ( string.IsNullOrEmpty( value ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }
                     int id = 0;
                     if ( !int.TryParse( value, out id ) )
                     {
                        Menus.ErrorDialog("数値を入力してください", CloseNotice );
                        return;
                     }
                  }

                  // The parsed rank is written into the shared UserInfo before the notice opens,
                  // and nothing here restores the previous rank afterwards.
                  int user_rank = 1;
                  if ( !int.TryParse( input_list[ this_menus.input_list[ 1 ].key ].InputText, out user_rank ) )
                  {
                     user_rank = 1;
                  }
                  UserInfo.Inst.Rank = user_rank;

                  if ( UnlockNotice.Instance == null )
                  {
                     int id = 0;
                     if ( int.TryParse( input_list[ this_menus.input_list[ 0 ].key ].InputText, out id ) )
                     {
                        UnlockNotice.ShowCharaQuestUnlock(
                           Localization.Get( "NOTICE_UNLOCK_QUEST_TITLE" ),
                           Localization.Get( "NOTICE_UNLOCK_QUEST_MESSAGE" ),
                           id,
                           CloseNotice);
                     }
                     else
                     {
                        UnlockNotice.ShowCharaQuestUnlock(
                           Localization.Get( "NOTICE_UNLOCK_QUEST_TITLE" ),
                           Localization.Get( "NOTICE_UNLOCK_QUEST_MESSAGE" ),
                           30100469,
                           CloseNotice);
                     }
                  }
               }
            },
         },
      };

      // Takes story and challenge quest IDs plus a user rank, and all parsed quest IDs are shown
      // in one notice.
      Menus unlock_quest = new Menus()
      {
         toggle_string = "クエスト開放",
         input_list = new InputMenu[]
         {
            new InputMenu{ label = "クエストIDを入力してください。", title = "storyID", inputStr = "10100201", key = "quest_id_input" },
            new InputMenu{ label = string.Empty, title = "challengeID", inputStr = "20100601", key = "quest_charenge_id_input" },
            new InputMenu{ label = "ユーザーランクを入力してください。", title = string.Empty, inputStr = "1" , key = "quest_user_rank_input" },
         },
         button = new ButtonMenu
         {
            text = "クエスト開放演出",
            action = ( this_menus, input_list, CloseNotice ) =>
            {
               if ( UnlockNotice.Instance == null )
               {
                  foreach ( var menu in this_menus.input_list )
                  {
                     if ( !input_list.ContainsKey( menu.key ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }

                     // The challenge field must exist but is exempt from the empty and numeric
                     // checks, so it may be left blank.
                     if ( menu.key == "quest_charenge_id_input" )
                     {
                        continue;
                     }

                     var value = input_list[ menu.key ].InputText;
                     if ( string.IsNullOrEmpty( value ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }
                     int id = 0;
                     if ( !int.TryParse( value, out id ) )
                     {
                        Menus.ErrorDialog("数値を入力してください", CloseNotice );
                        return;
                     }
                  }

                  // The rank is read from the third field, the only one with that key in this
                  // menu.
                  int user_rank = 1;
                  if ( !int.TryParse( input_list[ this_menus.input_list[ 2 ].key ].InputText, out user_rank ) )
                  {
                     user_rank = 1;
                  }
                  // Clamps the rank to at least 1. For example, an input of 0 or -5 becomes 1.
                  user_rank = Mathf.Max(1, user_rank);
                  UserInfo.Inst.Rank = user_rank;

                  // Only IDs that parse are added to the list. A blank challenge field therefore
                  // gives a one-element array holding just the story ID.
                  List<int> list = new List<int>();
                  int story_quest_id = 0;
                  if (int.TryParse( input_list[ this_menus.input_list[ 0 ].key ].InputText, out story_quest_id))
                  {
                     list.Add(story_quest_id);
                  }

                  int challenge_quest_id = 0;
                  if (int.TryParse( input_list[ this_menus.input_list[ 1 ].key ].InputText, out challenge_quest_id))
                  {
                     list.Add(challenge_quest_id);
                  }

                  UnlockNotice.ShowQuestUnlock(
                     Localization.Get( "NOTICE_UNLOCK_QUEST_TITLE" ),
                     Localization.Get( "NOTICE_UNLOCK_QUEST_MESSAGE" ),
                     list.ToArray(),
                     CloseNotice );
               }
            },
         },
      };

      // Unit ID and ability ID for ShowGetAbility. This menu is guarded by SkillNotice.Instance
      // rather than UnlockNotice.
      Menus unlock_ability = new Menus()
      {
         toggle_string = "アビリティ習得",
         input_list = new InputMenu[]
         {
            new InputMenu{ label = "ユニットIDを入力してください。", title = "UnitID", inputStr = "10100013", key = "ability_unit_id_input" },
            new InputMenu{ label = "開放アビリティIDを入力してください。", title = "AbilityID" , inputStr = "204003", key = "ability_id_input" },
         },
         button = new ButtonMenu
         {
            text = "アビリティ開放演出",
            action = ( this_menus, input_list, CloseNotice ) =>
            {
               // Only an open skill notice blocks this action; an open unlock notice does not.
               if ( SkillNotice.Instance == null )
               {
                  foreach ( var menu in this_menus.input_list )
                  {
                     if ( !input_list.ContainsKey( menu.key ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }

                     var value = input_list[ menu.key ].InputText;
                     if ( string.IsNullOrEmpty( value ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }
                     int id = 0;
                     if ( !int.TryParse( value, out id ) )
                     {
                        Menus.ErrorDialog("数値を入力してください", CloseNotice );
                        return;
                     }
                  }

                  // The parses are chained so the second field is read only when the first one
                  // parsed. After the validation loop, both always succeed.
                  bool parse = false;
                  int unit_id = 0;
                  parse = int.TryParse( input_list[ this_menus.input_list[ 0 ].key ].InputText, out unit_id );

                  int ability_id = 0;
                  if ( parse )
                  {
                     parse = int.TryParse( input_list[ this_menus.input_list[ 1 ].key ].InputText, out ability_id );
                  }

                  if ( parse )
                  {
                     SkillNotice.ShowGetAbility( Localization.Get( "NOTICE_ABILITY_TITLE" ),
                        unit_id,
                        ability_id,
                        0,
                        CloseNotice );
                  }
               }
            },
         },
      };


      // Follows the same flow as the ability menu, but calls ShowGetSkill with the unit ID and the
      // ID from the second field.
      Menus learning_mind = new Menus()
      {
         toggle_string = "精神習得",
         input_list = new InputMenu[]
         {
            new InputMenu{ label = "ユニットIDを入力してください。", title = "UnitID", inputStr = "10100024", key = "mind_unit_id_input" },
            new InputMenu{ label = "精神IDを入力してください。", title = "MindID" , inputStr = "100013", key = "mind_id_input" },
         },
         button = new ButtonMenu
         {
            text = "精神習得演出",
            action = ( this_menus, input_list, CloseNotice ) =>
            {
               if ( SkillNotice.Instance == null )
               {
                  foreach ( var menu in this_menus.input_list )
                  {
                     if ( !input_list.ContainsKey( menu.key ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }

                     var value = input_list[ menu.key ].InputText;
                     if ( string.IsNullOrEmpty( value ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }
                     int id = 0;
                     if ( !int.TryParse( value, out id ) )
                     {
                        Menus.ErrorDialog("数値を入力してください", CloseNotice );
                        return;
                     }
                  }

                  // Chained parsing, as in the ability menu, so both IDs are set before
                  // ShowGetSkill is called.
                  bool parse = false;
                  int unit_id = 0;
                  parse = int.TryParse( input_list[ this_menus.input_list[ 0 ].key ].InputText, out unit_id );

                  int mind_id = 0;
                  if ( parse )
                  {
                     parse = int.TryParse( input_list[ this_menus.input_list[ 1 ].key ].InputText, out mind_id );
                  }

                  if ( parse )
                  {
                     SkillNotice.ShowGetSkill( Localization.Get( "NOTICE_LEARNING_MIND_TITLE" ),
                        unit_id,
                        mind_id,
                        0,
                        CloseNotice );
                  }
               }
            },
         },
      };

      // Unit ID, an ID and a third, optional ID for ShowSkillLvUp.
      Menus power_mind = new Menus()
      {
         toggle_string = "精神レベルアップ",
         input_list = new InputMenu[]
         {
            new InputMenu{ label = "ユニットIDを入力してください。", title = "UnitID", inputStr = "10100024", key = "lvup_mind_unit_id_input" },
            new InputMenu{ label = "精神IDを入力してください。", title = "MindID" , inputStr = "100013", key = "lvup_mind_id_input" },
            new InputMenu{ label = "Ω精神IDを入力してください。", title = "ΩMindID" , inputStr = "100013", key = "lvup_omega_mind_id_input" },
         },
         button = new ButtonMenu
         {
            text = "精神レベルアップ演出開始",
            action = ( this_menus, input_list, CloseNotice ) =>
            {
               if ( SkillNotice.Instance == null )
               {
                  foreach ( var menu in this_menus.input_list )
                  {
                     if ( !input_list.ContainsKey( menu.key ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }

                     // The third field only has to exist; empty or non-numeric text is allowed
                     // through.
                     if(menu.key == "lvup_omega_mind_id_input")
                     {
                        continue;
                     }

                     var value = input_list[ menu.key ].InputText;
                     if ( string.IsNullOrEmpty( value ) )
                     {
                        Menus.ErrorDialog( menu.label, CloseNotice );
                        return;
                     }

                     int id = 0;
                     if ( !int.TryParse( value, out id ) )
                     {
                        Menus.ErrorDialog("数値を入力してください", CloseNotice );
                        return;
                     }
                  }

                  // The loop above has already validated the first two fields, so their TryParse
                  // results are ignored here.
                  int unit_id = 0;
                  int.TryParse( input_list[ this_menus.input_list[ 0 ].key ].InputText, out unit_id );

                  int mind_id = 0;
                  int.TryParse( input_list[ this_menus.input_list[ 1 ].key ].InputText, out mind_id );

                  // TryParse sets its out value to 0 on failure, so a blank third field sends 0.
                  // For example, "" gives omega_mind_id 0.
                  int omega_mind_id = 0;
                  int.TryParse( input_list[ this_menus.input_list[ 2 ].key ].InputText, out omega_mind_id );

                  SkillNotice.ShowSkillLvUp( Localization.Get( "NOTICE_POWER_MIND_TITLE" ),
                     unit_id,
                     mind_id,
                     omega_mind_id,
                     0,
                     CloseNotice );
               }
            },
         },
      };


      // This order sets the left button order and decides which grid is current at start.
      return new Menus[]
      {
         unlock_gasha,
         unlock_ship,
         unlock_vparts,
         unlock_chara_quest,
         unlock_quest,
         unlock_ability,
         learning_mind,
         power_mind,
      };
   }

   /// <summary>
   /// Describes one text field. When the label is non-empty, it is added before the field. inputStr
   /// is the default text, and the field is created only when inputStr is non-empty. title is
   /// passed to AddInput, and key identifies the field when fields are collected.
   /// </summary>
   private class InputMenu
   {
      public string label = string.Empty;
      public string title = string.Empty;
      public string inputStr = string.Empty;
      public string key = string.Empty;
   }

   private class ButtonMenu
   {
      public string text = string.Empty;
      /// <summary>
      /// The handler receives its menu, the fields gathered by key, and the callback that closes
      /// notices and restores the UI.
      /// </summary>
      public System.Action<Menus, Dictionary<string, DebugSimpleUIViewInput>, System.Action> action = null;
   };

   /// <summary>
   /// toggle_string serves as the text of the menu's left button and as that button's tag, and it
   /// also forms the grid tag.
   /// </summary>
   private class Menus
   {
      public InputMenu[] input_list;
      public ButtonMenu button;
      public string toggle_string = string.Empty;

      /// <summary>
      /// Prefixes the toggle text with "grid_". Left buttons and grids are both found by tags built
      /// from toggle_string, so each menu needs a distinct toggle_string.
      /// </summary>
      public string GetGridTag()
      {
         return "grid_" + this.toggle_string;
      }

      /// <summary>
      /// Shows a red dialog titled Error with a single OK button, and passes closeAction through to
      /// it.
      /// </summary>
      public static void ErrorDialog(string text, System.Action closeAction)
      {
         CommonDialog.ShowOK("Error"
            , text
            , ButtonColor.Red
            , "OK"
            , null
            , closeAction
            , null
            , false
            );
      }
   }



   /// <summary>
   /// Returns a new 25-pixel GUILayout height option on every read.
   /// </summary>
   public GUILayoutOption DefaultHeight { get { return GUILayout.Height( 25 ); } }


   /// <summary>
   /// The order of steps matters here. The view must exist before grids are added, and the current
   /// grid is set last, once every grid is registered.
   /// </summary>
   void Awake()
   {
      // The backdrop prefab is loaded only when the test folder exists under the project's data
      // path.
      if ( Directory.Exists( Application.dataPath + "/WorkAssets/Scenes/Test/" ) )
      {
         UIManager.InstantiatePanel( "Assets/WorkAssets/Scenes/Test/debug_bg.prefab", "test" );
      }

      debug_ui_view = DebugSimpleUIView.InstantiatePanel();
      // Both the center and the left backgrounds are set to gray.
      debug_ui_view.SetCenterBgColor( Color.gray );
      debug_ui_view.SetLeftBgColor( Color.gray );

      var menus_tbl = GetMenus();


      // Each menu becomes one center grid, registered under its grid tag, and the lambda fills in
      // its contents.
      for ( int i = 0; i < menus_tbl.Length; i++ )
      {
         // Declared inside the loop body, so each lambda captures its own menu rather than a
         // shared variable.
         var menu = menus_tbl[ i ];
         debug_ui_view.AddCenterGrid(
            ( grid_view ) =>
            {
               grid_view.SetText( menu.toggle_string );
               // A menu with no fields gets only its title text and no button, because the button
               // is added inside this block.
               if ( menu.input_list != null && menu.input_list.Length > 0 )
               {
                  List<string> input_keys = new List<string>();

                  foreach ( var input_menu in menu.input_list )
                  {
                     if ( !string.IsNullOrEmpty( input_menu.label ) )
                     {
                        grid_view.AddLabel( input_menu.label );
                     }
                     // A field is created only when it has default text, but its key is still
                     // gathered below.
                     if ( !string.IsNullOrEmpty( input_menu.inputStr ) )
                     {
                        grid_view.AddInput( input_menu.key, input_menu.inputStr, input_menu.title );
                     }
                     // Every key is gathered, including keys whose field was skipped because its
                     // default text was empty.
                     input_keys.AddSafely( input_menu.key );
                  }

                  if ( menu.button != null )
                  {
                     grid_view.AddButton( menu.button.text, ( btn_view, go ) =>
                     {
                        if ( menu.button.action != null )
                        {
                           // The fields are looked up by key when the button is pressed, so the
                           // action reads their current text. Each action checks ContainsKey
                           // before reading a field.
                           var parts = debug_ui_view.GetPartsList<DebugSimpleUIViewInput>( input_keys.ToArray() );
                           menu.button.action( menu, parts, CloseNotice );

                           // The UI moves out straight after the action runs, even if the action
                           // stopped at an error dialog or did nothing. CloseNotice moves it back
                           // in.
                           debug_ui_view.MoveOutAll();
                        }
                     }, DebugSimpleUIViewButton.BtnColor.Green );
                  }
               }
            }, null, menu.GetGridTag() );
      }

      // The left column holds one toggle per menu, followed by a red return button.
      debug_ui_view.AddLeftGrid( ( grid_view ) =>
      {
         for ( int i = 0; i < menus_tbl.Length; i++ )
         {
            var menu = menus_tbl[ i ];

            // Only the first button starts with the marker, to match the first grid being made
            // current at the end of Awake. The last argument tags the button with toggle_string so
            // it can be found later.
            grid_view.AddButton( menu.toggle_string + ( i == 0 ? "●" : string.Empty ), ( btn_view, go ) =>
            {
               // A click walks every menu. The clicked button gets the marker and its grid becomes
               // current, and every other button has its marker cleared.
               for ( int j = 0; j < menus_tbl.Length; j++ )
               {
                  var menu2 = menus_tbl[ j ];
                  // A button that cannot be found by its tag is skipped.
                  var btn = debug_ui_view.GetParts<DebugSimpleUIViewButton>( menu2.toggle_string );
                  if ( btn != null )
                  {
                     if ( btn == btn_view )
                     {
                        btn.SetText( menu2.toggle_string + "●" );
                        debug_ui_view.SetCurrentCenterGrid( menu2.GetGridTag() );
                     }
                     else
                     {
                        btn.SetText( menu2.toggle_string );
                     }
                  }
               }
            }, DebugSimpleUIViewButton.BtnColor.Green, menu.toggle_string );
         }

         grid_view.AddButton( "タイトルへ", ( btn_view, go ) =>
         {
            // Depending on whether an unlock notice is open, this either closes it or leaves the
            // scene.
            SendMessageBack();
         }, DebugSimpleUIViewButton.BtnColor.Red );
      } );
      // Selects the first menu's grid, matching the marker already on the first left button.
      debug_ui_view.SetCurrentCenterGrid( menus_tbl[ 0 ].GetGridTag() );
   }

   void OnDestroy()
   {
      // Removes the debug UI together with this component, since Awake created it.
      DebugSimpleUIView.RemoveUIObject();
   }

   /// <summary>
   /// Destroys both kinds of notice, whichever is open, then slides the debug UI back in. Every
   /// action and every error dialog receives this as its close callback.
   /// </summary>
   void CloseNotice()
   {
      UnlockNotice.DestoryNotice();
      SkillNotice.DestoryNotice();
      debug_ui_view.MoveInAll();
   }

   /// <summary>
   /// While an unlock notice is open, the return button closes it instead of leaving. Otherwise it
   /// returns to the title scene.
   /// </summary>
   void SendMessageBack()
   {
      if ( UnlockNotice.Instance != null )
      {
         this.CloseNotice();
      }
      else
      {
         SceneManager.ReturnToScene(SceneManager.SceneList.Title);
      }
   }
}
