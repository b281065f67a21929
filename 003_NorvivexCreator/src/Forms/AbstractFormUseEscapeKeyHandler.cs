/*
 * Gives property-window forms keyboard handling on top of AbstractForm. Initialize turns on
 * KeyPreview and wires the form's KeyUp and KeyPress to the two handlers, so key presses made in
 * child controls reach them. Escape closes the form and hands activation back to the owner. Enter
 * commits the sending control through Control_LostFocus. Ctrl+letter chords are looked up in the
 * main form's toolbar key table and run as that toolbar item's click. For Undo, the edit still
 * pending in the last activated TextBox or NumericUpDown is first written to the node and pushed
 * to history.
 */
namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// AbstractFormから派生した、プロパティ表示用の共通基本クラス
    /// </summary>
    public class AbstractFormUseEscapeKeyHandler : AbstractForm
    {
        #region 申請されるキー操作への対応

        /// <summary>
        /// Win32 GetAsyncKeyState: the high bit (32768) of the result is set while the key with the
        /// given virtual-key code is physically down. ui_KeyPress uses this to see which modifier
        /// and letter keys are held, because KeyPressEventArgs carries only the character.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int keyCode);
        #endregion


        /// <summary>
        /// XMLシリアライズ実装のために必要なデフォルトコンストラクタ。
        /// INode型オブジェクトを引数にとる通常のコンストラクタから
        /// 呼び出してはならない。
        /// </summary>
        protected AbstractFormUseEscapeKeyHandler() : base()
        {
        }

        /// <summary>
        /// アクティブなノードを引き数にとる通常のコンストラクタ。
        /// </summary>
        public AbstractFormUseEscapeKeyHandler(Norvivex.Creator.Nodes.AbstractNode node)
            : base(node)
        {
        }

        /// <summary>
        /// Must run after the controls exist, because derived overrides walk Controls after calling
        /// this. Calling it twice subscribes each handler twice.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // With KeyPreview on, the form gets KeyUp/KeyPress before the focused child control
            // does, so the handlers below see keys typed into any control on the form.
            KeyPreview = true;
            KeyUp += new System.Windows.Forms.KeyEventHandler(ui_KeyUp);
            KeyPress += new System.Windows.Forms.KeyPressEventHandler(ui_KeyPress);
            // Brings the form to the foreground once its handlers are wired.
            Activate();
        }

        #region デリゲート宣言



        /// <summary>
        /// Signature matches UpdatefromPropertyValue, so a property window can hold that method as
        /// a callback taking the property name.
        /// </summary>
        public delegate void UpdatefromPropertyValue_Delegate(string strPropertyName);

        #endregion

        #region デリゲートメソッド実装

        /// <summary>
        /// プロパティウィンドウから呼び出されるメソッド<para/>
        /// X座標、Y座標等のコントロールの値を更新する
        /// </summary>
        /// <param name="strPropertyName"></param>
        public virtual void UpdatefromPropertyValue(string strPropertyName)
        {
            // Walks only the form's direct children; controls nested inside panels or group boxes
            // are not reached.
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                if (ctrl != null)
                {
                    // A control opts into binding by carrying the bound property name as a string
                    // Tag. Controls with a null or non-string Tag are skipped.
                    if (ctrl.Tag is string)
                    {
                        if (ctrl.Tag.ToString() == strPropertyName)
                        {
                            // Reads the current value from the node by the tag name and lets
                            // SetControlValue (overridable) display it.
                            SetControlValue(ctrl, ctrl.Tag.ToString(), node[ctrl.Tag.ToString()]);
                        }
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// キーアップイベント。<para/>
        ///  Note : 全てのコントロールにサブスクライブし呼び出す。
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <param name="e">入力されたデータ</param>
        protected virtual void ui_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escapeキーが押されたとき
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                // Activating the owner first keeps focus from moving to some other window when
                // this form closes.
                if (this.Owner != null)
                {
                    Owner.Activate();
                }
                // Close() does not end the method; an Enter check still follows, and it is a no-op
                // for Escape.
                Close();
            }

            // 引数のsenderに呼び出し側のコントロールを得る 
            if (!base.Equals(sender))
            {
                // When the sender is a child control rather than the form itself, Enter is treated
                // like leaving the field, so the value is committed without moving focus.
                if (e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == System.Windows.Forms.Keys.Return)
                {
                    Control_LostFocus(sender, null);
                }
            }
        }

        /// <summary>
        /// キープレスイベント。<para/>
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <param name="e">入力されたデータ</param>
        protected virtual void ui_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Ctrlが押されているかどうかを調べる
            if (0 != (GetAsyncKeyState((int)System.Windows.Forms.Keys.ControlKey) & 32768))
            {
                // The letters are scanned in order and each character code is passed as a
                // virtual-key code. The first letter found down that has a toolbar binding wins.
                // The upper-case pass below repeats the scan with the codes of 'A' to 'Z'.
                string strKey = "abcdefghijklmnopqrstuvwxyz";
                bool bFinded = false;
                foreach (char key in strKey)
                {
                    // 指定した仮想キーの状態を調べる
                    if ((GetAsyncKeyState(key) & 32768) != 0)
                    {
                        // GetKeyHandler fills tmpItem through ref and returns true when the key is
                        // bound to a toolbar item.
                        IDE.CommandBars.ToolBarItem tmpItem = null;
                        if (Norvivex.Creator.General.AppMain.GetMainForm().GetKeyHandler(ref tmpItem, (System.Windows.Forms.Keys)key))
                        {
                            // Before Undo runs, the value still being typed is pushed into the
                            // node and onto history, so Undo reverts that edit instead of skipping
                            // past it.
                            if (Norvivex.Creator.General.AppMain.GetMainForm().GetToolBarItemType(tmpItem) == Norvivex.Creator.General.IDEForm.ToolBarItemType.Item_Undo)
                            {
                                // 前回、クリックされたコントロールがTextBoxなら

                                if (m_LastActivedControl is System.Windows.Forms.TextBox)
                                {
                                    // アップデートボタンをクリックしてから履歴データを積む
                                    System.Windows.Forms.TextBox tmpTextBox = (System.Windows.Forms.TextBox)m_LastActivedControl;
                                    // The text before and after OnControlUpdate is compared.
                                    // Normalisation may rewrite it, for example "20" to "12.0"
                                    // when the maximum is 12, and history is pushed only when that
                                    // happens.
                                    string strText = tmpTextBox.Text;
                                    OnControlUpdate(m_LastActivedControl, null);
                                    // テキストの状態に更新があったら
                                    if (tmpTextBox.Text != strText)
                                    {
                                        Norvivex.Creator.General.AppMain.GetMainForm().PushNowData();
                                    }
                                }
                                else if (m_LastActivedControl is System.Windows.Forms.NumericUpDown)
                                {
                                    // Any failure here (no Tag, no node entry, a null value) is
                                    // swallowed so the shortcut itself still runs.
                                    try
                                    {
                                        // アップデートボタンをクリックしてから履歴データを積む
                                        System.Windows.Forms.NumericUpDown tmpNumUD = (System.Windows.Forms.NumericUpDown)m_LastActivedControl;
                                        // The node's value is captured before the update and
                                        // compared as strings afterwards, so history is pushed
                                        // only when the stored value actually changed.
                                        object o = node[tmpNumUD.Tag.ToString()];
                                        OnControlUpdate(m_LastActivedControl, null);
                                        // テキストの状態に更新があったら
                                        if (node[tmpNumUD.Tag.ToString()].ToString() != o.ToString())
                                        {
                                            Norvivex.Creator.General.AppMain.GetMainForm().PushNowData();
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                            }

                            // A bound key that yields a null item ends the scan without invoking
                            // anything.
                            if (tmpItem == null)
                            {
                                break;
                            }
                            // Invokes the toolbar item's click handler with null sender and args,
                            // just as a toolbar click would, then stops scanning after the first
                            // match.
                            tmpItem.ClickHandler(null, null);
                            bFinded = true;
                            break;
                        }
                    }
                }

                // 見つからなければ、Shiftキー判定へ進む
                if (!bFinded)
                {
                    // 大文字に変更し再度チェック
                    strKey = strKey.ToUpper();
                    // Reached only when no lower-case code matched. This pass uses the upper-case
                    // letter codes and applies the same Undo pre-commit.
                    foreach (char key in strKey)
                    {
                        // 指定した仮想キーの状態を調べる
                        if ((GetAsyncKeyState(key) & 32768) != 0)
                        {
                            IDE.CommandBars.ToolBarItem tmpItem = null;
                            if (Norvivex.Creator.General.AppMain.GetMainForm().GetKeyHandler(ref tmpItem, (System.Windows.Forms.Keys)key))
                            {
                                switch (Norvivex.Creator.General.AppMain.GetMainForm().GetToolBarItemType(tmpItem))
                                {
                                    case Norvivex.Creator.General.IDEForm.ToolBarItemType.Item_Undo:
                                        {
                                            // 前回、クリックされたコントロールがTextBoxなら

                                            if (m_LastActivedControl is System.Windows.Forms.TextBox)
                                            {
                                                // アップデートボタンをクリックしてから履歴データを積む
                                                System.Windows.Forms.TextBox tmpTextBox = (System.Windows.Forms.TextBox)m_LastActivedControl;
                                                string strText = tmpTextBox.Text;
                                                OnControlUpdate(m_LastActivedControl, null);

                                                // テキストの状態に更新があったら
                                                if (tmpTextBox.Text != strText)
                                                {
                                                    Norvivex.Creator.General.AppMain.GetMainForm().PushNowData();
                                                }
                                            }
                                            else if (m_LastActivedControl is System.Windows.Forms.NumericUpDown)
                                            {
                                                try
                                                {
                                                    // アップデートボタンをクリックしてから履歴データを積む
                                                    System.Windows.Forms.NumericUpDown tmpNumUD = (System.Windows.Forms.NumericUpDown)m_LastActivedControl;
                                                    object o = node[tmpNumUD.Tag.ToString()];
                                                    OnControlUpdate(m_LastActivedControl, null);
                                                    // テキストの状態に更新があったら
                                                    if (node[tmpNumUD.Tag.ToString()].ToString() != o.ToString())
                                                    {
                                                        Norvivex.Creator.General.AppMain.GetMainForm().PushNowData();
                                                    }
                                                }
                                                catch (System.Exception)
                                                {
                                                }
                                            }
                                        } break;

                                    // 撤回
                                    case Norvivex.Creator.General.IDEForm.ToolBarItemType.Item_Redo:

                                        // Redo needs no pending-edit commit; it falls through to
                                        // invoking the item like any other command.
                                        break;
                                }
                                if (tmpItem == null)
                                {
                                    break;
                                }
                                tmpItem.ClickHandler(null, null);
                                bFinded = true;
                                // Returns right after the first handled key, so at most one
                                // shortcut runs per key press.
                                return;
                            }
                        }
                    }
                }
            }
        }
    }
}
