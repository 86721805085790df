/*
 * Builds a throwaway install under a temporary root, writes old-format workflow, preference,
 * portal setting and model files into its workspace with the current serializers, runs
 * MigrationTool.exe under mono against that install, and loads the files back to check each
 * conversion. The constructor sets root and workspace, and InWorkspace and Migrate depend on both.
 * Each test writes its inputs first, then calls Migrate, then reads the same paths back. xUnit
 * builds a new instance for every test, so every test gets a fresh root, and Dispose removes it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DRADEZA;
using OPI;
using Xunit;
using Index = DRADEZA.Index;

namespace OBS.Tests
{
    /// <summary>
    /// 003 MigrationTool, run as the user runs it (mono MigrationTool.exe in the bin folder) on an
    /// install of its own: a temporary root whose OBS/Bin and OBS/Configuration are links to the
    /// built ones, recorded in a registry of its own (MONO_REGISTRY_PATH), so the tool migrates
    /// that root's workspace and not the shared one.
    /// </summary>
    public class MigrationTests : IDisposable
    {
        /// <summary>
        /// Temporary install root, unique per instance through eight hex characters of a new Guid;
        /// the links, the registry and the workspace all live under it.
        /// </summary>
        private readonly string root;
        /// <summary>
        /// Workspace folder of this install; InWorkspace maps OBSConst workspace paths into it.
        /// </summary>
        private readonly string workspace;

        public MigrationTests()
        {
            root = Path.Combine(Path.GetTempPath(), "obsmig" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // OBS has to exist before the two links are made inside it, otherwise ln fails and Run
            // fails the constructor.
            Directory.CreateDirectory(Path.Combine(root, "OBS"));
            Run("/bin/ln", "-s", OBSConst.BIN_FOLDER.TrimEnd('/'), Path.Combine(root, "OBS", "Bin"));
            // The configuration constant may hold backslashes, so they are turned into slashes
            // before it is used as a link target here.
            Run("/bin/ln", "-s", OBSConst.CONFIGURATION_FOLDER.Replace('\\', '/').TrimEnd('/'), Path.Combine(root, "OBS", "Configuration"));
            // With MONO_REGISTRY_PATH set, mono keeps each registry key as a folder holding a
            // values.xml; this key's RootFolder value is root/OBS, the install the tool is meant
            // to migrate.
            string key = Path.Combine(root, "registry", "LocalMachine", "software", "sollelor");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"),
                "<values>\n<value name=\"RootFolder\"\ntype=\"string\">" + Path.Combine(root, "OBS") + "</value>\n</values>\n");
            // The part of the workspace constant below OB_FOLDER, with slashes, is appended to
            // root, so the workspace sits at the same relative place as in a full install.
            workspace = Path.Combine(root, OBSConst.OBS_WORKSPACE_FOLDER.Substring(OBSConst.OB_FOLDER.Length).Replace('\\', '/'));
        }

        public void Dispose()
        {
            // rm does not follow the links into the shared install.
            Run("/bin/rm", "-rf", root);
        }

        /// <summary>
        /// Waits with no time limit and fails the test on any non-zero exit code; each argument is
        /// wrapped in double quotes so a path stays one argument.
        /// </summary>
        private static void Run(string program, params string[] arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, string.Join(" ", arguments.Select(a => "\"" + a + "\""))) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>The place of a workspace file (an OBSConst path) in this install.</summary>
        private string InWorkspace(string workspacePath)
        {
            // Precondition: workspacePath begins with OBS_WORKSPACE_FOLDER, because that prefix is
            // cut off by length alone; the rest, with slashes, is joined under workspace.
            string path = Path.Combine(workspace, workspacePath.Substring(OBSConst.OBS_WORKSPACE_FOLDER.Length).Replace('\\', '/'));
            // The parent folder is created on every call, so callers can save straight to the
            // returned path, such as a model under its numbered subfolder.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        private void Migrate()
        {
            // The tool is started through the linked Bin, so the built MigrationTool.exe runs
            // while reading this root's files; the quoted path stays one argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "OBS", "Bin", "MigrationTool.exe") + "\"") { UseShellExecute = false };
            // MONO_IOMAP=all lets mono resolve the Windows-style paths, with backslashes and mixed
            // letter case, that the tool uses.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Mono's registry is pointed at this root's registry folder, so the RootFolder the
            // tool looks up is root/OBS.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
            using (Process migration = Process.Start(start))
            {
                // The test only requires the tool to end within 60 s; its exit code is not
                // checked, and the tests judge it by the files it leaves.
                Assert.True(migration.WaitForExit(60000));
            }
        }

        private static XmlSerializableDictionary<string, string> Dict(params string[] pairs)
        {
            XmlSerializableDictionary<string, string> dict = new XmlSerializableDictionary<string, string>();
            // Arguments alternate key then value: Dict("a","1","b","2") adds a→1 and b→2, and
            // Dict() gives an empty dictionary; an odd count makes pairs[i + 1] run past the end
            // and throw.
            for (int i = 0; i < pairs.Length; i += 2)
                dict.Add(pairs[i], pairs[i + 1]);
            return dict;
        }

        /// <summary>
        /// A workflow as the old program saved it: flat plugin settings and no Outputs, the naming
        /// in their own plugins, the barcode and index manager plugins under their old names, the
        /// SQL index settings as plain properties with a clear password, the keyword indexes on the
        /// workflow.
        /// </summary>
        private string OldWorkflow(string name)
        {
            // AddIndexesToKeywords set on the workflow is expected to reappear as "True" on the
            // migrated BLOutput.
            Workflow old = new Workflow { Name = name, AddIndexesToKeywords = true };
            old.WorkflowConfiguration.ListIndex.Add(new Index("Client", "", "text"));
            old.WorkflowConfiguration.ListIndex.Add(new Index("Code", "", "barcode"));
            // The SQL connection sits in plain Index properties with the password in clear; the
            // test expects one IndexSQL configuration with an encrypted password after migration.
            old.WorkflowConfiguration.ListIndex.Add(new Index("Compte", "", "IndexFromSql",
                Dict("sgbd", "MySQL", "Serveur", "127.0.0.1", "BD", "obs_test", "Port", "3306", "Login", "obs", "Password", "obs", "Requete", "SELECT compte FROM clients")));
            // Selected indexes live on the workflow configuration here; the test expects them
            // moved onto the output and cleared on the workflow.
            old.WorkflowConfiguration.SelectedIndexes = new List<string> { "Client" };
            // Six plugins in this order; the two naming plugins are expected to be folded into the
            // FentaVik output's FolderNaming and DocumentNaming and dropped, which leaves four.
            old.WorkflowConfiguration.WorkflowPlugins.AddRange(new[]
            {
                new WorkflowPlugin { Name = "OBSPluginInputLocalFolder", Config = Dict("path", "/tmp/scans", "format", "PDF", "recursive", "False"), IsStartable = true },
                new WorkflowPlugin { Name = "OBSPluginProcessingBarCode", Config = Dict("BarCodeValueName1", "Code"), IsStartable = true },
                new WorkflowPlugin { Name = "OBSPluginProcessingIndexManager", Config = Dict(), IsStartable = true },
                new WorkflowPlugin { Name = "OBSPluginOutputFolderNaming", Config = Dict("ConcatSeparator", "-", "FormatNaming", "Majuscule", "SubDirectoryDestination", "Client"), IsStartable = true },
                new WorkflowPlugin { Name = "OBSPluginOutputDocumentNaming", Config = Dict("Separator", "_", "FormatNaming", "", "ValueNaming", "Code"), IsStartable = true },
                new WorkflowPlugin
                {
                    Name = "OBSPluginOutputFentaVik", IsStartable = true,
                    Config = Dict("RootFolder", "/tmp/factures", "InputType", "PDF", "OutputType", "PDF", "DocQuality", "", "PostOffice", "False", "GestionFinanciere", "True",
                        "TextConfigXML", "", "TextConfigBAT", "", "TextConfigObjectCourrier", "", "OCRActivated", "False", "DocPDFAType", ""),
                },
            });
            // The workflow is saved under its name in this install's workflows folder, the folder
            // the test later reads the migrated workflow from.
            string file = InWorkspace(OBSConst.WORKFLOWS_FOLDER + name + ".wf");
            ObjectXMLSerializer<Workflow>.Save(old, file);
            return file;
        }

        /// <summary>An old workflow archiving into a folder as PDF, from TIF or PDF scans; no DocType nor DocQuality saved yet.</summary>
        private string OldFolderWorkflow(string name, string inputType)
        {
            Workflow old = new Workflow { Name = name };
            // Input and output take the same scan format, and the output config holds no DocType
            // or DocQuality key; the test expects the WindowsOutput to come out with DocType
            // "Default" and DocQuality "".
            old.WorkflowConfiguration.WorkflowPlugins.AddRange(new[]
            {
                new WorkflowPlugin { Name = "OBSPluginInputLocalFolder", Config = Dict("path", "/tmp/scans", "format", inputType, "recursive", "False"), IsStartable = true },
                new WorkflowPlugin
                {
                    Name = "OBSPluginOutputWindowsFolder", IsStartable = true,
                    Config = Dict("RootFolder", "/tmp/archives", "InputType", inputType, "OutputType", "PDF", "XMLFileIndex", "False", "ReplaceExistingFile", "False", "DocPDFAType", ""),
                },
            });
            string file = InWorkspace(OBSConst.WORKFLOWS_FOLDER + name + ".wf");
            ObjectXMLSerializer<Workflow>.Save(old, file);
            return file;
        }

        private string OldPreferences()
        {
            Preferences preferences = new Preferences();
            // Each setting has its own expected outcome: DELETE_BLANC_PAGE leaves the file and
            // becomes DeleteBlankPages on every workflow, ModifyImage "TRUE" reappears as "True"
            // under ModifyImageDocument_IndexManagerPro, IsNotListEditable goes from "True" to
            // "False", and PREF_DMS_TIMEOUT_REST goes from 900000 to 100000.
            preferences.PreferencesSettings = Dict(OBSConst.DELETE_BLANC_PAGE, "True", "IsNotListEditable", "True", OBSConst.ModifyImage, "TRUE", "PREF_DMS_TIMEOUT_REST", "900000");
            string file = InWorkspace(OBSConst.PREFENRENCE_FILE);
            ObjectXMLSerializer<Preferences>.Save(preferences, file);
            return file;
        }

        private string OldPortalSetting()
        {
            string file = InWorkspace(OBSConst.DMSV4_SETTING_FILE);
            // The address is padded with spaces and the password is in clear; the tool is expected
            // to trim the first and encrypt the second.
            ObjectXMLSerializer<SyviRioPortalSetting>.Save(new SyviRioPortalSetting { DbAdress = " 127.0.0.1 ", DbUser = "admin", DbPwd = "secret" }, file);
            return file;
        }

        // ---------- the job ----------

        [Fact]
        public void OldWorkspaceComesOutInTheCurrentFormatAndLoads()
        {
            // Inputs of every kind the tool converts are written before the single run.
            string workflowFile = OldWorkflow("Factures");
            string preferencesFile = OldPreferences();
            string portalFile = OldPortalSetting();
            string modelFile = InWorkspace(OBSConst.MODELS_PATH + @"42\Facture.xml");
            // The model points at its PDF by an absolute Windows path; after migration DocmentPath
            // is expected to hold only the file name.
            ObjectXMLSerializer<Model>.Save(new Model("42", "Facture", @"C:\OB\Workspace\OBS\LAD Manager\MODELS\42\modele.pdf", 300, 300), modelFile);

            Migrate();

            // The migrated workflow is read back from the same path the old one was saved to.
            Workflow workflow = WorkflowAPI.LoadWorkflowFromXMLWithoutChange(workflowFile);
            // A copy under the same name is expected in the backup workflows folder.
            Assert.True(File.Exists(InWorkspace(OBSConst.WORKFLOWS_FOLDER_BACKUP + "Factures.wf")));
            // Four of the six plugins are expected to remain: input and output keep their names,
            // the barcode plugin becomes VelvaTec, the index manager gets the Pro name, and both
            // naming plugins are gone.
            Assert.Equal(new[] { "OBSPluginInputLocalFolder", "VelvaTec", "OBSPluginProcessingIndexManagerPro", "OBSPluginOutputFentaVik" },
                workflow.WorkflowConfiguration.WorkflowPlugins.Select(p => p.Name));
            // Of the keys BarCodeValueName1 to BarCodeValueName8, exactly five are expected: the
            // first keeps "Code" and four more come out empty.
            Assert.Equal(new[] { "Code", "", "", "", "" }, Enumerable.Range(1, 8).Select(i => "BarCodeValueName" + i).Where(workflow.WorkflowConfiguration.WorkflowPlugins[1].Config.ContainsKey).Select(k => workflow.WorkflowConfiguration.WorkflowPlugins[1].Config[k]));
            WorkflowPlugin fentaVik = workflow.WorkflowConfiguration.WorkflowPlugins[3];
            // FentaVik's flat Config is expected to be null, with its settings moved into one
            // BLOutput.
            Assert.Null(fentaVik.Config);
            BLOutput output = Assert.IsType<BLOutput>(Assert.Single(fentaVik.Outputs));
            // RootFolder and GestionFinanciere are copied, PostOffice stays "False", DocFormat
            // comes from OutputType, DocType is filled in as "Default", and AddIndexesToKeywords
            // comes from the workflow.
            Assert.Equal(new[] { "/tmp/factures", "True", "False", "PDF", "Default", "True" },
                new[] { output.RootFolder, output.GestionFinanciere, output.PostOffice, output.DocFormat, output.DocType, output.AddIndexesToKeywords });
            // Folder naming takes SubDirectoryDestination, ConcatSeparator and FormatNaming;
            // document naming takes ValueNaming and Separator.
            Assert.Equal(new[] { "Client", "-", "Majuscule", "Code", "_" },
                new[] { output.FolderNaming.Value, output.FolderNaming.Separator, output.FolderNaming.Format, output.DocumentNaming.Value, output.DocumentNaming.Separator });
            Assert.Equal(new[] { "Client" }, output.SelectedIndexes);
            // A workflow selection that is either null or an empty list both pass.
            Assert.Empty(workflow.WorkflowConfiguration.SelectedIndexes ?? new List<string>());
            Assert.True(workflow.DeleteBlankPages);
            List<Index> indexes = workflow.WorkflowConfiguration.ListIndex;
            // PluginProducer is expected to follow the old index type: text gives Index Manager
            // Pro, barcode gives Bar Code Manager Pro.
            Assert.Equal(new[] { "Index Manager Pro", "Bar Code Manager Pro" }, indexes.Take(2).Select(i => i.PluginProducer));
            IndexSQL sql = Assert.Single(indexes[2].Configurations);
            // The old property bag must be gone, whether as null or as an empty collection.
            Assert.True(indexes[2].Properties == null || indexes[2].Properties.Count == 0);
            Assert.Equal(new[] { "MySQL", "127.0.0.1", "obs_test", "3306", "obs", "SELECT compte FROM clients" }, new[] { sql.sgbd, sql.Serveur, sql.BD, sql.Port, sql.Login, sql.Requete });
            // The password must be in encrypted form and decrypt back to the old clear value.
            Assert.True(Utility.IsPwdCrypted(sql.Password));
            Assert.Equal("obs", Utility.DecryptString(sql.Password));

            XmlSerializableDictionary<string, string> preferences = ObjectXMLSerializer<Preferences>.Load(preferencesFile).PreferencesSettings;
            // Both keys must be gone, since their settings moved to the workflow and to the
            // Pro-named key.
            Assert.False(preferences.ContainsKey(OBSConst.DELETE_BLANC_PAGE) || preferences.ContainsKey(OBSConst.ModifyImage));
            Assert.Equal(new[] { "False", "True", "100000" },
                new[] { preferences["IsNotListEditable"], preferences[OBSConst.ModifyImageDocument_IndexManagerPro], preferences["PREF_DMS_TIMEOUT_REST"] });

            SyviRioPortalSetting portal = ObjectXMLSerializer<SyviRioPortalSetting>.Load(portalFile);
            Assert.Equal("127.0.0.1", portal.DbAdress);
            Assert.Equal("secret", Utility.DecryptString(portal.DbPwd));

            // Only the file name of the absolute model path survives.
            Assert.Equal("modele.pdf", ObjectXMLSerializer<Model>.Load(modelFile).DocmentPath);
        }

        // ---------- the rules ----------

        [Fact]
        public void RunningTheToolAgainEncryptsNothingTwiceAndFlipsNoPreferenceBack()
        {
            string workflowFile = OldWorkflow("Courriers");
            string preferencesFile = OldPreferences();
            string portalFile = OldPortalSetting();
            Migrate();
            // This snapshot is taken after the first run, so it can be compared with the file
            // after the second run.
            string migratedWorkflow = File.ReadAllText(workflowFile);

            Migrate();

            // Identical text means a second run changes nothing in an already migrated workflow.
            Assert.Equal(migratedWorkflow, File.ReadAllText(workflowFile));
            // A single decryption still gives the clear text, so the password was not encrypted a
            // second time.
            Assert.Equal("secret", Utility.DecryptString(ObjectXMLSerializer<SyviRioPortalSetting>.Load(portalFile).DbPwd));
            // The value stays "False"; a second run does not flip it back.
            Assert.Equal("False", ObjectXMLSerializer<Preferences>.Load(preferencesFile).PreferencesSettings["IsNotListEditable"]);
        }

        [Fact]
        public void EveryWorkflowTakesTheBlankPageSettingAndAPdfFromPdfOutputMigrates()
        {
            // Two workflows differ only in scan format, TIF or PDF, and both archive as PDF.
            string fromTif = OldFolderWorkflow("Archives1", "TIF");
            string fromPdf = OldFolderWorkflow("Archives2", "PDF");
            // Only the preferences carry the blank page setting, which both workflows are expected
            // to take.
            OldPreferences();

            Migrate();

            foreach (string file in new[] { fromTif, fromPdf })
            {
                Workflow workflow = WorkflowAPI.LoadWorkflowFromXMLWithoutChange(file);
                Assert.True(workflow.DeleteBlankPages, file);
                // Both outputs are expected to turn into exactly one WindowsOutput.
                Assert.IsType<WindowsOutput>(Assert.Single(workflow.WorkflowConfiguration.WorkflowPlugins[1].Outputs));
            }
            WindowsOutput pdf = (WindowsOutput)WorkflowAPI.LoadWorkflowFromXMLWithoutChange(fromPdf).WorkflowConfiguration.WorkflowPlugins[1].Outputs[0];
            // For PDF from PDF: DocFormat "PDF", DocType "Default", and an empty DocQuality.
            Assert.Equal(new[] { "PDF", "Default", "" }, new[] { pdf.DocFormat, pdf.DocType, pdf.DocQuality });
        }
    }
}
