/*
 * Serializable settings for remote SMS control, and for the position and visibility of a command
 * bar.
 */
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Crm.Sms
{
    [Serializable]
    public class SecurityConfigItem
    {
        /// <summary>
        /// Remote service starts off. Remote start and stop are on by default, disabling in office
        /// is on, and remote help is off.
        /// </summary>
        private RemoteServiceState _ServiceState = RemoteServiceState.RemoteOff;
        public RemoteServiceState ServiceState
        {
            get { return _ServiceState; }
            set { _ServiceState = value; }
        }

        /// <summary>
        /// Created at construction with a getter only, so callers edit the list in place and never
        /// replace it.
        /// </summary>
        private Collection<string> _UserPhoneNumbers = new Collection<string>();
        public Collection<string> UserPhoneNumbers
        {
            get { return _UserPhoneNumbers; }
        }

        private bool _IsRemoteStartOn = true;
        public bool IsRemoteStartOn
        {
            get { return _IsRemoteStartOn; }
            set { _IsRemoteStartOn = value; }
        }

        private bool _IsRemoteStopOn = true;
        public bool IsRemoteStopOn
        {
            get { return _IsRemoteStopOn; }
            set { _IsRemoteStopOn = value; }
        }

        private bool _DisabledInOffice = true;
        public bool IsDisabledInOffice
        {
            get { return _DisabledInOffice; }
            set { _DisabledInOffice = value; }
        }

        /// <summary>
        /// While this stays false, HelpSmsCommand answers help requests with the remote-help-off
        /// message.
        /// </summary>
        private bool _IsRemoteHelpOn = false;
        public bool IsRemoteHelpOn
        {
            get { return _IsRemoteHelpOn; }
            set { _IsRemoteHelpOn = value; }
        }

        /// <summary>
        /// The three command texts stay null until set. HelpSmsCommand compares HelpCommand with
        /// ==, so a null HelpCommand matches only a null command.
        /// </summary>
        private string _StartCommand;
        public string StartCommand
        {
            get
            {
                return _StartCommand;
            }
            set { _StartCommand = value; }
        }

        private string _StopCommand;
        public string StopCommand
        {
            get
            {
                return _StopCommand;
            }
            set { _StopCommand = value; }
        }

        private string _HelpCommand;
        public string HelpCommand
        {
            get
            {
                return _HelpCommand;
            }
            set { _HelpCommand = value; }
        }

        public SecurityConfigItem()
        { }
    }

    /// <summary>
    /// All positions start at zero and CommandBarVisible starts false until they are set.
    /// </summary>
    [Serializable]
    public class ToolbarConfigItem
    {
        private int _CommandBarPosition;
        public int CommandBarPosition
        {
            get { return _CommandBarPosition; }
            set { _CommandBarPosition = value; }
        }

        private bool _CommandBarVisible;
        public bool CommandBarVisible
        {
            get { return _CommandBarVisible; }
            set { _CommandBarVisible = value; }
        }

        private int _CommandBarRowIndex;
        public int CommandBarRowIndex
        {
            get { return _CommandBarRowIndex; }
            set { _CommandBarRowIndex = value; }
        }

        private int _CommandBarTop;
        public int CommandBarTop
        {
            get { return _CommandBarTop; }
            set { _CommandBarTop = value; }
        }

        private int _CommandBarLeft;
        public int CommandBarLeft
        {
            get { return _CommandBarLeft; }
            set { _CommandBarLeft = value; }
        }

        public ToolbarConfigItem()
        { }
    }
}
