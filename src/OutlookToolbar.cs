/*
 * Puts a one-button toolbar on Outlook's active explorer and forwards the button's clicks to
 * ButtonClick subscribers. Set ToolbarName, ButtonCaption and ButtonTag, then call
 * CreateCommandBar. CommandBarVisible and the two settings methods all use the bar it makes, so
 * they need that call first. The settings methods copy the bar's position, row, top, left and
 * visibility to and from a ToolbarConfigItem.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
namespace Microsoft.Crm.Sms {
    public class OutlookToolbar {
        [CLSCompliant(false)]
        public Microsoft.Office.Interop.Outlook._Application Application {
            get {
                return this._Application;
            }
            set {
                this._Application = value;
            }
        }
        private Microsoft.Office.Interop.Outlook._Application _Application;
        public string ToolbarName {
            get {
                return this._ToolbarName;
            }
            set {
                this._ToolbarName = value;
            }
        }
        private string _ToolbarName;
        public string ButtonCaption {
            get {
                return this._ButtonCaption;
            }
            set {
                this._ButtonCaption = value;
            }
        }
        private string _ButtonCaption;
        public string ButtonTag {
            get {
                return this._ButtonTag;
            }
            set {
                this._ButtonTag = value;
            }
        }
        private string _ButtonTag;
        public bool CommandBarVisible {
            get {
                return this._CommandBar.Visible;
            }
            set {
                this._CommandBar.Visible = value;
            }
        }
        [CLSCompliant(false)]
        public event Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler ButtonClick;
        private Microsoft.Office.Core.CommandBar _CommandBar;
        private Microsoft.Office.Core.CommandBarButton _Button;
        [CLSCompliant(false)]
        public OutlookToolbar(Microsoft.Office.Interop.Outlook._Application application) {
            if ((application == null)) {
                throw new System.ArgumentNullException("application");
            }
            this.Application = application;
        }
        public void CreateCommandBar() {
            Microsoft.Office.Core.CommandBars commandBars = this.Application.ActiveExplorer().CommandBars;
            // The bar is docked at the top, is a toolbar rather than the menu bar, and is
            // temporary, so Office does not keep it after Outlook closes. Caption and tag are read
            // now, so later changes to them don't reach the button.
            this._CommandBar = commandBars.Add(this.ToolbarName, Microsoft.Office.Core.MsoBarPosition.msoBarTop, false, true);
            // The missing id, parameter and position arguments let Office place a plain button at
            // the end of the bar; true makes the button temporary too.
            this._Button = ((Microsoft.Office.Core.CommandBarButton)(this._CommandBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, true)));
            this._Button.Caption = this.ButtonCaption;
            this._Button.Tag = this.ButtonTag;
            // The button is kept in _Button because a COM button held only by a local can be
            // collected, and its Click handler would then stop firing.
            this._Button.Click += new Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler(this.OnButtonClick);
        }
        /// <summary>
        /// CancelDefault is passed by reference so a subscriber can set it for Office; with no
        /// subscribers the click is dropped.
        /// </summary>
        private void OnButtonClick(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            if ((this.ButtonClick != null)) {
                this.ButtonClick(Ctrl, ref CancelDefault);
            }
        }
        public void LoadCommandBarSettings(ToolbarConfigItem toolbarConfig) {
            if ((toolbarConfig == null)) {
                throw new System.ArgumentNullException("toolbarConfig");
            }
            this._CommandBar.Position = ((Microsoft.Office.Core.MsoBarPosition)(toolbarConfig.CommandBarPosition));
            int rowIndex = toolbarConfig.CommandBarRowIndex;
            // Zero means not saved: a row of 0 becomes 1, and a top or left of 0 becomes 100, so
            // Top 0, Left 250 places the bar at 100, 250.
            this._CommandBar.RowIndex = ((rowIndex != 0) ? rowIndex : 1);
            int top = toolbarConfig.CommandBarTop;
            this._CommandBar.Top = ((top != 0) ? top : 100);
            int left = toolbarConfig.CommandBarLeft;
            this._CommandBar.Left = ((left != 0) ? left : 100);
            this._CommandBar.Visible = toolbarConfig.CommandBarVisible;
        }
        /// <summary>
        /// Does the reverse of LoadCommandBarSettings; a bar truly at top 0 would come back at 100.
        /// </summary>
        public void SaveCommandBarSettings(ToolbarConfigItem toolbarConfig) {
            if ((toolbarConfig == null)) {
                throw new System.ArgumentNullException("toolbarConfig");
            }
            toolbarConfig.CommandBarTop = this._CommandBar.Top;
            toolbarConfig.CommandBarLeft = this._CommandBar.Left;
            toolbarConfig.CommandBarVisible = this._CommandBar.Visible;
            toolbarConfig.CommandBarPosition = ((int)(this._CommandBar.Position));
            toolbarConfig.CommandBarRowIndex = this._CommandBar.RowIndex;
        }
    }
}
