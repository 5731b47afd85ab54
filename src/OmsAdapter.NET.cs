/*
 * Sends text messages through Outlook and checks for a mail profile set up for them.
 * OmsAccountExists looks through the current user's mail profiles in the registry.
 * SendShortMessage splits the text into numbered parts and hands each part to SendOneSms, which
 * builds and sends an Outlook mail item of the SMS message class. Every send uses the application
 * object given to the constructor, and the part length comes from the runtime configuration
 * singleton.
 */
#region Using Directives

using System;
using System.Globalization;
using Microsoft.Crm.Sms.Properties;
using Microsoft.Office.Interop.Outlook;
using System.Threading;
using Microsoft.Win32;

#endregion


namespace Microsoft.Crm.Sms
{
    public class OmsAdapter 
    {

        #region Private Fields

        private Microsoft.Office.Interop.Outlook._Application _Application;

        #endregion

        #region Constructors

        [CLSCompliant(false)]
        public OmsAdapter(Microsoft.Office.Interop.Outlook._Application application)
        {
            if (application == null) throw new ArgumentNullException("application");

            
            _Application = application;
        }

        #endregion

        #region Properties

        [CLSCompliant(false)]
        public Microsoft.Office.Interop.Outlook._Application Application
        {
            get { return _Application; }
            set { _Application = value; }
        }


        #endregion

        /// <summary>
        /// Returns true as soon as any profile under the current user's messaging profiles key has
        /// a subkey with the fixed GUID name. It returns false when the profiles key is missing or
        /// when no profile has that subkey.
        /// </summary>
        public bool OmsAccountExists()
        {
            string[] pSubKeyNames;
            RegistryKey myKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\Windows Messaging Subsystem\\Profiles\\");
            if (myKey == null)
                return false;
            pSubKeyNames = myKey.GetSubKeyNames();
            foreach (string s in pSubKeyNames)
            {
                RegistryKey myKey2 = myKey.OpenSubKey(s + "\\{0A4ACB56-D6D0-4F30-8024-562D31EC63FC}");
                if (myKey2 != null)
                {
                    myKey2.Close();
                    myKey.Close();
                    return true;
                }
            }
            myKey.Close();
            return false;
        }

        public void SendShortMessage(string recipient, string mobileNumber, string smsContent)
        {
            ConfigManager ccm = ConfigManager.GetInstance();
            
            int limitLength = ccm.RuntimeConfig.LimitedCharCountPerSms;

            // A null recipient becomes an empty display part and null content becomes empty text;
            // only a missing number is refused.
            if (recipient == null) recipient = "";
            if (String.IsNullOrEmpty(mobileNumber)) throw new ArgumentNullException("mobileNumber");
            if (String.IsNullOrEmpty(smsContent)) smsContent = "";

            int length = smsContent.Length;
            // Counts the parts needed at the full length, with at least one, so empty text still
            // sends one empty message. For example, 150 characters at a limit of 70 give 2 + 1 =
            // 3.
            int smsCount = length / limitLength + (length % limitLength > 0 || length == 0 ? 1 : 0);
            // Several parts each keep room within the limit for the longest prefix, "(n/n)". A
            // longer prefix can add parts, so the count is worked out again until it holds.
            int partLength = limitLength;
            int prefixLength = 0;
            // Traced with a limit of 70 and 150 characters: the prefix for 3 parts is 5 long, so
            // parts shrink to 65, the count stays 3 and the loop stops. Parts of 65, 65 and 20
            // characters go out. A single part keeps the full limit.
            while (smsCount > 1 && prefixLength < 2 * smsCount.ToString(CultureInfo.CurrentCulture).Length + 3)
            {
                prefixLength = 2 * smsCount.ToString(CultureInfo.CurrentCulture).Length + 3;
                partLength = limitLength - prefixLength;
                smsCount = length / partLength + (length % partLength > 0 ? 1 : 0);
            }
            for (int i = 0; i < smsCount; i++)
            {
                int count = length - i * partLength;
                string partContent = (smsContent).Substring(i * partLength, count < partLength ? count : partLength);
                // Parts are numbered only when there are several, as in "(2/3)". The prefix fills
                // the room kept for it.
                if (smsCount > 1)
                {
                    CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                    partContent = "(" + (i + 1).ToString(ci) + "/" + smsCount.ToString(ci) + ")" + partContent;
                }
                SendOneSms(recipient, mobileNumber, partContent);
            }
        }

        /// <summary>
        /// Addresses the message as the recipient text followed by [MOBILE:number]. The subject is
        /// at most the first ten characters and the body is the whole part.
        /// </summary>
        private void SendOneSms(string recipient, string mobileNumber, string smsContent)
        {
            MailItem mail = (MailItem)Application.CreateItem(OlItemType.olMailItem);
            mail.MessageClass = "IPM.Note.Mobile.SMS";
            mail.To = recipient + "[MOBILE:" + mobileNumber + "]";
            if (smsContent.Length > 10)
                mail.Subject = smsContent.Substring(0, 10);
            else
                mail.Subject = smsContent;
            mail.Body = smsContent;
            mail.Send();
        }

    }
}
