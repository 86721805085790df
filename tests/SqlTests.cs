/*
 * Runs three areas against live databases and processes: the SQL index plugin reading a MariaDB
 * table over ODBC, the central lists store on PostgreSQL, and the program that moves list files
 * into the lists database. The index tests rebuild the customers table, save a workflow's indexes,
 * configure the plugin and run it on one queued document. Each central-list step runs in a new
 * application domain whose configuration maps the SqlServer provider name to Npgsql; the list name
 * goes in and a string comes back through domain data, and PostgreSQL is then read directly. The
 * migration test builds its own install and workspace under the temp folder and runs the program
 * under mono.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Data.SqlServerCe;
using DRADEZA;
using DRADEZA.Controls;
using Npgsql;
using OBSPluginProcessingIndexFromSQL;
using OPI;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// 005 Index from SQL run against MariaDB over ODBC (DSN OBS_MariaDB of
    /// scripts/mariadb.sh), the central lists database on PostgreSQL ("SQL Server" in the
    /// preferences, GenericSql's SqlServer provider pointed at Npgsql by the exe .config;
    /// scripts/postgres.sh: database OBSListe, user obs/obs) and 028 MigrationToDynamicList.
    /// </summary>
    [Collection("workspace")]
    public class SqlTests
    {
        /// <summary>
        /// Used only by MakeCustomersTable, which connects through the driver string. The plugin
        /// under test reaches the same database through the OBS_MariaDB DSN instead, so the two
        /// must point at the same server and database.
        /// </summary>
        private const string MariaDbOdbc = "DRIVER={MySQL ODBC 3.51 Driver}; SERVER=127.0.0.1; PORT=3306; DATABASE=obs_test; USER=obs; PASSWORD=obs; OPTION=0;";
        /// <summary>
        /// Read only by CentralItems, outside the program. CentralizeLists types the same server,
        /// database and login into the preferences control, so both places must change together.
        /// </summary>
        internal const string CentralDb = "Host=127.0.0.1;Database=OBSListe;Username=obs;Password=obs";
        /// <summary>
        /// The producer name the settings form is expected to stamp on a new SQL index, as
        /// SettingsFormSavesTheRequestOfANewIndexOnAnOdbcDsn asserts.
        /// </summary>
        private const string Producer = "Index From SQL";

        /// <summary>
        /// What the exe .config files carry (README): GenericSql's SqlServer provider name pointed
        /// at Npgsql.
        /// </summary>
        private const string ProvidersSection =
            "<section name=\"Talvotix.DataAccess.Providers\" type=\"GenericSql.DataProvidersSectionHandler, GenericSql\" />";
        /// <summary>
        /// ConfiguredDomain appends this element after the configuration root's existing children.
        /// It puts ProvidersSection into a configSections element placed as the root's first child,
        /// because .NET configuration requires configSections to come first.
        /// </summary>
        private const string Providers =
            "<Talvotix.DataAccess.Providers>" +
            "<Provider name=\"Talvotix.Default.SqlServer\" assemblyName=\"Npgsql, Version=4.1.3.1, Culture=neutral, PublicKeyToken=5d8b90d52f46fda7\"" +
            " connectionClassName=\"Npgsql.NpgsqlConnection\" adapterClassName=\"Npgsql.NpgsqlDataAdapter\" commandBuilderClassName=\"Npgsql.NpgsqlCommandBuilder\" />" +
            "</Talvotix.DataAccess.Providers>";

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. Lists are
        /// forced back to local, so a central setting left in the preferences file cannot redirect
        /// a later test.
        /// </summary>
        public SqlTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            PreferencesManager.SetAttributeValue("listecentraliser", "false");
        }

        /// <summary>
        /// For example "Villes" plus the first 6 hex digits of a new Guid gives a name like
        /// "Villes3f9a1c". Rows are never deleted from the shared PostgreSQL database, so each run
        /// gets a list name of its own.
        /// </summary>
        private static string UniqueName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        // ---------------------------------------------------------------- 005 Index from SQL

        /// <summary>The customers table the requests read, made anew in MariaDB.</summary>
        private static void MakeCustomersTable()
        {
            using (OdbcConnection connection = new OdbcConnection(MariaDbOdbc))
            {
                // Each test calls this first, so every run starts from the same two rows whatever
                // an earlier case left behind.
                connection.Open();
                // The doubled quote in the second row is the SQL escape, so that row's code is
                // stored as O'7. The theory uses it to check that quoting survives placeholder
                // substitution.
                foreach (string sql in new[] {
                    "DROP TABLE IF EXISTS obs_idx_customers",
                    "CREATE TABLE obs_idx_customers (code VARCHAR(10) PRIMARY KEY, name VARCHAR(50))",
                    "INSERT INTO obs_idx_customers VALUES ('C042', 'Dupont SA'), ('O''7', 'Quote SARL')" })
                {
                    using (OdbcCommand command = new OdbcCommand(sql, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// The workflow's SQL index as the settings form saves it (ODBC: the DSN as server, the
        /// password as typed) and the file-name index 016 fills.
        /// </summary>
        private static List<Index> WorkflowIndexes(string request, string password)
        {
            // "Code" stands for the index the file-name plugin would fill, and the request refers
            // to it as <<Code>>. "Client" is mandatory, so an empty result sets the document
            // aside. The DSN goes in the server slot and the password is passed as typed, so
            // configure() has plain text to encrypt.
            return new List<Index>
            {
                new Index { Name = "Code", Type = "FileToIndex", PluginProducer = "File Name To Index", Value = string.Empty, IsMandatory = true },
                new Index
                {
                    Name = "Client", Type = IndexAPI.INDEX_TYPE_INDEX_FROM_SQL, PluginProducer = Producer, Value = string.Empty, IsMandatory = true,
                    Configurations = new List<IndexSQL> { new IndexSQL(IndexSQL.SGBD.ODBC.ToString(), "OBS_MariaDB", string.Empty, string.Empty, "obs", password, request, string.Empty) }
                }
            };
        }

        /// <summary>
        /// Saves the workflow as 013 does (configure() encrypts the password), then runs the
        /// plugin on one document whose file-name index holds code, as the runtime does.
        /// </summary>
        private static Document RunIndexFromSql(List<Index> workflowIndexes, string code)
        {
            OBSPluginProcessingIndexFromSQL.OBSPluginProcessingIndexFromSQL plugin = new OBSPluginProcessingIndexFromSQL.OBSPluginProcessingIndexFromSQL();
            // configure() reads the workflow's indexes from PluginAPI.ListIndex, so the list must
            // be set before the call. The tests then read the encrypted password back from these
            // same Index objects.
            PluginAPI.ListIndex = workflowIndexes;
            plugin.configure();

            // The file is never created; the document only needs a file name, which here is the
            // code plus ".pdf".
            Document document = new Document(new FileInfo(Path.Combine(Path.GetTempPath(), code + ".pdf")));
            // Each index is added through the Index(Index) constructor, so the document gets new
            // objects. Setting the Code value below then lands on the document's index and not on
            // the workflow's list.
            foreach (Index index in workflowIndexes)
            {
                document.Indexes.Add(new Index(index));
            }
            document.Indexes.Single(i => i.Name == "Code").Value = code;
            DocumentQueue queue = new DocumentQueue("IndexFromSql");
            queue.Queue.Enqueue(document);
            // start takes the queue by ref. Single() fails the test if the plugin left anything
            // other than exactly one document.
            plugin.start(ref queue);
            return queue.Queue.Single();
        }

        /// <summary>
        /// The plugin substitutes C042 for &lt;&lt;Code&gt;&gt; and runs the request through the
        /// DSN with a password that configure() has already encrypted, so the saved form must still
        /// connect. The name stored for C042 becomes the Client value and the document goes on.
        /// </summary>
        [Fact]
        public void IndexFromSqlFillsTheIndexFromMariaDbOverOdbc()
        {
            MakeCustomersTable();
            List<Index> indexes = WorkflowIndexes("SELECT name FROM obs_idx_customers WHERE code = '<<Code>>'", "obs");

            Document done = RunIndexFromSql(indexes, "C042");

            IndexSQL saved = indexes.Single(i => i.Name == "Client").Configurations.Single();
            Assert.True(Utility.IsPwdCrypted(saved.Password));
            Assert.Equal("Dupont SA", done.Indexes.Single(i => i.Name == "Client").Value);
            Assert.False(done.IsIgnored);
        }

        /// <summary>
        /// The request's first cell becomes the value, a quote in an index value stays inside its
        /// SQL literal; no row, a placeholder naming no index and a wrong password leave the
        /// mandatory index empty and the document set aside.
        /// </summary>
        [Theory]
        [InlineData("SELECT name, code FROM obs_idx_customers WHERE code = '<<Code>>'", "obs", "O'7", "Quote SARL")]
        [InlineData("SELECT name FROM obs_idx_customers WHERE code = '<<Code>>'", "obs", "C999", "")]
        [InlineData("SELECT name FROM obs_idx_customers WHERE code = '<<Numero>>'", "obs", "C042", "")]
        [InlineData("SELECT name FROM obs_idx_customers WHERE code = '<<Code>>'", "wrong", "C042", "")]
        public void IndexFromSqlValueOrDocumentSetAside(string request, string password, string code, string expected)
        {
            MakeCustomersTable();

            // Traced case by case: the two-column request with code O'7 must keep the quote inside
            // its literal and take the name column, which comes first. C999 matches no row.
            // <<Numero>> names no index of the document. The wrong password fails to connect.
            Document done = RunIndexFromSql(WorkflowIndexes(request, password), code);

            Assert.Equal(expected, done.Indexes.Single(i => i.Name == "Client").Value);
            // An empty expected value means the mandatory Client index stayed empty, so the
            // document must be ignored; any found value must let it through.
            Assert.Equal(expected.Length == 0, done.IsIgnored);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Controls.Find with true searches nested containers too. Single() throws when the
            // name matches no control or several, so a renamed control fails the test at once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The settings screen as 013 opens it: a new index, its connection on the DSN that the
        /// list offers (Mono's registry, written by scripts/mariadb.sh) and its request, tried on
        /// MariaDB and saved; the plugin is then configured.
        /// </summary>
        [Fact]
        public void SettingsFormSavesTheRequestOfANewIndexOnAnOdbcDsn()
        {
            MakeCustomersTable();
            OBSPluginProcessingIndexFromSQL.OBSPluginProcessingIndexFromSQL plugin = new OBSPluginProcessingIndexFromSQL.OBSPluginProcessingIndexFromSQL();
            // The workflow starts with only the file-name index, so the form's list begins with
            // one entry and "Client" is the one added.
            PluginAPI.ListIndex = new List<Index> { new Index { Name = "Code", Type = "FileToIndex", PluginProducer = "File Name To Index", Value = string.Empty } };
            // The plugin gets its own copy of the list before FillAdminUI. The new index is then
            // checked in PluginAPI.ListIndex, where validating the list puts it.
            plugin.ListIndex = new List<Index>(PluginAPI.ListIndex);
            plugin.FillAdminUI();
            // Filled inside the settings callback and checked only after both dialogs have closed.
            string[] dsns = null;

            // The callbacks nest the way the dialogs open: the index list first, then from its Add
            // button the index settings, each worked on while it is shown.
            ReleaseApiTests.WhenShown<frmListIndex>(() => plugin.AdminUI.ShowDialog(), list =>
            {
                Find<TextBox>(list, "txtIndexName").Text = "Client";
                ReleaseApiTests.WhenShown<frmConfigIndex>(() => Find<Button>(list, "btnAdd").PerformClick(), settings =>
                {
                    // The engine is chosen before the DSN, as a user would, and the DSN combo is
                    // read after that choice.
                    settings.comboBoxSgbdSemiAuto.SelectedItem = IndexSQL.SGBD.ODBC;
                    ComboBox dsn = Find<ComboBox>(settings, "comboBoxDataSourceODBC");
                    dsns = dsn.Items.Cast<object>().Select(item => item.ToString()).ToArray();
                    dsn.SelectedItem = "OBS_MariaDB";
                    settings.txtBoxUserSemiAuto.Text = "obs";
                    settings.txtBoxPwdSemiAuto.Text = "obs";
                    settings.richTextBoxReqSemiAuto.Text = "SELECT name FROM obs_idx_customers WHERE code = '<<Code>>'";
                    Find<Button>(settings, "btnValidate").PerformClick();
                });
                // The list dialog is validated only after the settings dialog has closed on its
                // own Validate.
                list.btnValider.PerformClick();
            });

            Assert.Contains("OBS_MariaDB", dsns);
            Index client = PluginAPI.ListIndex.Single(i => i.Name == "Client");
            Assert.Equal(new[] { Producer, IndexAPI.INDEX_TYPE_INDEX_FROM_SQL }, new[] { client.PluginProducer, client.Type });
            IndexSQL saved = client.Configurations.Single();
            // IdModel stays empty and the password is left out of the comparison, since
            // configure() may have changed its stored form.
            Assert.Equal(new[] { "ODBC", "OBS_MariaDB", "obs", string.Empty }, new[] { saved.sgbd, saved.Serveur, saved.Login, saved.IdModel });
            Assert.Equal("SELECT name FROM obs_idx_customers WHERE code = '<<Code>>'", saved.Requete);
            Assert.True(plugin.IsConfigured);
        }

        // ---------------------------------------------------------------- central lists database

        /// <summary>
        /// An application domain whose configuration (written to configFile) is the test
        /// assembly's plus the providers section, as the programs' .config files carry it.
        /// </summary>
        private static AppDomain ConfiguredDomain(out string configFile)
        {
            // Under some test hosts this file does not exist. An empty configuration element is
            // then used, so the new domain still gets the provider section.
            string own = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XmlDocument config = new XmlDocument();
            if (File.Exists(own))
            {
                config.Load(own);
            }
            else
            {
                config.LoadXml("<configuration />");
            }
            XmlElement root = config.DocumentElement;
            XmlDocumentFragment sections = config.CreateDocumentFragment();
            sections.InnerXml = "<configSections>" + ProvidersSection + "</configSections>";
            // configSections must be the first child of configuration, hence PrependChild; the
            // Providers element can go anywhere after it.
            root.PrependChild(sections);
            XmlDocumentFragment providers = config.CreateDocumentFragment();
            providers.InnerXml = Providers;
            root.AppendChild(providers);
            // Each call writes its own file name, so a config left from an earlier run is never
            // reused. RunConfigured deletes it afterwards.
            configFile = Path.Combine(Path.GetTempPath(), "obs-central-" + Guid.NewGuid().ToString("N") + ".config");
            config.Save(configFile);

            // Keeping the same ApplicationBase lets the new domain load the same assemblies from
            // the test's bin folder. Only the configuration file differs.
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = configFile
            };
            return AppDomain.CreateDomain("central lists", null, setup);
        }

        /// <summary>Runs one of the steps below in such a domain; the step leaves its answer in "result".</summary>
        private static T RunConfigured<T>(CrossAppDomainDelegate step, string listName)
        {
            // Static state such as the loaded preferences lives per domain, so a step sees a
            // freshly initialised program. The test's own domain keeps its state.
            string configFile;
            AppDomain domain = ConfiguredDomain(out configFile);
            try
            {
                domain.SetData("listName", listName);
                // DoCallBack runs the static step inside the new domain. The list name goes in and
                // the result comes out as strings, which cross domains by value.
                domain.DoCallBack(step);
                // The cast throws if the step stored another type; every step here stores a
                // string, "not saved" included.
                return (T)domain.GetData("result");
            }
            finally
            {
                // Unloading first ends the domain before its configuration file is removed,
                // including when the step threw.
                AppDomain.Unload(domain);
                File.Delete(configFile);
            }
        }

        /// <summary>
        /// The preferences page: lists centralised on "SQL Server", the connection typed in
        /// UctServerConnexion and saved. False when it does not connect. The caller puts the
        /// lists back to local.
        /// </summary>
        private static bool CentralizeLists()
        {
            // Loaded again because this runs inside the new domain, which starts with no
            // preferences loaded.
            OBSPreferences.init();
            PreferencesManager.SetAttributeValue("listecentraliser", "true");
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SGBD_LIST_CENTRALIZED, OBSConst.SQL_SERVER_EXPRESS);
            // The control is used without being shown; its text boxes are filled directly as a
            // user would type them.
            UctServerConnexion connexion = new UctServerConnexion();
            connexion.txtServer.Text = "127.0.0.1";
            connexion.txtDatabase.Text = "OBSListe";
            connexion.txtLogin.Text = "obs";
            connexion.txtPwd.Text = "obs";
            // Save tells a failed connection in a message box: tried first, so a test fails instead of waiting on it.
            return connexion.TestConnexion() && connexion.SaveConfiguration();
        }

        /// <summary>A list saved as the lists page saves it, then read back.</summary>
        private static void StoreAndReadCentralList()
        {
            try
            {
                // "not saved" is stored instead of throwing, so the test's assert prints the
                // connection failure as a plain string mismatch.
                if (!CentralizeLists())
                {
                    AppDomain.CurrentDomain.SetData("result", "not saved");
                    return;
                }
                string listName = (string)AppDomain.CurrentDomain.GetData("listName");
                LISTDB.AddList(listName);
                // The new list's id is taken as the highest LIST id right after adding it, which
                // holds only if nothing else adds a list in between.
                int idList = LISTDB.MaxId("LIST");
                foreach (string item in new[] { "Paris", "Lyon" })
                {
                    // An item is linked only when AddItem returns 1. Its id is again the highest
                    // ITEM id just after the insert.
                    if (LISTDB.AddItem(item) == 1)
                    {
                        LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idList);
                    }
                }
                // The unique name makes exactly one list match; Single() fails on none or on a
                // name clash.
                DBLIST read = LISTDB.GetLists().Single(list => list.NAME == listName);
                // Items were added as Paris then Lyon, yet the test expects "Lyon|Paris", so the
                // read-back comes ordered by name.
                AppDomain.CurrentDomain.SetData("result", string.Join("|", LISTDB.GetItemsOfList(read.ID).Select(item => item.NAME)));
            }
            finally
            {
                // Reset even when a step throws. The preferences file written here is what the
                // test reads back afterwards from its own domain.
                PreferencesManager.SetAttributeValue("listecentraliser", "false");
            }
        }

        /// <summary>
        /// Values typed at indexing in a fixed-depth list index are added to the central list,
        /// except one it already holds (trimmed, any case).
        /// </summary>
        private static void AddIndexedValuesToCentralList()
        {
            try
            {
                if (!CentralizeLists())
                {
                    AppDomain.CurrentDomain.SetData("result", "not saved");
                    return;
                }
                // Without this preference the fixed-depth call is not expected to add anything, so
                // it is set before the indexes are built and cleared in finally.
                PreferencesManager.SetAttributeValue("AddItemToFixeDepthList", "true");
                string listName = (string)AppDomain.CurrentDomain.GetData("listName");
                LISTDB.AddList(listName);
                int idList = LISTDB.MaxId("LIST");
                LISTDB.AddItem("Paris");
                LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idList);
                // " paris " differs from the stored Paris only by spaces and case, so it must not
                // be added; "Nice" is new and is added. The result is "Nice|Paris".
                foreach (string typed in new[] { " paris ", "Nice" })
                {
                    Index index = new Index("Ville", typed, "list");
                    // LIST_NAME holds the list's id as a string, not its title, which is also the
                    // form the migration test expects after migration.
                    index.Properties = new XmlSerializableDictionary<string, string>
                    {
                        { "LIST_NAME", idList.ToString() }, { "FIXED_DEPTH", "true" }, { "INCLUDE_ALL_ITEM", "false" }
                    };
                    LISTDB.AddItemToFixeDepthList(new List<Index> { index });
                }
                AppDomain.CurrentDomain.SetData("result", string.Join("|", LISTDB.GetItemsOfList(idList).Select(item => item.NAME)));
            }
            finally
            {
                // Both preferences are put back even if a step throws, so later tests see local
                // lists with no adding.
                PreferencesManager.SetAttributeValue("AddItemToFixeDepthList", "false");
                PreferencesManager.SetAttributeValue("listecentraliser", "false");
            }
        }

        /// <summary>
        /// An item carrying a sub-list, as the lists page asks before deleting (counts come back
        /// as Int64 from the served provider).
        /// </summary>
        private static void AskForSubListsOnCentralList()
        {
            try
            {
                if (!CentralizeLists())
                {
                    AppDomain.CurrentDomain.SetData("result", "not saved");
                    return;
                }
                string listName = (string)AppDomain.CurrentDomain.GetData("listName");
                LISTDB.AddList(listName);
                int idList = LISTDB.MaxId("LIST");
                LISTDB.AddItem("Paris");
                int idItem = LISTDB.MaxId("ITEM");
                LISTDB.AddListItem(idItem, idList);
                // Taken before the sub-list exists, with one item linked and no child list, so it
                // must be False.
                bool before = LISTDB.ListHasSublist(idList) || LISTDB.ItemIsParentOfList(idItem);
                // Adding a list with Paris's item id as its parent makes that item carry a
                // sub-list. Both checks after it must turn True, giving "False|True|True".
                LISTDB.AddList("Paris.Rues", idItem);
                AppDomain.CurrentDomain.SetData("result", before + "|" + LISTDB.ListHasSublist(idList) + "|" + LISTDB.ItemIsParentOfList(idItem));
            }
            finally
            {
                PreferencesManager.SetAttributeValue("listecentraliser", "false");
            }
        }

        /// <summary>The items of a list in PostgreSQL, read without the program.</summary>
        private static List<string> CentralItems(string listName)
        {
            // Reads the tables directly with Npgsql, so the test does not depend on the program's
            // own list code to prove the rows were stored.
            using (NpgsqlConnection connection = new NpgsqlConnection(CentralDb))
            {
                connection.Open();
                // The title is passed as a parameter, and ORDER BY i.name makes the comparison
                // independent of insertion order.
                using (NpgsqlCommand command = new NpgsqlCommand(
                    "SELECT i.name FROM list l JOIN list_item li ON li.id_list = l.id JOIN item i ON i.id = li.id_item WHERE l.title = @title ORDER BY i.name", connection))
                {
                    command.Parameters.AddWithValue("title", listName);
                    List<string> names = new List<string>();
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            names.Add(reader.GetString(0));
                        }
                    }
                    return names;
                }
            }
        }

        [Fact]
        public void CentralListIsStoredAndReadOnPostgreSql()
        {
            string listName = UniqueName("Villes");

            // The step runs in its own domain with the provider section, so PostgreSQL serves the
            // lists there while this domain stays local.
            string read = RunConfigured<string>(StoreAndReadCentralList, listName);

            Assert.Equal("Lyon|Paris", read);
            Assert.Equal(new[] { "Lyon", "Paris" }, CentralItems(listName));
            // The preferences file as the other domain left it.
            OBSPreferences.init();
            // The engine chosen in CentralizeLists is stored under the value "SQL Server", and the
            // password typed into the control is saved encrypted.
            Assert.Equal("SQL Server", PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SGBD_LIST_CENTRALIZED));
            Assert.True(Utility.IsPwdCrypted(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_USER_PWD)));
        }

        [Fact]
        public void CentralListWithASubListIsKnownAsSuch()
        {
            // "False" before the sub-list, then True for both questions once it exists, joined
            // with "|".
            Assert.Equal("False|True|True", RunConfigured<string>(AskForSubListsOnCentralList, UniqueName("Villes")));
        }

        [Fact]
        public void ValueAlreadyInTheCentralListIsNotAddedAgain()
        {
            string listName = UniqueName("Villes");

            // The step pre-fills Paris, then offers " paris " and "Nice" as typed index values.
            string read = RunConfigured<string>(AddIndexedValuesToCentralList, listName);

            Assert.Equal("Nice|Paris", read);
            Assert.Equal(new[] { "Nice", "Paris" }, CentralItems(listName));
        }

        // ---------------------------------------------------------------- 028 MigrationToDynamicList

        private static void Run(string file, params string[] arguments)
        {
            // Each argument is wrapped in double quotes and joined with spaces. UseShellExecute is
            // false so the program starts directly, and the wait has no timeout.
            using (Process process = Process.Start(new ProcessStartInfo(file, string.Join(" ", arguments.Select(a => "\"" + a + "\""))) { UseShellExecute = false }))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// 028 run as the user runs it, on an install of its own: its root (Bin and Configuration
        /// of the build) is recorded in a registry of its own (MONO_REGISTRY_PATH), so its
        /// workspace is new, with no lists file yet.
        /// </summary>
        [Fact]
        public void MigrationMovesListFilesIntoTheListsDatabase()
        {
            // Everything the test creates lives under this one unique folder, which the finally
            // block removes.
            string root = Path.Combine(Path.GetTempPath(), UniqueName("obs-migration-"));
            string install = Path.Combine(root, "OB", "OBS");
            // This follows the registry layout that MONO_REGISTRY_PATH points the migration at:
            // hive, then key folders, then values.xml.
            string registryKey = Path.Combine(root, "registry", "LocalMachine", "software", "sollelor");
            Directory.CreateDirectory(install);
            Directory.CreateDirectory(registryKey);
            // Symbolic links let the new install run the build's own binaries and configuration
            // without copying them. The trailing separator is trimmed from the bin folder path
            // before linking.
            Run("ln", "-s", OBSConst.BIN_FOLDER.TrimEnd('/', '\\'), Path.Combine(install, "Bin"));
            Run("ln", "-s", Path.Combine(OBSConst.BASE_FOLDER, "Configuration"), Path.Combine(install, "Configuration"));
            // The RootFolder value points the migration at the new install, so it works on a fresh
            // workspace and not on the test's own.
            File.WriteAllText(Path.Combine(registryKey, "values.xml"), "<values>\n<value name=\"RootFolder\"\ntype=\"string\">" + install + "</value>\n</values>\n");
            // The workspace of that install, laid out as OBSConst lays out this one.
            Func<string, string> there = folder => Path.Combine(root, "OB", folder.Substring(OBSConst.OB_FOLDER.Length).Replace('\\', '/'));
            try
            {
                Directory.CreateDirectory(there(OBSConst.LISTS_FOLDER));
                Directory.CreateDirectory(there(OBSConst.WORKFLOWS_FOLDER));
                Liste cities = new Liste("Villes");
                // The second item has an apostrophe and a non-ASCII letter, to check that both
                // survive the move into the database.
                cities.items.AddRange(new[] { "Paris", "L'Haÿ-les-Roses" });
                Liste countries = new Liste("Pays");
                countries.items.Add("France");
                // The file name is appended with +, which relies on the mapped folder ending in a
                // separator.
                ObjectXMLSerializer<Liste>.Save(cities, there(OBSConst.LISTS_FOLDER) + "Villes.lst");
                ObjectXMLSerializer<Liste>.Save(countries, there(OBSConst.LISTS_FOLDER) + "Pays.lst");
                Workflow workflow = new Workflow { Name = "Courrier" };
                foreach (string listName in new[] { "Villes", "Pays" })
                {
                    Index index = new Index(listName, string.Empty, "list");
                    index.Properties = new XmlSerializableDictionary<string, string> { { "LIST_NAME", listName } };
                    workflow.WorkflowConfiguration.ListIndex.Add(index);
                }
                ObjectXMLSerializer<Workflow>.Save(workflow, there(OBSConst.WORKFLOWS_FOLDER) + "Courrier.wf");

                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(install, "Bin", "MigrationToDynamicList.exe") + "\"") { UseShellExecute = false };
                // MONO_IOMAP=all lets Mono resolve paths with backslashes or a different case, as
                // the program builds them.
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
                using (Process migration = Process.Start(start))
                {
                    // Sixty seconds at most, so a hanging migration fails the test instead of
                    // blocking the run.
                    Assert.True(migration.WaitForExit(60000));
                }

                // Every .lst file must be gone from the lists folder once its content is in the
                // database.
                Assert.Empty(Directory.GetFiles(there(OBSConst.LISTS_FOLDER), "*.lst"));
                Dictionary<string, int> ids = new Dictionary<string, int>();
                List<string> items = new List<string>();
                // The lists database is the SQL Server CE file at SDF_FILE_PATH inside the new
                // workspace, not the test's own.
                using (SqlCeConnection connection = new SqlCeConnection("Data Source=" + there(OBSConst.SDF_FILE_PATH)))
                {
                    connection.Open();
                    using (System.Data.IDataReader reader = new SqlCeCommand("SELECT L.ID, L.TITLE, I.NAME FROM LIST L JOIN LIST_ITEM LI ON LI.ID_LIST = L.ID JOIN ITEM I ON I.ID = LI.ID_ITEM ORDER BY L.TITLE, I.NAME", connection).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Keyed by title; every row of one list carries the same id, so
                            // overwriting is harmless.
                            ids[reader.GetString(1)] = reader.GetInt32(0);
                            items.Add(reader.GetString(1) + ":" + reader.GetString(2));
                        }
                    }
                }
                // The query sorts by title and then by name, so Pays comes first and L'Haÿ… comes
                // before Paris.
                Assert.Equal(new[] { "Pays:France", "Villes:L'Haÿ-les-Roses", "Villes:Paris" }, items);
                List<Index> migrated = ObjectXMLSerializer<Workflow>.Load(there(OBSConst.WORKFLOWS_FOLDER) + "Courrier.wf").WorkflowConfiguration.ListIndex;
                // Compared in the order the indexes were added, Villes then Pays: each LIST_NAME
                // must now be that list's id.
                Assert.Equal(new[] { ids["Villes"].ToString(), ids["Pays"].ToString() }, migrated.Select(i => i.Properties["LIST_NAME"]));
            }
            finally
            {
                // rm leaves the linked Bin and Configuration alone.
                Run("rm", "-rf", root);
            }
        }
    }
}
