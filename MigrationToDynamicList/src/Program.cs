/*
 * Moves lists stored as serialized .lst files into a SQL Server Compact database, then points
 * workflow list indexes at the new list IDs. Main gathers the list file names, creates the
 * database if it is absent, and for each file loads it, inserts it through AddListe and deletes
 * it. It then loads the workflows and passes each one to MigrateAndSaveWorkflow. That method finds
 * each list's ID by title through GetIdByListName and saves the workflow as XML. Lists must be
 * inserted before workflows are migrated, because the lookup reads the rows AddListe wrote.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Collections.Generic;

using DRADEZA;
using OPI;

namespace MigrationToDynamicList
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // The log is set up first so that failures in any later step can be recorded.
                Utility.InitLog();


                DirectoryInfo dir = new DirectoryInfo(OBSConst.LISTS_FOLDER);
                List<string> listsNames = new List<string>();

                // This flag gates the whole migration: with no .lst files, neither the database
                // nor the workflows are touched.
                bool listsFounds = false;

                foreach (var file in dir.GetFiles("*.lst"))
                {
                    listsNames.Add(Path.GetFileNameWithoutExtension(file.FullName));
                    listsFounds = true;
                }

                if (listsFounds == true)
                {
                    // The lists file is made on first use; a migration may come before that.
                    if (!File.Exists(OBSConst.SDF_FILE_PATH)) LISTDB.CreateLocalDatabase();
                    // Sorting by name gives a fixed insertion order from one run to the next.
                    listsNames.Sort();

                    foreach (string s in listsNames)
                    {
                        FileInfo file = new FileInfo(OBSConst.LISTS_FOLDER + s + ".lst");
                        AddListe(ObjectXMLSerializer<Liste>.Load(file.FullName));

                        // Each file is deleted right after its list is added, so a rerun does not
                        // insert the same list twice; a failed insert keeps the file, since
                        // AddListe logs and rethrows its errors.
                        file.Delete();
                    }


                    // This runs only after every list has been inserted; a list that failed
                    // rethrows into the catch below, and then no workflow is migrated.
                    foreach (Workflow wf in WorkflowAPI.LoadWorkflows())
                    {
                        MigrateAndSaveWorkflow(wf);
                    }
                    LogFileManager.Info("End MigrationToDynamicList", typeof(Program), null);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Program), ex);
            }
        }

        /// <summary>
        /// Inserts the list's title and then each item, linking every item to the list in
        /// LIST_ITEM; a null name is stored as an empty title.
        /// </summary>
        public static void AddListe(Liste liste)
        {
            try
            {
                SqlCeConnection conn = new SqlCeConnection();
                conn.ConnectionString = OBSConst.CONNECTION_STRING;
                conn.Open();
                SqlCeCommand cmdNewList = new SqlCeCommand("INSERT INTO LIST(TITLE) values (@title)", conn);
                cmdNewList.Parameters.AddWithValue("@title", liste.Name ?? string.Empty);

                if (cmdNewList.ExecuteNonQuery() == 1)
                {
                    // MAX(ID) is read as the ID of the row just inserted, so this relies on the
                    // new list having the highest ID.
                    SqlCeCommand cmd = new SqlCeCommand("SELECT MAX(ID) from LIST", conn);
                    int newId = (int)cmd.ExecuteScalar();
                    foreach (string item in liste.items)
                    {
                        // Single quotes are doubled so that an item such as O'Brien stays one SQL
                        // string literal, stored as O'Brien.
                        SqlCeCommand cmdAddItem = new SqlCeCommand("INSERT INTO ITEM(NAME) values ('" + item.Replace("'", "''") + "')", conn);
                        // An item whose insert does not report exactly one row is skipped without
                        // a log entry.
                        if (cmdAddItem.ExecuteNonQuery() == 1)
                        {
                            SqlCeCommand cmdSelectLastItem = new SqlCeCommand("SELECT MAX(ID) from ITEM", conn);
                            int itemId = (int)cmdSelectLastItem.ExecuteScalar();

                            SqlCeCommand cmdLinkItemListe = new SqlCeCommand("INSERT INTO LIST_ITEM(ID_ITEM,ID_LIST) values (" + itemId + "," + newId + " )", conn);
                            if (cmdLinkItemListe.ExecuteNonQuery() == 1)
                            {
                                LogFileManager.Info("Migration ok", typeof(Program), null);
                            }
                            else
                            {
                                LogFileManager.Fatal("Migration Ko", typeof(Program), null);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Program), ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the ID of a list with this title as a string, or null when the query fails.
        /// </summary>
        public static string GetIdByListName(string listName)
        {
            SqlCeConnection conn = new SqlCeConnection();
            try
            {
                conn.ConnectionString = OBSConst.CONNECTION_STRING;
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("SELECT (ID) from LIST where TITLE=@title", conn);
                cmd.Parameters.AddWithValue("@title", listName ?? string.Empty);
                
                LogFileManager.Info("Requête : " + cmd.CommandText, typeof(Program), null);
                // When no list has this title, ExecuteScalar yields null and the int cast throws,
                // so the catch logs the error and the method returns null.
                int count = (int)cmd.ExecuteScalar();

                return count.ToString();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Program), ex);
            }
            finally
            {
                conn.Close();
            }

            return null;
        }

        /// <summary>
        /// Errors are logged and not rethrown, so one bad workflow does not stop the others.
        /// </summary>
        private static void MigrateAndSaveWorkflow(Workflow wf)
        {
            try
            {
                for (int i = 0; i < wf.WorkflowConfiguration.ListIndex.Count; i++)
                {
                    // ToLower makes the match case-insensitive, so "List" and "LIST" both qualify.
                    if (wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "list")
                    {
                        // The stored list name is replaced by the list ID, for example "Colors"
                        // becomes "3"; a name that is not found becomes null.
                        wf.WorkflowConfiguration.ListIndex[i].Properties["LIST_NAME"] = GetIdByListName(wf.WorkflowConfiguration.ListIndex[i].Properties["LIST_NAME"]);
                        wf.WorkflowConfiguration.ListIndex[i].Properties["INCLUDE_ALL_ITEM"] = "false";
                        wf.WorkflowConfiguration.ListIndex[i].Properties["INCLUDE_ALL_PATH_INDEX"] = "false";
                        wf.WorkflowConfiguration.ListIndex[i].Properties["INDEX_SEPARATOR"] = "_";
                    }
                }

                // The workflow is written back to the workflows folder as its name plus ".wf".
                WorkflowAPI.createXMLFromWorkflow(wf, OBSConst.WORKFLOWS_FOLDER + wf.Name + ".wf");
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(Program), e);
            }

        }
    }
}
