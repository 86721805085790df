/*
 * Starts the workflow service as a separate mono-service process on its own port, queue and
 * temporary folders, saves workflows for it into the shared workflows folder, and checks what it
 * does with them through remoting, the file system and the message queue. ServiceProcess owns one
 * service run: workflows meant to load at start are saved before Start, one saved later is handed
 * over through UpdateServiceWorkflows, and Dispose stops the process and deletes what Save wrote.
 * ServiceFixture shares one started service and four workflows across ServiceTests, while the stop
 * and central database tests each start a service of their own. The "workspace" collection runs
 * these classes one after another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DRADEZA;
using OBSCommunicationInterfaces;
using OPI;
using Xunit;
using DesktopWorkflowManager = SolleLor.WorkflowManager;
using DesktopWorkflowRunTime = SolleLor.WorkflowRunTime;
using Index = DRADEZA.Index;

namespace OBS.Tests
{
    /// <summary>
    /// The workflow service ObsWELDERIAService.exe started as the README starts it: under
    /// mono-service, in the bin folder, on a free PORT_TCP, the message queue on rabbitmq; stopped
    /// with the README's command (SIGTERM to the pid of its lock file). Workflows are saved in the
    /// workspace before it starts: folder to folder (025 → 016 → 021, free plugins only).
    /// </summary>
    public sealed class ServiceProcess : IDisposable
    {
        /// <summary>
        /// A free port, written to PORT_TCP, on which the service's remote operations answer.
        /// </summary>
        public readonly int Port = PrinterFixture.FreePort();
        /// <summary>
        /// A private queue path with a six-character suffix, so every run uses a queue of its own.
        /// </summary>
        public readonly string Queue = @".\private$\obssvc" + Guid.NewGuid().ToString("N").Substring(0, 6);
        public readonly string Root = Path.Combine(Path.GetTempPath(), "obssvc" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Appended to every saved workflow name, so this run's .wf files do not clash with others
        /// in the shared workflows folder.
        /// </summary>
        public readonly string Suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Every .wf path written by Save, deleted again in Dispose.
        /// </summary>
        private readonly List<string> _workflowFiles = new List<string>();
        /// <summary>
        /// The lock file where mono-service writes the pid; Stop reads it.
        /// </summary>
        private readonly string _lockFile;
        private Process _service;

        public ServiceProcess()
        {
            _lockFile = Path.Combine(Root, "service.lock");
            Directory.CreateDirectory(Root);
            // Preferences are initialised and written here, before Start, so the service started
            // later finds this run's port and queue.
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            PreferencesManager.SetAttributeValue("PORT_TCP", Port.ToString());
            PreferencesManager.SetAttributeValue("OBS_QUEUE", Queue);
            PreferencesManager.SetAttributeValue("MAX_TRY_TIMES", "20");
            // The shared workflows folder must exist before createXMLFromWorkflow writes into it.
            Directory.CreateDirectory(OBSConst.WORKFLOWS_FOLDER);
        }

        public string In(string name) { return Path.Combine(Root, name, "in"); }

        public string Out(string name) { return Path.Combine(Root, name, "out"); }

        /// <summary>
        /// Saves "name" as the desktop program saves it: local folder Root/folder/in (TIF), the file
        /// name cut at "_" into Client and Facture, output Root/name/out/Client/Facture.tif.
        /// </summary>
        public Workflow Save(string name, bool started, bool manualIndexing = false, string folder = null)
        {
            // folder lets one workflow read another's input folder, as Twin reads Auto's.
            Directory.CreateDirectory(In(folder ?? name));
            Directory.CreateDirectory(Out(name));
            Workflow workflow = new Workflow { Name = name + Suffix, IsStarted = started };
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(new WorkflowPlugin
            {
                Name = "OBSPluginInputLocalFolder", IsStartable = true, Outputs = new List<Output>(),
                Config = new XmlSerializableDictionary<string, string> { { "path", In(folder ?? name) }, { "format", "TIF" }, { "recursive", "False" } },
            });
            // The file name is split at "_" into Client then Facture: Dupont_F042.tif gives Client
            // Dupont and Facture F042.
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(new WorkflowPlugin
            {
                Name = "OBSPluginProcessingFileName2Index", IsStartable = true, Outputs = new List<Output>(), IncludeManualIndexing = manualIndexing,
                Config = new XmlSerializableDictionary<string, string> { { "Separator", "_" }, { "IndexName1", "Client" }, { "IndexName2", "Facture" } },
            });
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(new WorkflowPlugin
            {
                Name = "OBSPluginOutputWindowsFolder", IsStartable = true, Config = new XmlSerializableDictionary<string, string>(),
                Outputs = new List<Output>
                {
                    new WindowsOutput
                    {
                        // The folder is named by Client and the document by Facture, so
                        // Dupont_F042.tif is expected at out/Dupont/F042.tif.
                        RootFolder = Out(name), DocFormat = "TIF", DocType = "Default", XMLFileIndex = "False", ReplaceExistingFile = "False",
                        DocumentNaming = new Naming("Facture", "", ""), FolderNaming = new Naming("Client", "", ""), IsConfiguredModel = true,
                    },
                },
            });
            // Both indexes are mandatory file-name indexes; the tests expect a name without "_",
            // such as Dupont.tif, to end up in Cancel.
            foreach (string index in new[] { "Client", "Facture" })
                workflow.WorkflowConfiguration.ListIndex.Add(new Index { Name = index, Type = "FileToIndex", PluginProducer = "File Name To Index", Value = "", IsMandatory = true });
            string file = File(workflow.Name);
            _workflowFiles.Add(file);
            // The save must succeed, or the service would have nothing to load.
            Assert.True(WorkflowAPI.createXMLFromWorkflow(workflow, file));
            return workflow;
        }

        /// <summary>
        /// Inside this class File names this method, which is why file access here is written out
        /// as System.IO.File.
        /// </summary>
        public static string File(string workflowName)
        {
            return OBSConst.WORKFLOWS_FOLDER + workflowName + ".wf";
        }

        /// <summary>
        /// The README's start: MONO_IOMAP=all MONO_MESSAGING_PROVIDER=rabbitmq mono-service --no-daemon
        /// -d:out/OBS/Bin -l:lock ObsWELDERIAService.exe (the display is the runner's Xvfb). Returns
        /// once the remote operations answer on PORT_TCP (the service waits 20 s before loading).
        /// </summary>
        public void Start()
        {
            // mono-service.exe is looked up in the folder of the running runtime's core library;
            // -d sets the working folder to bin, and -l names the lock file that receives the pid.
            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "mono-service.exe") + "\" -d:" + OBSConst.BIN_FOLDER + " -l:" + _lockFile + " ObsWELDERIAService.exe")
            {
                UseShellExecute = false,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["MONO_MESSAGING_PROVIDER"] = "rabbitmq";
            _service = Process.Start(start);
            // 90 s leaves room for the service's 20 s wait before it loads.
            DateTime deadline = DateTime.Now.AddSeconds(90);
            while (true)
            {
                try
                {
                    using (TcpClient probe = new TcpClient())
                    {
                        // The connect succeeds only once the service listens; break leaves the
                        // loop, and the using block disposes the probe.
                        probe.Connect(IPAddress.Loopback, Port);
                        break;
                    }
                }
                catch (SocketException)
                {
                    // The exit is checked first, so a service that crashed fails the test at once
                    // and not after 90 s.
                    Assert.False(_service.HasExited, "the service stopped");
                    Assert.True(DateTime.Now < deadline, "the service did not listen within 90 s");
                    Thread.Sleep(250);
                }
            }
        }

        /// <summary>The README's stop: kill $(cat lock). True when the service ended within 20 s.</summary>
        public bool Stop()
        {
            // A service never started, or already ended, counts as stopped.
            if (_service == null || _service.HasExited)
                return true;
            // kill with no signal option sends SIGTERM to the pid in the lock file; without a lock
            // file no signal is sent, and the wait alone decides.
            if (System.IO.File.Exists(_lockFile))
                Process.Start("kill", System.IO.File.ReadAllText(_lockFile).Trim()).WaitForExit();
            // True only if the process ends within 20 s.
            return _service.WaitForExit(20000);
        }

        /// <summary>The service's remote operations, as the desktop program reaches them.</summary>
        public IObsRemoteOperations Remote()
        {
            // GetObject only builds a proxy; the first call on it goes over TCP to RemoteOperation
            // on this run's port.
            return (IObsRemoteOperations)Activator.GetObject(typeof(IObsRemoteOperations), "tcp://localhost:" + Port + "/RemoteOperation");
        }

        public string Status(string workflowName)
        {
            string status;
            // The call itself must succeed; these tests expect the status to read "ON" or "OFF".
            Assert.True(Remote().GetWorkflowStatus(workflowName, out status));
            return status;
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            // Polls every 200 ms for up to 40 s; the condition is checked before the deadline, so
            // one already true passes at once.
            DateTime deadline = DateTime.Now.AddSeconds(40);
            while (!condition())
            {
                Assert.True(DateTime.Now < deadline, what);
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            // If SIGTERM does not end the service within 20 s, it is killed outright and given 10
            // s more.
            if (!Stop())
            {
                _service.Kill();
                _service.WaitForExit(10000);
            }
            // The .wf files are removed from the shared workflows folder first, then the temporary
            // root with its inputs and outputs.
            _workflowFiles.ForEach(System.IO.File.Delete);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// The service running: workflows saved as running (AUTO), as running but with manual indexing
    /// (SEMI_AUTO), as stopped, one more on the running one's input folder; the desktop program in
    /// service mode (preference IsServiceMode, as Program.Main reads it) drives it over remoting.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        /// <summary>
        /// One service run serves every test of ServiceTests through the class fixture.
        /// </summary>
        public readonly ServiceProcess Service = new ServiceProcess();
        public readonly Workflow Running, SemiAuto, Stopped, SameFolder;
        public readonly Dictionary<string, string> StatusAtStart;

        public ServiceFixture()
        {
            // All four workflows are saved before Start so the service finds them when it loads:
            // Auto started, Semi started with manual indexing, Idle stopped, and Twin stopped on
            // Auto's folder.
            Running = Service.Save("Auto", true);
            SemiAuto = Service.Save("Semi", true, manualIndexing: true);
            Stopped = Service.Save("Idle", false);
            SameFolder = Service.Save("Twin", false, folder: "Auto");
            Service.Start();

            // The preference is read back through ManagerFrmMain.IsServiceMode and copied into
            // Program.BServiceMode, the order the desktop program's own start follows.
            PreferencesManager.SetAttributeValue("IsServiceMode", "true");
            SetServiceMode(SolleLor.ManagerFrmMain.IsServiceMode());
            // The desktop program's manager registers its remoting channel (the proxies share it).
            new DesktopWorkflowManager();
            // Captured right after start, before any test's constructor restarts Auto; Twin is
            // left out.
            StatusAtStart = new[] { Running, SemiAuto, Stopped }.ToDictionary(w => w.Name, w => Service.Status(w.Name));
        }

        /// <summary>Program.BServiceMode, as Program.Main sets it.</summary>
        public static void SetServiceMode(bool on)
        {
            // BServiceMode is static, so reflection sets it with a null target.
            typeof(DesktopWorkflowManager).Assembly.GetType("SolleLor.Program").GetField("BServiceMode").SetValue(null, on);
        }

        public void Dispose()
        {
            // Service mode is turned off on the desktop side before the service itself is stopped.
            SetServiceMode(false);
            PreferencesManager.SetAttributeValue("IsServiceMode", "false");
            Service.Dispose();
        }
    }

    [Collection("workspace")]
    public class ServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _fixture;
        private readonly ServiceProcess _service;

        public ServiceTests(ServiceFixture fixture)
        {
            _fixture = fixture;
            _service = fixture.Service;
            // The running workflow is running again for each test (the stop-all test stops it).
            Assert.True(_service.Remote().StartWorkflow(_fixture.Running.Name));
        }

        private static string Drop(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            // The content equals the file name, so an output file can be traced back to its drop.
            File.WriteAllText(path, name);
            return path;
        }

        [Fact]
        public void AtStartTheServiceRestartsOnlyTheAutoWorkflowsThatWereRunning()
        {
            // Semi was saved as running but with manual indexing, and is expected to come back
            // OFF; only Auto restarts.
            Assert.Equal(new Dictionary<string, string> { { _fixture.Running.Name, "ON" }, { _fixture.SemiAuto.Name, "OFF" }, { _fixture.Stopped.Name, "OFF" } },
                         _fixture.StatusAtStart);
        }

        [Fact]
        public void AFileDroppedInTheRunningWorkflowsFolderComesOutInItsOutputFolder()
        {
            string dropped = Drop(_service.In("Auto"), "Dupont_F042.tif");

            // Dupont_F042.tif splits into Client Dupont and Facture F042, which gives
            // out/Dupont/F042.tif.
            string result = Path.Combine(_service.Out("Auto"), "Dupont", "F042.tif");
            ServiceProcess.WaitFor(() => File.Exists(result), "the document did not reach the output folder");
            Assert.Equal("Dupont_F042.tif", File.ReadAllText(result));
            // The source is expected to leave the input folder once it has been processed.
            ServiceProcess.WaitFor(() => !File.Exists(dropped), "the source was not removed");
            // The workflow file stays saved as started.
            Assert.True(WorkflowAPI.LoadWorkflowFromXMLWithoutChange(ServiceProcess.File(_fixture.Running.Name)).IsStarted);
        }

        [Fact]
        public void AnIgnoredDocumentGoesToCancelAndItsMessageToTheQueue()
        {
            // A name without the "_" separator; the test expects it in a Cancel subfolder of the
            // input folder.
            Drop(_service.In("Auto"), "Dupont.tif");

            ServiceProcess.WaitFor(() => File.Exists(Path.Combine(_service.In("Auto"), "Cancel", "Dupont.tif")), "the ignored document is not in Cancel");
            // The queue path is this run's OBS_QUEUE; with a string formatter the body comes back
            // as XML text, which is then deserialized to MSQDocument.
            System.Messaging.MessageQueue queue = new System.Messaging.MessageQueue(_service.Queue);
            queue.Formatter = new System.Messaging.XmlMessageFormatter(new[] { typeof(string) });
            // Receive blocks for up to 10 s and throws if no message arrives.
            MSQDocument sent = ObjectXMLSerializer<MSQDocument>.XmlToObject(queue.Receive(TimeSpan.FromSeconds(10)).Body.ToString());
            Assert.Equal(_fixture.Running.Name, sent.WorkflowName);
            Assert.Equal("Runtime", sent.SourceOwner);
            // The expected message goes through I18n, so it matches the French text the service
            // sends.
            Assert.Equal(I18n._("Runtime.Error.Archiving"), sent.ErrorMsg);
        }

        [Fact]
        public void TheDesktopProgramInServiceModeStartsReadsAndStopsAWorkflowOfTheService()
        {
            // Saved after the service started, and as stopped, so the service has not loaded it
            // yet.
            Workflow saved = _service.Save("Desk", false);
            DesktopWorkflowManager desktop = new DesktopWorkflowManager();
            // As SaveWorkflow does once the file is written: the service learns the workflow.
            desktop.UpdateServiceWorkflows(saved);
            // The manager has a runtime for the new workflow once the service has learned it.
            DesktopWorkflowRunTime runtime = desktop.WorkflowRunTimes.Single(r => r.Workflow.Name == saved.Name);

            // In service mode start goes through the service, and the runtime's state becomes
            // "ON".
            Assert.True(desktop.start(runtime));
            Assert.Equal("ON", runtime.ExecutionState);
            Drop(_service.In("Desk"), "Martin_F043.tif");
            ServiceProcess.WaitFor(() => File.Exists(Path.Combine(_service.Out("Desk"), "Martin", "F043.tif")), "the service did not run the workflow");
            // A new window reads the status back from the service.
            Assert.Equal("ON", new DesktopWorkflowManager().WorkflowRunTimes.Single(r => r.Workflow.Name == saved.Name).ExecutionState);

            desktop.stop(runtime);

            Assert.Equal("OFF", runtime.ExecutionState);
            Assert.Equal("OFF", _service.Status(saved.Name));
            // Stopping also saves the workflow as not started.
            Assert.False(WorkflowAPI.LoadWorkflowFromXMLWithoutChange(ServiceProcess.File(saved.Name)).IsStarted);
        }

        [Fact]
        public void ASecondWorkflowOnTheRunningOnesFolderIsRefused()
        {
            // Refused because Auto is running on the same input folder; Twin stays OFF.
            Assert.False(_service.Remote().StartWorkflow(_fixture.SameFolder.Name));

            Assert.Equal("OFF", _service.Status(_fixture.SameFolder.Name));
        }

        [Fact]
        public void StopAllStopsEveryWorkflowAndStartAllIsNotServed()
        {
            IObsRemoteOperations remote = _service.Remote();

            Assert.True(remote.StopAllWorkflow());

            Assert.Equal("OFF", _service.Status(_fixture.Running.Name));
            // Stopping everything also saves Auto as not started.
            Assert.False(WorkflowAPI.LoadWorkflowFromXMLWithoutChange(ServiceProcess.File(_fixture.Running.Name)).IsStarted);
            // Still off a few polls later: the runner no longer starts it.
            Thread.Sleep(4500);
            Assert.Equal("OFF", _service.Status(_fixture.Running.Name));
            // StartAllWorkflow answers false and starts nothing; the next test's constructor
            // restarts Auto.
            Assert.False(remote.StartAllWorkflow());
            Assert.Equal("OFF", _service.Status(_fixture.Running.Name));
        }
    }

    /// <summary>Stopping the service (the README's command) ends it and its workflows; they stay saved as running for the next start.</summary>
    [Collection("workspace")]
    public class ServiceStopTests
    {
        [Fact]
        public void StoppingTheServiceEndsItAndKeepsItsRunningWorkflowsForTheNextStart()
        {
            // A service of its own with a new port, queue and root, separate from the class
            // fixture's service.
            using (ServiceProcess service = new ServiceProcess())
            {
                Workflow running = service.Save("Auto", true);
                service.Start();
                File.WriteAllText(Path.Combine(service.In("Auto"), "Dupont_F042.tif"), "scan");
                ServiceProcess.WaitFor(() => File.Exists(Path.Combine(service.Out("Auto"), "Dupont", "F042.tif")), "the workflow did not run");
                // An ignored document: its message goes to the queue before the stop.
                File.WriteAllText(Path.Combine(service.In("Auto"), "Dupont.tif"), "scan");
                ServiceProcess.WaitFor(() => File.Exists(Path.Combine(service.In("Auto"), "Cancel", "Dupont.tif")), "the ignored document is not in Cancel");

                // SIGTERM to the pid in the lock file must end the service within 20 s.
                Assert.True(service.Stop(), "the service did not end");

                // After the stop, the workflow is still saved as started.
                Assert.True(WorkflowAPI.LoadWorkflowFromXMLWithoutChange(ServiceProcess.File(running.Name)).IsStarted);
                // The port is free again: the README's start serves and resumes the workflow.
                service.Start();
                // The second start reuses the same port and lock file, and Auto is back ON.
                Assert.Equal("ON", service.Status(running.Name));
            }
        }
    }

    /// <summary>The workflow service reads the central lists database ("SQL Server", PostgreSQL here) through its own .config.</summary>
    [Collection("workspace")]
    public class ServiceCentralDatabaseTests
    {
        [Fact]
        public void AnIndexFromSqlStepOfKindSqlServerIsFilledFromTheCentralDatabase()
        {
            // The table is made in the central database through SqlTests.CentralDb; it is dropped
            // first so a rerun starts from the same single row.
            using (Npgsql.NpgsqlConnection connection = new Npgsql.NpgsqlConnection(SqlTests.CentralDb))
            {
                connection.Open();
                // One row: code C042 with its name.
                foreach (string sql in new[] { "DROP TABLE IF EXISTS obs_svc_customers", "CREATE TABLE obs_svc_customers (code VARCHAR(10), name VARCHAR(50))", "INSERT INTO obs_svc_customers VALUES ('C042', 'Dupont SA')" })
                    using (Npgsql.NpgsqlCommand command = new Npgsql.NpgsqlCommand(sql, connection))
                        command.ExecuteNonQuery();
            }
            using (ServiceProcess service = new ServiceProcess())
            {
                // 025 -> 016 -> 005 -> 021: the output folder is named by the index 005 reads.
                Workflow workflow = service.Save("Sql", true);
                // Inserting at position 2 puts IndexFromSQL between FileName2Index and the output,
                // which moves the output to position 3.
                workflow.WorkflowConfiguration.WorkflowPlugins.Insert(2, new WorkflowPlugin { Name = "OBSPluginProcessingIndexFromSQL", IsStartable = true, Outputs = new List<Output>(), Config = new XmlSerializableDictionary<string, string>() });
                // The query holds a <<Client>> placeholder that the test expects to be filled with
                // the Client read from the file name; the password is given in encrypted form.
                workflow.WorkflowConfiguration.ListIndex.Add(new Index
                {
                    Name = "Nom", Type = IndexAPI.INDEX_TYPE_INDEX_FROM_SQL, PluginProducer = "Index From SQL", Value = "", IsMandatory = true,
                    Configurations = new List<IndexSQL> { new IndexSQL(IndexSQL.SGBD.SQLServer.ToString(), "127.0.0.1", "OBSListe", "5432", "obs", Utility.EncryptString("obs"), "SELECT name FROM obs_svc_customers WHERE code = '<<Client>>'", "") },
                });
                ((WindowsOutput)workflow.WorkflowConfiguration.WorkflowPlugins[3].Outputs[0]).FolderNaming = new Naming("Nom", "", "");
                // Rewrites the file Save already wrote at the same path, which is already on the
                // delete list.
                Assert.True(WorkflowAPI.createXMLFromWorkflow(workflow, ServiceProcess.File(workflow.Name)));
                // Started only after the final save, so the service loads the workflow with the
                // SQL step.
                service.Start();

                // C042_F042.tif gives Client C042 and Facture F042; the query then finds the name
                // stored for C042.
                File.WriteAllText(Path.Combine(service.In("Sql"), "C042_F042.tif"), "scan");

                // The output folder is named by Nom, the value read from the database.
                ServiceProcess.WaitFor(() => File.Exists(Path.Combine(service.Out("Sql"), "Dupont SA", "F042.tif")), "the index was not read from the central database");
            }
        }
    }
}
