/*
 * Tests for the list manager's screens and its LISTDB data layer: manual lists in the local list
 * file and AUTO lists whose SQL runs over ODBC against MariaDB. Each screen test builds its
 * controls inside OnUiThread, which runs them on a dedicated STA thread with UiThreadContext
 * installed. A timer there answers message boxes and passes other modal dialogs to a fill
 * callback, the way a user would. Private members of the controls are reached by reflection
 * through Field, Call and ClickNode. MakeCitiesTable recreates the table the AUTO lists query
 * before the tests that need it. Results are read back through LISTDB once the UI thread has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRADEZA;
using DRADEZA.Forms;
using OBSListeManager.Controls;
using OPI;
using Viewer.Control;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// 007 list manager: manual lists in the local list file (SQLite stand-in) and AUTO lists whose
    /// request runs on MariaDB over ODBC ("MySQL ODBC 3.51 Driver", scripts/mariadb.sh: database
    /// obs_test, user obs/obs on 127.0.0.1). The screens run on their own UI thread, where the
    /// popups they open are filled as the user does and message boxes are answered Yes/OK.
    /// </summary>
    [Collection("workspace")]
    public class ListManagerTests
    {
        /// <summary>
        /// Same server, port, database and credentials the AUTO list tests type into the screen.
        /// </summary>
        private const string MariaDbOdbc = "DRIVER={MySQL ODBC 3.51 Driver}; SERVER=127.0.0.1; PORT=3306; DATABASE=obs_test; USER=obs; PASSWORD=obs; OPTION=0;";
        /// <summary>
        /// ORDER BY code fixes the row order, so items come out as "1_Paris" then "2_Lyon".
        /// </summary>
        private const string CitiesRequest = "SELECT code, city FROM obs_cities ORDER BY code";

        /// <summary>
        /// xUnit runs this for each test, so every test starts with I18n loaded and the expected
        /// texts built with I18n._ match the ones the screens show.
        /// </summary>
        public ListManagerTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            PreferencesManager.SetAttributeValue("listecentraliser", "false");
        }

        private static string UniqueName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        /// <summary>The table the AUTO lists query, made anew in MariaDB.</summary>
        private static void MakeCitiesTable()
        {
            // Dropping and recreating the table gives every test the same two rows whatever
            // earlier runs left.
            using (OdbcConnection connection = new OdbcConnection(MariaDbOdbc))
            {
                connection.Open();
                foreach (string sql in new[] {
                    "DROP TABLE IF EXISTS obs_cities",
                    "CREATE TABLE obs_cities (code INT PRIMARY KEY, city VARCHAR(50))",
                    "INSERT INTO obs_cities VALUES (1, 'Paris'), (2, 'Lyon')" })
                {
                    using (OdbcCommand command = new OdbcCommand(sql, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Reads an instance field, public or not, by its exact name; a renamed field makes
        /// GetField return null and this throws NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Only non-public instance methods are found; the arguments must match the method's
        /// parameters.
        /// </summary>
        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>
        /// Posts to the thread that made it, through a control of that thread. Mono's own
        /// WindowsFormsSynchronizationContext posts to the thread of the first control the
        /// process ever made (another test's thread), where nothing pumps the workers' answers.
        /// </summary>
        private sealed class UiThreadContext : SynchronizationContext
        {
            /// <summary>
            /// The control belongs to the thread that creates the context, which is why OnUiThread
            /// creates it inside the UI thread.
            /// </summary>
            private readonly Control _control = new Control();

            public UiThreadContext()
            {
                // Reading Handle creates the window handle now, which BeginInvoke and Invoke need;
                // the value itself is not used.
                IntPtr handle = _control.Handle;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Post is asynchronous and Send waits, both running on the control's thread.
                _control.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                _control.Invoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                // Copies are this same instance, so every copy posts to the same control.
                return this;
            }
        }

        /// <summary>
        /// Runs a screen on a UI thread of its own, whose background workers report back to it.
        /// Every 100 ms the open dialogs are looked at: a message box is answered Yes/OK and its
        /// text kept; any other modal box except the progress box is handed to fillDialog.
        /// Returns the message boxes' texts.
        /// </summary>
        private static List<string> OnUiThread(Action action, Action<Form> fillDialog = null)
        {
            // Filled on the UI thread and read only after Join has returned.
            List<string> messages = new List<string>();
            Exception error = null;
            // AutoInstall is turned off so Windows Forms does not replace UiThreadContext when the
            // thread makes its first control; the old value is restored after Join.
            bool autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new UiThreadContext());
                // Each form is handled once even though it may still be visible on later ticks.
                HashSet<Form> handled = new HashSet<Form>();
                // A Windows Forms timer only ticks while this thread pumps messages, for instance
                // inside a modal dialog or a message box opened by the action.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Hidden forms and forms already handled are skipped.
                        if (!form.Visible || handled.Contains(form))
                        {
                            continue;
                        }
                        // Message boxes are recognised by type name, and their text and buttons
                        // are read from private fields.
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            handled.Add(form);
                            messages.Add(Field<string>(form, "msgbox_text"));
                            // Mono puts the Yes/OK button first.
                            Button yes = Field<Button[]>(form, "buttons").FirstOrDefault(b => b != null);
                            if (yes != null)
                            {
                                yes.PerformClick();
                            }
                            else
                            {
                                form.Close();
                            }
                        }
                        else if (fillDialog != null && form.Modal && !(form is PopupProgressBar))
                        {
                            handled.Add(form);
                            // Posted, so that a message box the dialog opens is met by the next tick.
                            Form dialog = form;
                            dialog.BeginInvoke(new Action(() => fillDialog(dialog)));
                        }
                    }
                };
                timer.Start();
                try
                {
                    // Runs synchronously on this thread; an exception is kept and rethrown on the
                    // test thread wrapped in InvalidOperationException.
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    timer.Stop();
                    timer.Dispose();
                }
            });
            // Windows Forms controls need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive if the screen hangs past the
            // timeout.
            thread.IsBackground = true;
            thread.Start();
            // 60000 ms is the one minute named in the assertion message.
            bool finished = thread.Join(60000);
            // Restored before asserting, so a timeout does not leave AutoInstall off for later
            // tests.
            WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
            Assert.True(finished, "the screen did not come back within a minute");
            if (error != null)
            {
                throw new InvalidOperationException("the screen failed", error);
            }
            return messages;
        }

        /// <summary>What the user does on the manual tab: click a node of the tree.</summary>
        private static void ClickNode(uctManuel manuel, TreeNode node)
        {
            // Calls the tree's private click handler with a single left click at (0, 0) on the
            // given node.
            Call(manuel, "treeView1_NodeMouseClick", Field<TreeView>(manuel, "treeView1"), new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        [Fact]
        public void ManualListWithItemsIsSavedAndReadBackInTheTree()
        {
            // A unique name keeps the lookup on the tree and in LISTDB from finding lists from
            // other runs.
            string listName = UniqueName("Villes");
            string[] children = null;
            List<string> messages = OnUiThread(() =>
            {
                using (Form host = new Form())
                {
                    uctManuel manuel = new uctManuel { Dock = DockStyle.Fill };
                    host.Controls.Add(manuel);
                    host.Show();
                    TreeView tree = Field<TreeView>(manuel, "treeView1");

                    // Right click on the header node, then "Ajouter liste".
                    tree.SelectedNode = tree.Nodes[0];
                    ClickNode(manuel, tree.Nodes[0]);
                    // The menu item opens PopupAddItem, which the fill callback below completes.
                    Field<ToolStripMenuItem>(manuel, "ajouterToolStripMenuItem").PerformClick();

                    // The new list appears as a top-level node named exactly as typed.
                    TreeNode listNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == listName);
                    // Clicking the list node fills in its children.
                    ClickNode(manuel, listNode);
                    children = listNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                }
            }, dialog =>
            {
                PopupAddItem popup = (PopupAddItem)dialog;
                popup.txtListName.Text = listName;
                // Blank lines are dropped: the three lines give only Paris and Lyon, shown and
                // stored as Lyon, Paris.
                popup.txtItems.Text = "Paris\r\nLyon\r\n\r\n";
                popup.btnOK.PerformClick();
            });

            // Contains rather than Equal, so other message boxes do not fail the test.
            Assert.Contains(string.Format(I18n._("SolleLor.msg.SuccessAddList"), listName), messages);
            Assert.Equal(new[] { "Lyon", "Paris" }, children);
            DBLIST saved = LISTDB.GetListByName(listName);
            Assert.Equal(new[] { "Lyon", "Paris" }, LISTDB.GetItemsOfList(saved.ID).Select(i => i.NAME));
        }

        [Fact]
        public void AutoListSavedFromTheScreenRequeriesMariaDb()
        {
            MakeCitiesTable();
            string listName = UniqueName("Agences");
            OnUiThread(() =>
            {
                using (Form host = new Form { Width = 900, Height = 600 })
                {
                    uctList list = new uctList();
                    host.Controls.Add(list);
                    host.Show();
                    // Tab index 1 shows the AUTO list controls.
                    Field<TabControl>(list, "tabControlListe").SelectedIndex = 1;
                    uctAddListAuto auto = Field<uctAddListAuto>(list, "uctAddListAuto");

                    // The new list button comes first so the typed fields describe a new list.
                    auto.buttonNewListAuto.PerformClick();
                    auto.textBoxNewList.Text = listName;
                    auto.comboBoxSgbdAuto.SelectedItem = "MySQL";
                    auto.txtBoxServerAuto.Text = "127.0.0.1";
                    auto.txtBoxPortAuto.Text = "3306";
                    auto.txtBoxDBAuto.Text = "obs_test";
                    auto.txtBoxUserAuto.Text = "obs";
                    auto.txtBoxPwdAuto.Text = "obs";
                    auto.richTextBoxReqAuto.Text = CitiesRequest;
                    // Saving runs the request and stores its rows as the list's items.
                    Field<Button>(list, "buttonSaveAuto").PerformClick();
                }
            });

            DBLIST saved = LISTDB.GetListsAuto().Single(l => l.NAME == listName);
            Assert.Equal("MySQL", saved.SGBD);
            // Each item joins the two columns with an underscore: row (1, 'Paris') becomes
            // "1_Paris".
            Assert.Equal(new[] { "1_Paris", "2_Lyon" }, LISTDB.GetItemsOfList(saved.ID).Select(i => i.NAME));
            // The saved AUTO list is removed so the next run's lookup stays single.
            LISTDB.DeleteList(saved.ID);
        }

        [Fact]
        public void ExecuteShowsTheRequestResultInTheGrid()
        {
            MakeCitiesTable();
            string[] rows = null;
            OnUiThread(() =>
            {
                using (Form host = new Form { Width = 900, Height = 600 })
                {
                    uctList list = new uctList();
                    host.Controls.Add(list);
                    host.Show();
                    Field<TabControl>(list, "tabControlListe").SelectedIndex = 1;
                    uctAddListAuto auto = Field<uctAddListAuto>(list, "uctAddListAuto");
                    auto.comboBoxSgbdAuto.SelectedItem = "MySQL";
                    auto.txtBoxServerAuto.Text = "127.0.0.1";
                    auto.txtBoxPortAuto.Text = "3306";
                    auto.txtBoxDBAuto.Text = "obs_test";
                    auto.txtBoxUserAuto.Text = "obs";
                    auto.txtBoxPwdAuto.Text = "obs";
                    auto.richTextBoxReqAuto.Text = CitiesRequest;

                    // Exec fills the grid without saving; rows are read as first cell, underscore,
                    // second cell to compare with the saved form.
                    Field<Button>(list, "buttonExec").PerformClick();
                    rows = auto.dataGridViewRtAuto.Rows.Cast<DataGridViewRow>()
                        .Select(r => r.Cells[0].Value + "_" + r.Cells[1].Value).ToArray();
                }
            });

            Assert.Equal(new[] { "1_Paris", "2_Lyon" }, rows);
        }

        /// <summary>
        /// A saved AUTO list answers null when its request fails (the list is unusable) and an
        /// empty list when the request runs and finds no row.
        /// </summary>
        [Fact]
        public void AutoListTellsAFailedRequestFromAnEmptyResult()
        {
            MakeCitiesTable();
            LISTDB.AddListModeAuto(UniqueName("Vide"), "MySQL", "3306", "127.0.0.1", "obs_test", "obs", "obs", "SELECT code, city FROM obs_cities WHERE code > 99");
            // The highest LIST id right after the insert is taken as the id of the list just
            // added.
            int empty = LISTDB.MaxId("LIST");
            LISTDB.AddListModeAuto(UniqueName("Casse"), "MySQL", "3306", "127.0.0.1", "obs_test", "obs", "obs", "SELECT nothing FROM no_such_table");
            int broken = LISTDB.MaxId("LIST");

            // The request ran and found no row: an empty result.
            Assert.Empty(LISTDB.GetItemsOfList(empty));
            // The request failed: null, so a caller can tell a broken list from an empty one.
            Assert.Null(LISTDB.GetItemsOfList(broken));
            LISTDB.DeleteList(empty);
            LISTDB.DeleteList(broken);
        }

        /// <summary>
        /// A new list may not take the name of an existing one, whatever its case and spaces: the
        /// popup says so and stays cancelled, and nothing is added.
        /// </summary>
        [Fact]
        public void NewListWithATakenNameIsRefused()
        {
            string listName = UniqueName("Clients");
            LISTDB.AddList(listName);

            List<string> messages = OnUiThread(() =>
            {
                // The popup is shown without ShowDialog, so the fill callback is not used; its
                // message box is still answered by the timer.
                using (PopupAddItem popup = new PopupAddItem(-1, ""))
                {
                    popup.Show();
                    // The typed name differs only in case and spaces, e.g. "  CLIENTSAB12CD " for
                    // "Clientsab12cd".
                    popup.txtListName.Text = "  " + listName.ToUpper() + " ";
                    popup.txtItems.Text = "Dupont";
                    popup.btnOK.PerformClick();
                }
            });

            // The only message quotes the typed name trimmed, still upper-cased.
            Assert.Equal(new[] { string.Format(I18n._("uctList.msg.ListExists"), listName.ToUpper()) }, messages);
            // Cancled is static, so it is read on the class after the popup is gone.
            Assert.True(PopupAddItem.Cancled);
            // Exactly one list still has that name, compared trimmed and lower-cased.
            Assert.Single(LISTDB.GetAllLists(), l => l.NAME.Trim().ToLower() == listName.ToLower());
        }

        /// <summary>
        /// Items added to a list skip those it already holds, compared trimmed and ignoring case.
        /// </summary>
        [Fact]
        public void AddedItemsSkipThoseAlreadyInTheList()
        {
            string listName = UniqueName("Villes");
            LISTDB.AddList(listName);
            // The list and its item ids are taken from MaxId right after each insert.
            int idList = LISTDB.MaxId("LIST");
            LISTDB.AddItem("Paris");
            LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idList);

            OnUiThread(() =>
            {
                using (Form host = new Form())
                {
                    uctManuel manuel = new uctManuel { Dock = DockStyle.Fill };
                    host.Controls.Add(manuel);
                    host.Show();
                    TreeView tree = Field<TreeView>(manuel, "treeView1");
                    TreeNode listNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == listName);
                    tree.SelectedNode = listNode;
                    ClickNode(manuel, listNode);
                    Field<ToolStripMenuItem>(manuel, "AjouterElementsToolStripMenuItem").PerformClick();
                }
            }, dialog =>
            {
                PopupAddItem popup = (PopupAddItem)dialog;
                // " PARIS " matches the existing Paris once trimmed and compared without case, so
                // only Nice is added.
                popup.txtItems.Text = " PARIS \r\nNice";
                popup.btnOK.PerformClick();
            });

            // The stored items come back sorted, Nice before Paris.
            Assert.Equal(new[] { "Nice", "Paris" }, LISTDB.GetItemsOfList(idList).Select(i => i.NAME));
        }

        /// <summary>
        /// An item carrying a sub-list shows as "item:sub-list", and a list one of whose items
        /// carries a sub-list is not deleted, even once the user confirmed.
        /// </summary>
        [Fact]
        public void ListWithASubListIsNotDeleted()
        {
            string listName = UniqueName("Pays");
            string subListName = UniqueName("Villes");
            LISTDB.AddList(listName);
            int idList = LISTDB.MaxId("LIST");
            LISTDB.AddItem("France");
            int idItem = LISTDB.MaxId("ITEM");
            LISTDB.AddListItem(idItem, idList);
            // Passing the item's id makes the new list a sub-list of France.
            LISTDB.AddList(subListName, idItem);

            string[] children = null;
            List<string> messages = OnUiThread(() =>
            {
                using (Form host = new Form())
                {
                    uctManuel manuel = new uctManuel { Dock = DockStyle.Fill };
                    host.Controls.Add(manuel);
                    host.Show();
                    TreeView tree = Field<TreeView>(manuel, "treeView1");
                    TreeNode listNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == listName);
                    tree.SelectedNode = listNode;
                    ClickNode(manuel, listNode);
                    children = listNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                    // Delete raises two message boxes: the confirmation, answered Yes, then the
                    // refusal.
                    Field<ToolStripMenuItem>(manuel, "supprimerToolStripMenuItem").PerformClick();
                }
            });

            // The sub-list's name follows the item name after a colon.
            Assert.Equal(new[] { "France:" + subListName }, children);
            Assert.Equal(new[] { I18n._("uctList.msg.DeleteList"), I18n._("SolleLor.msg.DeleteListImpossible") }, messages);
            // The list is still there after the confirmed delete.
            Assert.NotNull(LISTDB.GetListById(idList));
        }

        /// <summary>
        /// An imported CSV file becomes a list named after the file; its empty values and those
        /// over 100 characters are left out.
        /// </summary>
        [Fact]
        public void ImportedCsvLeavesOutEmptyAndOverlongValues()
        {
            string listName = UniqueName("Import");
            string file = Path.Combine(Path.GetTempPath(), listName + ".csv");
            // Line one gives Paris and Lyon, line two an empty value and 101 x's, line three Nice;
            // only Paris, Lyon and Nice are kept.
            File.WriteAllText(file, "Paris;Lyon\r\n;" + new string('x', 101) + "\r\nNice\r\n");
            try
            {
                // The CSV is parsed on the test thread, before any control is made.
                List<string> values = Utility.GetCsvItemsWithSeparator(file);
                // A new uctManuel is created on the UI thread; -1 together with the file name
                // makes a new list named after the file.
                OnUiThread(() => Call(new uctManuel(), "AddItemsToList", values, -1, Path.GetFileNameWithoutExtension(file)));
            }
            finally
            {
                // The temporary CSV is removed even when the import throws.
                File.Delete(file);
            }

            DBLIST imported = LISTDB.GetListByName(listName);
            // The imported items come back sorted by name.
            Assert.Equal(new[] { "Lyon", "Nice", "Paris" }, LISTDB.GetItemsOfList(imported.ID).Select(i => i.NAME));
        }
    }
}
