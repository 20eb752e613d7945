/*
 * Drives the dialogs shown after the player loses a battle, as a small state machine that the
 * caller polls through IsGiveUpSelected and IsContinueSelected. InitContinueSelect opens the
 * continue window, paying with revive pots when any are held and with CP otherwise; with no CP the
 * continue button leads to a purchase prompt, and both of that prompt's outcomes reopen the same
 * window. Giving up passes through two confirmation dialogs before the game-over panel is shown.
 * Continuing sends a request through ContinueConnector and reaches BattleContinue only when the
 * server answers with the remaining count. InitNoContinue skips all UI and goes straight to the
 * give-up result.
 */
using UnityEngine;
using System;
using Battle;
using Heaven;


namespace Battle
{
    /// <summary>バトルリザルトコントローラ</summary>
    public class ResultLoseController
    {
        // 状態
        private enum ContinueState
        {
            /// <summary>
            /// Initial value until InitContinueSelect or InitNoContinue runs; neither public flag
            /// is true here.
            /// </summary>
            None,
            SelectContinue,         //コンティニュー選択
            /// <summary>
            /// Left only when the server reports success, because ContinueConnector calls its
            /// callback only in that case.
            /// </summary>
            ContinueRequestWait,    //コンティニューリクエスト開始
            ConfirmQuit,            //諦めてしまいますか
            ConfirmPurchaseCP,      //CP購入を行いますか
            /// <summary>
            /// The two public properties below test for exactly these two states.
            /// </summary>
            BattleGiveUp,           //バトル諦め確定
            BattleContinue,         //バトル継続確定
        }

        // 状態
        private ContinueState continueState = ContinueState.None;

        // コネクタ
        private ContinueConnector connecter = new ContinueConnector( );

        // RaidHelpReqかどうか
        private bool isRaidHelpReq = false;

        /// <summary>
        /// 諦めるが確定したかどうか
        /// </summary>
        public bool IsGiveUpSelected
        {
            get { return continueState == ContinueState.BattleGiveUp; }
        }

        /// <summary>
        /// コンティニューが確定したかどうか
        /// </summary>
        public bool IsContinueSelected
        {
            get { return continueState == ContinueState.BattleContinue; }
        }

        /// <summary>
        /// コンティニュー確認開始
        /// </summary>
        /// <param name="raidHelpReq">RaidHelpReqかどうか</param>
        public void InitContinueSelect( bool raidHelpReq )
        {
            // Kept so that the CP purchase paths can rebuild this window with the same give-up
            // label.
            isRaidHelpReq                       = raidHelpReq;

            //コンフィグ情報
            string title                        = Localization.Get( "BATTLE_DEAD_TITLE" );
            // Both callbacks start as the normal handlers; the CP branch below may swap
            // on_continue and the right button's sound.
            string message                      = string.Empty;
            System.Action on_give_up            = this.OnGiveUp ;
            System.Action on_continue           = this.OnContinue;
            CommonDialogSE dialogse             = new CommonDialogSE( ) { left = SECommonDef.WINDOW_OPEN, right = SECommonDef.BUTTON_OK };

            //コンティニュー情報
            ContinueSelectWin.ItemType item_type   = ContinueSelectWin.ItemType.POTREVIVE;
            int item_count                         = 0;

            //報酬考慮でポイントの持ち具合で変更できたりしない
            if ( UserInfo.Inst.PotRevive > 0 )
            {
                // Revive pots take priority: with at least one pot the window counts pots, and CP
                // is offered only once pots reach zero.
                message                         = this.CreateContinueMessage( true, UserInfo.Inst.PotRevive );
                item_count                      = UserInfo.Inst.PotRevive;
                item_type                       = ContinueSelectWin.ItemType.POTREVIVE;
            }
            else
            {
                message                         = this.CreateContinueMessage( false, UserInfo.Inst.Cp );
                item_count                      = UserInfo.Inst.Cp;
                item_type                       = ContinueSelectWin.ItemType.CP;
                // With zero or negative CP the continue button opens the shortage prompt instead,
                // so its sound becomes a window-open sound rather than OK. For example, 0 pots and
                // 0 CP route continue to OnCpShortage.
                if ( UserInfo.Inst.Cp <= 0 )
                {
                    on_continue                 = this.OnCpShortage;                //CP不足ポップアップへ行く
                    dialogse.right              = SECommonDef.WINDOW_OPEN;
                } 
            }

            string btn_give_up_message          = "BATTLE_DEAD_BUTTON_GIVE_UP";
            // A raid help request changes only the give-up label; the rest of the window is the
            // same.
            if ( isRaidHelpReq )
            {
                btn_give_up_message             = "BATTLE_DEAD_BUTTON_GIVE_UP_REQ_HELP";
            }

            //ウィンドウを表示
            ContinueSelectWin.Open( 
                title, 
                message, 
                Localization.Get( btn_give_up_message ), 
                Localization.Get( "BATTLE_DEAD_BUTTON_CONTINUE" ), 
                item_type, 
                item_count, 
                1,
                on_give_up, 
                on_continue, 
                dialogse 
            );


            //状態遷移
            continueState = ContinueState.SelectContinue;
        }

