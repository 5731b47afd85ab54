/*
 * Sends text commands from the user's number through the handler and compares each reply with the
 * resource strings. It covers the help list, service start and stop states, refused remote
 * switches, ignored senders, unknown commands, malformed add parameters and the splitting of long
 * replies. No server is started, so only answers that need no record lookup are checked.
 */
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Microsoft.Crm.Sms.Tests
{
    /// <summary>
    /// Text messages through EmailHandler as the add-in joins it, with no server needed.
    /// </summary>
    public class MessageHandlingTests : AddinTest
    {
        [Fact]
        public void HelpListsTheCommandsOrGivesOneCommandsSample()
        {
            // Without an argument, help appends each configured command word followed by a
            // semicolon; with one it gives that command's sample, and an unknown word gets the
            // command error.
            Assert.Equal(strings.Sms_ListCommands + "find;phone;add;", Ask("help"));
            Assert.Equal("phone Lee m:5550199", Ask("help phone"));
            Assert.Equal(strings.Sms_OperationCommandError, Ask("help nothing"));
        }

        [Fact]
        public void StartAndStopCommandsSwitchTheService()
        {
            Config.SecurityConfig.ServiceState = RemoteServiceState.RemoteOff;
            Assert.Equal(strings.Sms_ServiceIsOff, Ask("help"));

            Assert.Equal(strings.Sms_ServiceStart, Ask("start"));
            Assert.Equal(RemoteServiceState.RemoteOn, Config.SecurityConfig.ServiceState);

            Assert.Equal(strings.Sms_ServiceStop, Ask("stop"));
            // Stop moves the state to RemoteUrgentStopped, which differs from RemoteOff: in it
            // even start gets the urgent-stopped text, and the state stays where it is.
            Assert.Equal(strings.Sms_ServiceUrgentStopped, Ask("help"));
            Assert.Equal(strings.Sms_ServiceUrgentStopped, Ask("start"));
            Assert.Equal(RemoteServiceState.RemoteUrgentStopped, Config.SecurityConfig.ServiceState);
        }

        [Fact]
        public void RemoteSwitchesThatAreOffAreRefused()
        {
            Config.SecurityConfig.ServiceState = RemoteServiceState.RemoteOff;
            Config.SecurityConfig.IsRemoteStartOn = false;
            Config.SecurityConfig.IsRemoteStopOn = false;
            Config.SecurityConfig.IsRemoteHelpOn = false;
            Assert.Equal(strings.Sms_RemoteStartOff, Ask("start"));
            Assert.Equal(strings.Sms_RemoteStopOff, Ask("stop"));
            Assert.Equal(strings.Sms_RemoteHelpOff, Ask("help"));
        }

        [Fact]
        public void OnlyTextsFromTheUsersNumberAreAnswered()
        {
            MailItem stranger = Receive("+1 555 0199", "help");
            MailItem mail = (MailItem)Folder(OlDefaultFolders.olFolderInbox).Items.Add(OlItemType.olMailItem);
            mail.Body = "help";
            // Both entry ids go in one comma-separated string; one is from a stranger and the
            // other is a bare inbox item with only a body, so neither is answered or marked read.
            Handler.Handle(stranger.EntryID + "," + mail.EntryID);

            // Urgent stop is taken from any number; nothing else is, not even a number after it.
            Assert.Equal(strings.Sms_ServiceStop, Ask("stop"));
            MailItem number = Receive("+1 555 0199", "2");
            Handler.Handle(number.EntryID);
            Assert.Single(Replies(1));
            Assert.True(stranger.UnRead);
            Assert.True(mail.UnRead);
            Assert.True(number.UnRead);
        }

        [Fact]
        public void TextsThatNameNoCommandAreRefused()
        {
            Assert.Equal(strings.Sms_OperationCommandError, Ask("find"));
            Assert.Equal(strings.Sms_OperationCommandError, Ask("hello there"));
            Assert.Equal(strings.Sms_OperationCommandError, Ask("2"));
            // With the add-in disabled this help text gets no answer, so the three replies are
            // only the errors above.
            Config.RuntimeConfig.AddinEnalbed = false;
            Handler.Handle(Receive(UserNumber, "help").EntryID);
            Assert.Equal(3, Replies(3).Length);
        }

        [Fact]
        public void NewCommandWithoutCodeValuePairsGetsTheParameterError()
        {
            // The parameter error ends with the command's sample; a missing code:value form, an
            // unknown code and a repeated code all produce it.
            string error = strings.Sms_ParamsError + "add f:Ann,l:Lee,m:5550111";
            Assert.Equal(error, Ask("add Ann Lee"));
            Assert.Equal(error, Ask("add x:Ann"));
            Assert.Equal(error, Ask("add f:Ann,f:Bob"));
            // A record number means nothing to a new command.
            Assert.Equal(strings.Sms_OperationCommandError, Ask("2"));
        }

        [Fact]
        public void LongRepliesLeaveInNumberedParts()
        {
            Config.RuntimeConfig.LimitedCharCountPerSms = 10;
            Handler.Handle(Receive(UserNumber, "help").EntryID);

            // Each part, its "(i/n)" prefix included, keeps within the limit.
            string[] parts = Replies(3);
            string text = strings.Sms_ListCommands + "find;phone;add;";
            // A 10-character limit leaves 5 characters of text after a prefix such as "(1/9)", so
            // parts are (length + 4) / 5; for example, 42 characters give 46 / 5 = 9 parts.
            Assert.Equal((text.Length + 4) / 5, parts.Length);
            string joined = "";
            for (int i = 0; i < parts.Length; i++)
            {
                string prefix = "(" + (i + 1) + "/" + parts.Length + ")";
                Assert.StartsWith(prefix, parts[i]);
                Assert.True(parts[i].Length <= 10);
                // Joining the parts with their prefixes removed must rebuild the text exactly, so
                // no character is lost or repeated at a split.
                joined += parts[i].Substring(prefix.Length);
            }
            Assert.Equal(text, joined);
        }
    }
}
