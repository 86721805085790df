/*
 * Installs the service through the designer-built installers, then tries to start it at once when
 * the IsServiceMode preference reads true.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.ServiceProcess;
using DRADEZA;
using OPI;

namespace ObsWELDERIAService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            ServiceController sc = new ServiceController("OBSSessionService");

            try
            {
                PreferencesManager.init(OBSConst.PREFENRENCE_FILE);
                // bool.Parse accepts only "True" or "False", in any letter case. A missing or
                // different value throws and ends in the catch.
                bool isServiceMode = bool.Parse(PreferencesManager.GetValueOfAttribute("IsServiceMode"));
                if (isServiceMode)
                    sc.Start();
                
            }
            catch (System.Exception ex)
            {
                // Any failure is written to the Windows event log under this source instead of
                // failing the install, so the service stays installed but not started.
                string sSource = "OBSSessionService Installer";
                string sEvent = "ERROR";
                if (!EventLog.SourceExists(sSource))
                    EventLog.CreateEventSource(sSource, sEvent);
                EventLog eventLog = new EventLog();
                eventLog.Source = sSource;
                eventLog.WriteEntry("The service could not be started. Please start the service manually. Error: " + ex.Message, EventLogEntryType.Error);
            }
        }
    }
}