        /// <summary>
        /// 復活スキルコンティニュースルーステート.
        /// UIは表示しない.
        /// </summary>
        public void InitNoContinue()
        {
            //なし
            continueState = ContinueState.BattleGiveUp;

            //リザルト演出
            SeManager.PlaySE(Battle.Sound.SEBattleDef.RESULT_LOSE, false);
            // Jumps straight to BattleGiveUp and plays the same lose sound and game-over panel as
            // the confirmed give-up path in OnDicedeGiveUp.
            PanelResultManager.Show(PanelResultManager.ResultPanelType.GAMEOVER);
        }

        /// <summary>
        /// 諦めるを選択しOK したタイミング.
        /// </summary>
        private void OnGiveUp()
        {
            // First of two confirmations. The message key depends on whether
            // BattleDataManager.seiha_base is set. Confirming goes to OnDicedeGiveUp; cancelling
            // goes to OnCancelGiveUp, which only restores the state.
            ToolLog.SetLogAction(LogAction.event_27);
            //見逃す警告
            string title = Localization.Get( "BATTLE_GIVE_UP_TITLE_1" );
            string message = Localization.Get( BattleDataManager.seiha_base != null ? "BATTLE_GIVE_UP_MESSAGE_1_2" : "BATTLE_GIVE_UP_MESSAGE_1" );
            string left = Localization.Get( "BATTLE_GIVE_BUTTON_NO" );
            string right = Localization.Get( "BATTLE_GIVE_BUTTON_OK" );

            System.Action on_ok = this.OnDicedeGiveUp;
            System.Action on_cancel = this.OnCancelGiveUp;

            CommonDialogSE se = new CommonDialogSE();
            se.left = SECommonDef.WINDOW_CLOSE;
            se.right = SECommonDef.BUTTON_OK;

            CommonDialog.ShowYesNoDialog( title, message, left, right, null, on_ok, on_cancel, se );

            continueState = ContinueState.ConfirmQuit;
        }

        /// <summary>
        /// 諦めるを決定を行った時の確認ウィンドウ
        /// </summary>
        private void OnDicedeGiveUp()
        {
            // Clears the continue window and the first confirmation before showing the final
            // notice, which has a single OK button.
            UIManager.ClearGroup( "continue_select_win" );
            CommonDialog.ClosePeekDialog( true );

            //見逃す警告
            string title = Localization.Get( "BATTLE_GIVE_UP_TITLE_2" );
            string message = Localization.Get( "BATTLE_GIVE_UP_MESSAGE_2" );
            string left = Localization.Get( "BATTLE_GIVE_BUTTON_OK" );

            // Only this OK sets BattleGiveUp, so IsGiveUpSelected turns true after the player has
            // acknowledged both dialogs.
            System.Action on_ok = ( ) =>
            {
                CommonDialog.ClosePeekDialog( true );
                continueState = ContinueState.BattleGiveUp;

                //リザルト演出
                SeManager.PlaySE(Battle.Sound.SEBattleDef.RESULT_LOSE, false);
                PanelResultManager.Show(PanelResultManager.ResultPanelType.GAMEOVER);
            };

            CommonDialogSE se = new CommonDialogSE();
            se.center = SECommonDef.BUTTON_OK;

            CommonDialog.ShowOKDialog( title, message, left, null, on_ok, se );
        }

        /// <summary>
        /// 諦めるの選択をキャンセルした
        /// </summary>
        private void OnCancelGiveUp()
        {
            // Back to the selection state so that OnContinue accepts the continue button again.
            continueState = ContinueState.SelectContinue;
        }

        /// <summary>
        /// コンティニューを選択しOK したタイミング.
        /// </summary>
        private void OnContinue()
        {
            // The server request is made only from SelectContinue, which blocks repeat taps while
            // a request is waiting. Debug mode continues at once without a request; other states
            // are ignored.
            if ( !BattleDataManager.IsDebug
                && continueState == ContinueState.SelectContinue )
            {
                ToolLog.SetLogAction(LogAction.event_28);
                // 1 spends a revive pot and 0 spends CP, following the same priority used when the
                // window was built.
                int consume_type = UserInfo.Inst.PotRevive > 0 ? 1 : 0;

                //戦闘継続リクエスト(サーバ処理の結果待ち)
                continueState = ContinueState.ContinueRequestWait;

                CommonDialog.ClosePeekDialog( false );
                // The count in the reply replaces the local pot or CP value outright rather than
                // being subtracted from it. The continue is marked as decided only after that
                // update.
                this.connecter.ContinueRequest( consume_type, ( int cnt ) =>
                {
                    if ( consume_type == 0 )
                    {
                        UserInfo.Inst.Cp = cnt;
                    }
                    else
                    {
                        UserInfo.Inst.PotRevive = cnt;
                    }

                    //継続が確定したので
                    continueState = ContinueState.BattleContinue;
                } );
            }
            else if ( BattleDataManager.IsDebug )
            {
                CommonDialog.ClosePeekDialog( false ); //デバッグならポップアップ閉じるだけ
                continueState = ContinueState.BattleContinue;
            }
        }

