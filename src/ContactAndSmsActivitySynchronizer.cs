/*
 * Runs the add-in's scheduled work from a one-second Windows Forms timer. While the add-in is
 * enabled, each tick reads the tracking configuration. When the minute changes, it runs the daily
 * CRM contact sync and the daily SMS activity check if the clock matches their configured hour and
 * minute. In instant mode the daily SMS check is skipped, and a check starts on ticks at seconds
 * divisible by ten instead. The _IsTracking flag is set when a monitor starts and cleared by its
 * completion event, so checks do not overlap. The timer runs only between Start and Stop, and
 * Dispose releases both the timer and the service manager.
 */
namespace Microsoft.Crm.Sms
{
    using Microsoft.Crm.Sms.CrmWebService;
    using Microsoft.Office.Interop.Outlook;
    using System;
    using System.Windows.Forms;

    public class ContactAndSmsActivitySynchronizer : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer raises Tick on the thread running the message loop, so timer_Tick
        /// never runs concurrently with itself.
        /// </summary>
        private Timer _Timer;

        private ConfigManager _Config;
        /// <summary>
        /// True from the moment a monitor run starts until its MonitorSmsCompleted event arrives;
        /// MonitorSmsActivity returns early while it is set.
        /// </summary>
        private bool _IsTracking;
        /// <summary>
        /// Minute of the last tick that ran the daily checks; it is compared with the current
        /// minute to detect a new minute.
        /// </summary>
        private int _LastMinute;

        private Microsoft.Office.Interop.Outlook.Application _Application;
        [CLSCompliant(false)]
        public Microsoft.Office.Interop.Outlook.Application Application
        {
            get { return _Application; }
            set { _Application = value; }
        }

        private CrmServiceManager _ServiceManager;
        public CrmServiceManager ServiceManager
        {
            get { return _ServiceManager; }
            set { _ServiceManager = value; }
        }

        [CLSCompliant(false)]
        public ContactAndSmsActivitySynchronizer(
            Microsoft.Office.Interop.Outlook.Application application,
            CrmServiceManager serviceManager
            )
        {
            if (application == null) throw new ArgumentNullException("application");
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            this._Application = application;
            this._ServiceManager = serviceManager;

            this._Config = ConfigManager.GetInstance();

            this._IsTracking = false;
            // Seeded with the current minute, so no daily job fires during the minute the object
            // is created, even when that is the configured minute.
            this._LastMinute = DateTime.Now.Minute;
            // The timer is created stopped; Start must be called before any tick arrives.
            this._Timer = new Timer();

            //timer threads: eg. start at 12:20:00, and end at 12:20:59
            this._Timer.Interval = 1000;
            this._Timer.Tick += new EventHandler(timer_Tick);
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // While the add-in is disabled, ticks do nothing and _LastMinute is not updated.
            if (_Config.RuntimeConfig.AddinEnalbed)
            {
                TrackConfigItem track = this._Config.TrackConfig;
                DateTime now = DateTime.Now;

                // Daily jobs fire on the first tick of the configured hour and minute, so each runs
                // once per day, even when a late tick steps over second 0.
                if (now.Minute != _LastMinute)
                {
                    _LastMinute = now.Minute;

                    //auto sync crm contacts
                    if (track.IsAutoGetCrmContacts)
                    {
                        if (track.SyncCrmContactsHour == now.Hour && track.SyncCrmContactMinute == now.Minute)
                        {
                            this.SyncCrmContact();
                        }
                    }

                    //auto track sms activity
                    if (track.IsAutoTrack)
                    {
                        // In instant mode the daily SMS check is skipped, because the ten-second
                        // check below covers it.
                        if (!track.IsTrackInstantly)
                        {
                            if (track.TrackActivityHour == now.Hour && track.TrackActivityMinute == now.Minute)
                            {
                                this.MonitorSmsActivity();
                            }
                        }
                    }
                }

                //instantly mode: track sms every 10s
                if (track.IsTrackInstantly)
                {
                    int mod;
                    // mod is the position within the ten-second block: at second 40 it is 0 and a
                    // check starts, at second 45 it is 5 and nothing happens.
                    Math.DivRem(now.Second, 10, out mod);

                    if (mod == 0)
                    {
                        this.MonitorSmsActivity();
                    }
                }
            }
        }

        private void SyncCrmContact()
        {
            CrmSmsContactFolder contactFolder = new CrmSmsContactFolder(this._Application, this.ServiceManager);
            contactFolder.SyncContacts();
        }

        private void MonitorSmsActivity()
        {
            // A tick that lands while a run is still pending is dropped, not queued.
            if (this._IsTracking) return;
            this._IsTracking = true;
            SmsActivityMonitor monitor = new SmsActivityMonitor(this._Application, this.ServiceManager);
            // The handler is attached before MonitorSmsAsync, so even a completion raised during
            // that call clears _IsTracking.
            monitor.MonitorSmsCompleted += new EventHandler(monitor_MonitorSmsCompleted);
            monitor.MonitorSmsAsync();
        }

        void monitor_MonitorSmsCompleted(object sender, EventArgs e)
        {
            this._IsTracking = false;
        }

        public void Start()
        {
            this._Timer.Start();
        }
        public void Stop()
        {
            this._Timer.Stop();
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._Timer.Dispose();
                // The service manager passed to the constructor is disposed here too, so the
                // caller must not use it after disposing this object.
                this._ServiceManager.Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
