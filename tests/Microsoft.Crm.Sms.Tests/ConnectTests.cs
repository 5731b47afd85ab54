/*
 * Drives the add-in through the same Connect calls the host makes at startup and shutdown. A start
 * text is answered while connected and ignored after disconnection, and the settings set
 * beforehand are written to config.xml under ConfigHome when the add-in disconnects.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Extensibility;
using Xunit;

namespace Microsoft.Crm.Sms.Tests
{
    /// <summary>
    /// The add-in started and shut down through Connect, as Outlook does.
    /// </summary>
    public class ConnectTests : AddinTest
    {
        [Fact]
        public void StartedAddinAnswersNewMailAndSavesItsSettingsAtShutdown()
        {
            // The service starts off, so the start text below both switches it on and decides the
            // state the saved file must show.
            Config.SecurityConfig.ServiceState = RemoteServiceState.RemoteOff;
            Config.ToolbarConfig.CommandBarPosition = (int)Microsoft.Office.Core.MsoBarPosition.msoBarFloating;
            Config.ToolbarConfig.CommandBarLeft = 70;
            Config.ToolbarConfig.CommandBarVisible = true;
            Connect addin = new Connect();
            Array custom = new object[0];
            addin.OnConnection(Outlook, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            addin.OnStartupComplete(ref custom);

            Outlook.RaiseNewMailEx(Receive(UserNumber, "start").EntryID);
            Assert.Equal(strings.Sms_ServiceStart, Replies(1).Single());

            addin.OnBeginShutdown(ref custom);
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            // After disconnection this new mail gets no reply, so the only reply is still the
            // earlier start answer.
            Outlook.RaiseNewMailEx(Receive(UserNumber, "help").EntryID);
            Assert.Single(Replies(1));

            ConfigManager saved;
            using (FileStream file = File.OpenRead(Path.Combine(ConfigHome, "Microsoft.Crm.Sms", "config.xml")))
            {
                saved = (ConfigManager)new XmlSerializer(typeof(ConfigManager)).Deserialize(file);
            }
            // RemoteOn rather than the RemoteOff set above shows the settings are saved after the
            // start text changed the state.
            Assert.Equal(RemoteServiceState.RemoteOn, saved.SecurityConfig.ServiceState);
            Assert.Equal((int)Microsoft.Office.Core.MsoBarPosition.msoBarFloating, saved.ToolbarConfig.CommandBarPosition);
            // Unset places get the toolbar's own defaults.
            Assert.Equal(100, saved.ToolbarConfig.CommandBarTop);
            Assert.Equal(70, saved.ToolbarConfig.CommandBarLeft);
            Assert.Equal(1, saved.ToolbarConfig.CommandBarRowIndex);
            Assert.True(saved.ToolbarConfig.CommandBarVisible);
        }
    }
}