        /// <summary>
        /// CP不足の警告
        /// </summary>
        private void OnCpShortage( )
        {
            // In debug mode the shortage button acts as an immediate continue, as it does in
            // OnContinue.
            if ( BattleDataManager.IsDebug )
            {
                CommonDialog.ClosePeekDialog( false );
                continueState = ContinueState.BattleContinue;
                return ;
            }

            //警告を出す
            string title = Localization.Get( "BATTLE_CP_SHORTAGE" );    //CP不足
            string message = Localization.Get( "BATTLE_PURCHASE_CP_MESSAGE" ); //CPを買う？
            string left = Localization.Get( "BATTLE_PURCHASE_CP_NO" );
            string right = Localization.Get( "BATTLE_PURCHASE_CP_YES" );

            // Declining returns to the continue window through OnCancelPurchaseCP; buying goes
            // through OnPurchaseCP.
            System.Action on_ok = this.OnCancelPurchaseCP;
            System.Action on_purchase = this.OnPurchaseCP;

            CommonDialogSE se = new CommonDialogSE();
            se.left = SECommonDef.WINDOW_CLOSE;
            se.right = SECommonDef.BUTTON_OK;
            CommonDialog.ShowYesNoDialog( title, message, left, right, on_ok, on_purchase, null, se, true );

            continueState = ContinueState.ConfirmPurchaseCP;
        }

        /// <summary>
        /// CP購入を行うときのアクション
        /// </summary>
        private void OnPurchaseCP( )
        {
            CommonDialog.ClosePeekDialog( true );

            //ウィンドウを閉じてCP購入用のシーンに以降
            CommonDialog.ClosePeekDialog( true );
            // The purchase scene is loaded by name and its PurchaseCpMain supplies the end
            // callback below.
            PurchaseCpMain purchaeCpScene = SceneManager.LoadAdditive( "purchase_cp" ).GetComponent<PurchaseCpMain>( );
            // The handler detaches itself and unloads the scene, then rebuilds the continue
            // window. That rebuild reads the new CP total from UserInfo, which decides again
            // between a normal continue and the shortage prompt.
            purchaeCpScene.OnEndScene = ( int cp ) =>
            {
                purchaeCpScene.OnEndScene = null;
                SceneManager.RemoveScene( "purchase_cp" );

                //コンティニュー選択に戻る
                InitContinueSelect( this.isRaidHelpReq );
            };
        }

        /// <summary>
        /// CP購入を行わないときのアクション
        /// </summary>
        private void OnCancelPurchaseCP( )
        {
            // Rebuilding the window re-reads pots and CP, so the continue button's handler is
            // chosen again from the current stock.
            CommonDialog.ClosePeekDialog( true );

            //コンティニュー選択に戻る
            this.InitContinueSelect( isRaidHelpReq );

            //遷移
            continueState = ContinueState.SelectContinue;
        }

        /// <summary>
        /// コンティニューメッセージ作成
        /// </summary>
        private string CreateContinueMessage( bool isRevival, int num )
        {
            string item = Localization.Get( "CP" );
            // Fills the localized death message with the localized CP label.
            return string.Format( Localization.Get( "BATTLE_DEAD_MESSAGE" ), item );
        }

        /// <summary>リトライ専用コネクタ</summary>
        public class ContinueConnector : ConnectBase
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ContinueConnector( )
            {
            }

            /// <summary>ContinueAPIリクエスト</summary>
            /// <param name="type">消費アイテム 0===COP 1===ポット</param>
            /// <param name="dlg">コンティニュー完了時に残る残り個数を通知する</param>
            public bool ContinueRequest( int type, Action<int> dlg )
            {
                // On success the response is read as GameUserContinueResponse and its cnt is
                // passed to dlg. On failure dlg is not called. The bool result is whatever
                // ConnectBase.Request returns.
                return this.Request( GameUserContinueRequest.Create( type ), ( bool success, ServerWebResponse response ) =>
                {
                    if ( success )
                    {
                        var isr = response as GameUserContinueResponse;
                        if ( dlg != null ) { dlg( isr.cnt ); }
                    }

                    return;
                } );
            }
        }
    }
}
