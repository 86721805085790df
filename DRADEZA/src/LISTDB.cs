/*
 * Stores and reads value lists in a three-table schema (LIST, ITEM, LIST_ITEM). That schema lives
 * either in a local SQL Compact file or in a central SQL Server, chosen by preferences. Each
 * database method takes a fresh connection from DbConnection, runs a text command through
 * DBHelper, logs any exception and returns a sentinel (-1, null, false, or an empty or partial
 * list), then closes the connection in finally. Lists form a tree: a sub-list's ID_PARENT holds
 * the ID of an item in its parent list, and the fixed-depth methods walk and extend that tree
 * level by level from workflow index values. Lists flagged AUTO keep connection settings and a
 * query instead of stored items, and their items are built at read time from that query's rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GenericSql;
using System.Data.Odbc;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// All members are static, so the fields below are shared by every call in the process and
    /// overwritten by each one.
    /// </summary>
    public class LISTDB
    {
        /// <summary>
        /// Holds the SQL text of the latest command; each database method sets it just before
        /// executing.
        /// </summary>
        static string _commandText = string.Empty;
        /// <summary>
        /// Reader of the most recent query; methods close it after reading, and the field keeps the
        /// closed reader until the next query replaces it.
        /// </summary>
        private static IDataReader _dr;
        /// <summary>
        /// Connection of the current call, reassigned from DbConnection at the start of each
        /// database method and closed in its finally block. GetItemsOfList and
        /// GetItemsOfListStartWith call GetListsAuto first and assign this field only after that
        /// inner call has closed its own connection.
        /// </summary>
        private static IDbConnection _connection;
        /// <summary>
        /// Set as a side effect of reading DatabaseType and read later by ConnectionString and
        /// DisplayErrorMessage. It reflects the preference as of the last successful DatabaseType
        /// read and keeps its prior value when that read fails.
        /// </summary>
        private static bool _listeCentralized;


        /// <summary>
        /// Returns the lists worth offering for selection: every list with at least one LIST_ITEM
        /// row, plus every list matching AUTO = 'True', sorted by NAME. On error, the lists read so
        /// far are returned unsorted.
        /// </summary>
        public static List<DBLIST> GetLists()
        {
            List<DBLIST> lists = new List<DBLIST>();
            _connection = DbConnection;
            try
            {
                // The IN subquery joins LIST to LIST_ITEM only to find the IDs of lists that own
                // an item. Auto lists have no stored items, so the OR clause keeps them.
                _commandText = "Select ID,TITLE,AUTO from  LIST where ID IN (Select ID from  LIST,LIST_ITEM where LIST.ID=LIST_ITEM.ID_LIST) OR AUTO='True'";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                while (_dr.Read())
                {
                    bool isAuto;
                    isAuto = bool.TryParse(_dr[2].ToString(), out isAuto);
                    // Columns are read by position in SELECT order: 0 is ID, 1 is TITLE. The ID
                    // goes through ToString and int.Parse, so a non-numeric value throws and lands
                    // in the catch.
                    lists.Add(new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString(), isAuto));
                }
                _dr.Close();
                _connection.Close();
                return lists.OrderBy(e => e.NAME).ToList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return lists;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Builds a new connection for the list store. Evaluating DatabaseType in the switch also
        /// refreshes _listeCentralized, which ConnectionString reads at the end, so the switch must
        /// run before CreateConnection. When DatabaseType returns neither name, for example the
        /// empty string after a preference error, the default-constructed Provider is passed on.
        /// </summary>
        private static IDbConnection DbConnection
        {
            get
            {
                Provider provider = new Provider();

                switch (DatabaseType)
                {
                    case "SQL Compact":
                        // The local file is created on first use, so the first read on a machine
                        // without it gets an empty database with the three tables.
                        if (!File.Exists(OBSConst.SDF_FILE_PATH))
                            CreateLocalDatabase();
                        // If the provider table has no entry yet, DataAccessConfig is initialized
                        // and the lookup retried once. The SQL Server branch does the same.
                        provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlCompact];
                        if (provider == null)
                        {
                            DataAccessConfig.Initialize();
                            provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlCompact];
                        }
                        break;
                    case "SQL Server":
                        provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer];
                        if(provider == null)
                        {
                            DataAccessConfig.Initialize();
                            provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer];
                        }
                        break;
                }

                // ConnectionString is read only here, after DatabaseType has set
                // _listeCentralized, so local mode gets the SDF string and centralized mode gets
                // the preference value.
                IDbConnection connection = ConnectionFactory.CreateConnection(provider, ConnectionString);
                return connection;
            }
        }

        /// <summary>
        /// Creates the local list file with its three tables, the first time the lists are used.
        /// </summary>
        public static void CreateLocalDatabase()
        {
            // The folder has to exist before the engine writes the database file into it;
            // CreateDirectory does nothing when it is already there.
            Directory.CreateDirectory(OBSConst.LISTS_FOLDER);
            // The engine creates the empty database named by the connection string; the tables are
            // then added over a separate open connection.
            new SqlCeEngine(OBSConst.CONNECTION_STRING).CreateDatabase();
            using (SqlCeConnection connection = new SqlCeConnection(OBSConst.CONNECTION_STRING))
            {
                connection.Open();
                // LIST serves both manual and auto lists: AUTO, SGBD, SERVER, DB, LOGIN, PASSWORD,
                // PORT and REQUEST are filled only for auto lists, and ID_PARENT links a sub-list
                // to an ITEM ID. LIST_ITEM has no key or constraint, so the same item/list pair
                // can be stored more than once.
                foreach (string table in new[] {
                    "CREATE TABLE LIST (ID int IDENTITY(1,1) PRIMARY KEY, TITLE nvarchar(255) NOT NULL, AUTO bit NULL, ID_PARENT int NULL, SGBD nvarchar(50) NULL, SERVER nvarchar(255) NULL, DB nvarchar(255) NULL, LOGIN nvarchar(255) NULL, PASSWORD nvarchar(255) NULL, PORT nvarchar(10) NULL, REQUEST ntext NULL)",
                    "CREATE TABLE ITEM (ID int IDENTITY(1,1) PRIMARY KEY, NAME nvarchar(255) NOT NULL)",
                    "CREATE TABLE LIST_ITEM (ID_ITEM int NOT NULL, ID_LIST int NOT NULL)" })
                {
                    new SqlCeCommand(table, connection).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns every LIST row regardless of items, auto flag or parent, sorted by NAME.
        /// IsNameListExists uses it to check titles across all kinds of list.
        /// </summary>
        public static List<DBLIST> GetAllLists()
        {
            List<DBLIST> lists = new List<DBLIST>();
            _connection = DbConnection;
            try
            {
                _commandText = "Select ID,TITLE,AUTO from  LIST ";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                while (_dr.Read())
                {
                    bool isAuto;
                    isAuto = bool.TryParse(_dr[2].ToString(), out isAuto);
                    lists.Add(new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString(), isAuto));
                }
                _dr.Close();
                return lists.OrderBy(e => e.NAME).ToList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return lists;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Returns top-level lists that are not auto. AUTO IS NULL excludes auto lists, because
        /// AddList leaves AUTO unset while AddListModeAuto sets it to 1. ID_PARENT IS NULL excludes
        /// sub-lists. IsListWithoutParent relies on this same set.
        /// </summary>
        public static List<DBLIST> GetListsManuelAndSemiAuto()
        {
            List<DBLIST> lists = new List<DBLIST>();
            _connection = DbConnection;
            try
            {
                _commandText = "Select ID,TITLE from  LIST WHERE AUTO IS NULL and ID_PARENT IS NULL";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                while (_dr.Read())
                {
                    lists.Add(new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString()));
                }
                _dr.Close();
                return lists.OrderBy(e => e.NAME).ToList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return lists;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Uses the same non-auto filter without the parent condition, so sub-lists are included.
        /// The third column passes ID_PARENT as text, which is the empty string when the column is
        /// NULL because DBNull converts to an empty string.
        /// </summary>
        public static List<DBLIST> GetListsManuelAndSemiAutoWithParent()
        {
            List<DBLIST> lists = new List<DBLIST>();
            _connection = DbConnection;
            try
            {
                _commandText = "Select ID,TITLE,ID_PARENT from  LIST WHERE AUTO IS NULL";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                while (_dr.Read())
                {
                    lists.Add(new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString(), _dr[2].ToString()));
                }
                _dr.Close();
                return lists.OrderBy(e => e.NAME).ToList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return lists;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Loads auto lists with everything needed to run their query. The constructor receives the
        /// columns in SELECT order (ID, TITLE, SGBD, PORT, SERVER, DB, LOGIN, PASSWORD, REQUEST),
        /// and GetListDetails reorders its own columns to match. Unlike the other readers, the
        /// catch here also sorts what was read.
        /// </summary>
        public static List<DBLIST> GetListsAuto()
        {
            List<DBLIST> lists = new List<DBLIST>();
            _connection = DbConnection;
            try
            {
                _commandText = "SELECT ID, TITLE, SGBD,PORT, SERVER, DB, LOGIN, PASSWORD, REQUEST from  LIST WHERE AUTO = 'True'";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                while (_dr.Read())
                {
                    lists.Add(new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString(), _dr[2].ToString(), _dr[3].ToString(), _dr[4].ToString(),
                        _dr[5].ToString(), _dr[6].ToString(), _dr[7].ToString(), _dr[8].ToString()));
                }
                _dr.Close();
                return lists.OrderBy(e => e.NAME).ToList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return lists.OrderBy(e => e.NAME).ToList();
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Looks up one list by ID and fills only ID and TITLE. Returns null when no row matches or
        /// the query fails.
        /// </summary>
        public static DBLIST GetListById(int id)
        {
            DBLIST list = null;
            _connection = DbConnection;
            try
            {
                _commandText = "Select ID,TITLE from  LIST WHERE ID = " + id;
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                if (_dr.Read())
                {
                    list = new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString());
                }
                _dr.Close();
                return list;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return list;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Exact-title lookup returning the first matching list, or null. AddSubListWithValue calls
        /// it repeatedly to find a title that is not taken yet.
        /// </summary>
        public static DBLIST GetListByName(String name)
        {
            DBLIST list = null;
            _connection = DbConnection;
            try
            {
                // A null name becomes the empty string, and single quotes are doubled so the value
                // stays one SQL literal: l'art becomes 'l''art'.
                _commandText = "Select ID,TITLE from  LIST WHERE TITLE = '" + (name ?? string.Empty).Replace("'", "''") + "'";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                if (_dr.Read())
                {
                    list = new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString());
                }
                _dr.Close();
                return list;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return list;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Returns a list's items in one of two ways. For stored lists it reads ITEM rows joined
        /// through LIST_ITEM, with their real IDs, sorted by NAME. For auto lists it runs the
        /// list's own query on the external server and turns each result row into an item whose ID
        /// is its row position. The auto path returns null when the request is empty, the SGBD
        /// matches neither case, or the query fails, so callers that iterate the result must allow
        /// for null.
        /// </summary>
        public static List<DBITEM> GetItemsOfList(Int32 idList)
        {
            // GetListsAuto opens and closes its own connection, which is why it runs before
            // _connection is reassigned for this call.
            DBLIST list = GetListsAuto().Find(o => o.ID == idList);
            _connection = DbConnection;
            // No auto list has this ID, so it is read as a stored list.
            if (list == null)
            {
                List<DBITEM> items = new List<DBITEM>();

                try
                {
                    // The list filter sits in the join condition; with an INNER JOIN this yields
                    // the same rows as a WHERE clause would.
                    _commandText = "SELECT I.ID, I.NAME FROM ITEM AS I INNER JOIN LIST_ITEM AS LI ON I.ID = LI.ID_ITEM AND LI.ID_LIST = " + idList;
                    _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                    while (_dr.Read())
                    {
                        items.Add(new DBITEM(int.Parse(_dr[0].ToString()), _dr[1].ToString()));
                    }
                    _dr.Close();
                    return items.OrderBy(e => e.NAME).ToList();
                }
                catch (Exception ex)
                {
                    LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                    return items;
                }
                finally
                {
                    _connection.Close();
                }
            }
            try
            {
                string typeSgbd = string.Empty;
                string request = string.Empty;
                string server = string.Empty;
                string port = string.Empty;
                string database = string.Empty;
                string user = string.Empty;
                string password = string.Empty;
                DataSet ds = null;
                typeSgbd = list.SGBD;
                request = list.REQUEST;
                // Connection settings are copied only when a query exists; without one, both
                // blocks are skipped and the method reaches the final return null.
                if (!string.IsNullOrEmpty(request))
                {
                    server = list.SERVER;
                    port = list.PORT;
                    database = list.DATABASE;
                    user = list.USER;
                    password = list.PASSWORD;
                }
                if (!string.IsNullOrEmpty(request))
                {
                    Provider provider;
                    // SGBD values are matched exactly and case-sensitively. "MySQL" goes through
                    // ODBC, "SQL SERVER" goes through the SQL Server provider, and any other value
                    // leaves ds null.
                    switch (typeSgbd)
                    {
                        case "MySQL":
                            // The ODBC string names the MySQL ODBC 3.51 driver and fills in the
                            // stored server, port, database, user and password in that order.
                            string odbcConnectionString = "DRIVER={MySQL ODBC 3.51 Driver};" + string.Format(" SERVER={0}; PORT={1}; DATABASE={2}; USER={3}; PASSWORD={4}; OPTION=0;", server, port, database, user, password);
                            provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_Odbc];
                            ds = ExecuteRequest(odbcConnectionString, provider, request);
                            break;
                        case "SQL SERVER":
                            // The port is not used on this path; the string carries only server,
                            // user, password and database.
                            String sqlServerConnectionString = String.Format("Server={0};User ID={1};Password={2};database={3};Persist Security Info=true", server, user, password, database);
                            provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer];
                            if (provider == null)
                            {
                                DataAccessConfig.Initialize();
                                provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer];
                            }
                            ds = ExecuteRequest(sqlServerConnectionString, provider, request);
                            break;

                    }

                    List<DBITEM> listResult = new List<DBITEM>();
                    if(ds != null)
                    {
                        int j = 0;
                        // Only the first table of the DataSet is read. Each row becomes one item,
                        // its columns converted to text and joined with underscores: a row (12,
                        // "Paris", "FR") gives "12_Paris_FR". j numbers the rows 0, 1, 2 and so
                        // on, and these numbers serve as item IDs.
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            string item1 = string.Empty;

                            item1 = item.ItemArray[0].ToString();

                            for (int i = 1; i < item.ItemArray.Count(); i++)
                            {
                                item1 = item1 + "_" + item.ItemArray[i];
                            }

                            listResult.Add(new DBITEM(j, item1));
                            j++;
                        }

                        return listResult;
                    }
                    return null;
                    
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            // Reached when the request is empty or after an exception has been logged.
            return null;
        }

        /// <summary>
        /// Returns the title of the list containing the given item, or the empty string. A null
        /// argument concatenates as nothing, the resulting SQL does not parse, and the catch
        /// returns the empty string.
        /// </summary>
        internal static string GetNameListOfItem(int? parentItemListId)
        {
            var list = string.Empty;
            _connection = DbConnection;
            try
            {
                _commandText = "Select TITLE from LIST L, LIST_ITEM LI WHERE LI.ID_ITEM =  " + parentItemListId + " And LI.ID_LIST = L.ID";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                // If the item is linked to several lists, only the first row read is used.
                if (_dr.Read())
                {
                    list = _dr[0].ToString();
                }
                _dr.Close();
                return list;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return list;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Case-insensitive prefix search over a list's items, following the same two paths as
        /// GetItemsOfList: a LIKE query for stored lists and in-memory filtering of the external
        /// rows for auto lists. The null results are the same as there.
        /// </summary>
        public static List<DBITEM> GetItemsOfListStartWith(Int32 idList, String stringStart)
        {
            DBLIST list = GetListsAuto().Find(o => o.ID == idList);
            if (list == null)
            {
                List<DBITEM> items = new List<DBITEM>();
                _connection = DbConnection;
                try
                {
                    // The prefix is lowercased, has its quotes doubled and gets % appended, so
                    // "Ab" becomes LIKE 'ab%' matched against LOWER(I.NAME).
                    _commandText = "SELECT I.ID, I.NAME FROM ITEM AS I INNER JOIN LIST_ITEM AS LI ON I.ID = LI.ID_ITEM" +
                                  " AND LI.ID_LIST = " + idList + " AND LOWER(I.NAME) LIKE '" + stringStart.ToLower().Replace("'", "''") + "%'";
                    _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                    while (_dr.Read())
                    {
                        items.Add(new DBITEM(int.Parse(_dr[0].ToString()), _dr[1].ToString()));
                    }
                    _dr.Close();
                    return items.OrderBy(e => e.NAME).ToList();
                }
                catch (Exception ex)
                {
                    LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                    return items;
                }
                finally
                {
                    _connection.Close();
                }
            }

            try
            {
                Provider provider;

                string typeSgbd = string.Empty;
                string request = string.Empty;
                string server = string.Empty;
                string database = string.Empty;
                string port = string.Empty;
                string user = string.Empty;
                string password = string.Empty;
                DataSet ds = null;
                typeSgbd = list.SGBD;
                request = list.REQUEST;
                if (!string.IsNullOrEmpty(request))
                {
                    server = list.SERVER;
                    port = list.PORT;
                    database = list.DATABASE;
                    user = list.USER;
                    password = list.PASSWORD;
                }
                if (!string.IsNullOrEmpty(request))
                {
                    switch (typeSgbd)
                    {
                        case "MySQL":
                            string odbcConnectionString = "DRIVER={MySQL ODBC 3.51 Driver};" + string.Format(" SERVER={0}; PORT={1}; DATABASE={2}; USER={3}; PASSWORD={4}; OPTION=0;", server, port, database, user, password);
                            provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_Odbc];
                            ds = ExecuteRequest(odbcConnectionString, provider, request);
                            break;
                        case "SQL SERVER":
                            String sqlServerConnectionString = string.Format("Server={0};User ID={1};Password={2};database={3};Persist Security Info=true", server, user, password, database);
                            provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer];
                            if (provider == null)
                            {
                                DataAccessConfig.Initialize();
                                provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer];
                            }
                            ds = ExecuteRequest(sqlServerConnectionString, provider, request);
                            break;

                    }

                    List<DBITEM> listResult = new List<DBITEM>();

                    if(ds != null)
                    {
                        int j = 0;
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            string item1 = string.Empty;

                            item1 = item.ItemArray[0].ToString();

                            for (int i = 1; i < item.ItemArray.Count(); i++)
                            {
                                item1 = item1 + "_" + item.ItemArray[i];
                            }
                            // The filter runs after the row is joined, so the prefix applies to
                            // the whole underscore-joined text, which begins with the first
                            // column.
                            if (item1.ToLower().StartsWith(stringStart.ToLower()))
                            {
                                listResult.Add(new DBITEM(j, item1));
                            }
                            // j advances for every row, matched or not, so the IDs equal the row
                            // positions GetItemsOfList would give. With rows "Alpha", "Beta",
                            // "Alfa" and prefix "al", the results are 0 Alpha and 2 Alfa.
                            j++;
                        }

                        return listResult;
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            return null;
        }

        /// <summary>
        /// Runs a query against an auto list's external database and returns the filled DataSet, or
        /// null after logging any failure. The connection comes from the given string and provider
        /// rather than from DbConnection, and it is disposed when the using block ends.
        /// </summary>
        private static DataSet ExecuteRequest(string connectionString, Provider provider, String sqlRequest)
        {
            DataSet dSet = null;
            try
            {
                var dbHelper = new DBHelper(provider);

                using (var connection = ConnectionFactory.CreateConnection(provider, connectionString))
                {
                    dSet = dbHelper.ExecuteDataset(connection, CommandType.Text, sqlRequest);
                }
            }
            catch (Exception ex)
            {
                // SqlException, OdbcException and any other exception are all logged the same way,
                // and the result is null in each case.
                var sqlEx = ex as SqlException;
                if (sqlEx != null)
                    LogFileManager.Error(String.Empty, typeof(LISTDB), sqlEx);
                else
                {
                    var odbcEx = ex as OdbcException;
                    if (odbcEx != null)
                        LogFileManager.Error(String.Empty, typeof(LISTDB), odbcEx);
                    else
                        LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                }
            }
            return dSet;
        }

        /// <summary>
        /// Returns the ID of the first list whose ID_PARENT equals the argument, or -1.
        /// AddList(name, idParent) stores an item ID in ID_PARENT, so callers pass an item ID here,
        /// as AddItemToFixeDepthList does with itemToAdd.ID.
        /// </summary>
        public static int GetIdSubList(Int32 idList)
        {
            int idSubList = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "SELECT ID FROM LIST WHERE ID_PARENT = " + " " + idList;
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                if (_dr.Read())
                {
                    idSubList = int.Parse(_dr[0].ToString());
                }
                _dr.Close();
                return idSubList;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return idSubList;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Finds a name in an item list already in memory, without touching the database. First
        /// throws when no item has the ID; the catch logs it and the empty string is returned.
        /// </summary>
        public static String GetNameItemById(List<DBITEM> listOfItems, int idItem)
        {
            String nameItem = String.Empty;
            try
            {
                nameItem =
                    listOfItems.Where(item => item.ID == idItem).Select(item => item.NAME).First();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            return nameItem;
        }

        /// <summary>
        /// Writes a list's item names to an XML .lst file in the temp folder. The file name joins
        /// date and nbList with no separator, so date "A" and nbList 12 give "A12.lst".
        /// </summary>
        public static void CreateFileListItems(int idList, string nameList, string date, int nbList)
        {
            Liste listeItemsFile = new Liste();
            try
            {
                listeItemsFile.items = new List<string>();
                listeItemsFile.Name = nameList;
                List<DBITEM> itemsList = GetItemsOfList(idList);
                // GetItemsOfList can return null for an auto list; the foreach then throws and the
                // catch below takes over.
                foreach (var item in itemsList)
                {
                    listeItemsFile.items.Add(item.NAME);
                }

                ObjectXMLSerializer<Liste>.Save(listeItemsFile, OBSConst.TEMP_FOLDER + date + nbList + ".lst");
            }
            catch (Exception ex)
            {
                // The catch saves the file too, with the name and whatever items were collected
                // before the failure, so a file is attempted on both paths.
                LogFileManager.Error("Liste non accesbile SOAP", typeof(LISTDB), ex);

                ObjectXMLSerializer<Liste>.Save(listeItemsFile, OBSConst.TEMP_FOLDER + date + nbList + ".lst");
            }
        }

        /// <summary>
        /// Returns non-auto lists that hang below an item, with their ID_PARENT as text, sorted by
        /// NAME.
        /// </summary>
        public static List<DBLIST> GetSubLists()
        {
            List<DBLIST> lists = new List<DBLIST>();
            _connection = DbConnection;
            try
            {
                _commandText = "Select ID,TITLE,ID_PARENT from  LIST WHERE AUTO IS NULL and ID_PARENT IS NOT NULL";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                while (_dr.Read())
                {
                    lists.Add(new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString(), _dr[2].ToString()));
                }
                _dr.Close();
                return lists.OrderBy(e => e.NAME).ToList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return lists;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Returns whether a connection to the configured list store can be opened. In local mode,
        /// DbConnection first creates the SDF file if it is missing.
        /// </summary>
        public static bool TestDBConnection()
        {
            _connection = DbConnection;
            try
            {
                _connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return false;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Scans every workflow's index definitions for a "list" index whose LIST_NAME property
        /// equals this ID as text; LIST_NAME therefore holds a list ID. The !result conditions stop
        /// both loops at the first match. Any failure is logged and reported as false.
        /// </summary>
        public static bool IsListUsedInWorkflow(int idList)
        {
            bool result = false;
            try
            {
                List<Workflow> workflows = WorkflowAPI.LoadWorkflows();
                for (int i = 0; i < workflows.Count && !result; i++)
                {
                    for (int j = 0; j < workflows[i].WorkflowConfiguration.ListIndex.Count && !result; j++)
                    {
                        if (workflows[i].WorkflowConfiguration.ListIndex[j].Type == "list" && workflows[i].WorkflowConfiguration.ListIndex[j].Properties["LIST_NAME"] == idList.ToString())
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            return result;
        }

        /// <summary>
        /// Same scan as IsListUsedInWorkflow, but the index must also have FIXED_DEPTH parsing as
        /// true. Thanks to the &amp;&amp; order, FIXED_DEPTH is parsed only for indexes of this
        /// list. Boolean.Parse accepts only "true" or "false" in any case; any other text throws,
        /// is logged, and gives false.
        /// </summary>
        public static bool IsFixedDepthList(int idList)
        {
            bool result = false;
            try
            {
                List<Workflow> workflows = WorkflowAPI.LoadWorkflows();
                for (int i = 0; i < workflows.Count && !result; i++)
                {
                    for (int j = 0; j < workflows[i].WorkflowConfiguration.ListIndex.Count && !result; j++)
                    {
                        if (workflows[i].WorkflowConfiguration.ListIndex[j].Type == "list" && workflows[i].WorkflowConfiguration.ListIndex[j].Properties["LIST_NAME"] == idList.ToString()
                            && Boolean.Parse(workflows[i].WorkflowConfiguration.ListIndex[j].Properties["FIXED_DEPTH"]))
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            return result;
        }

        /// <summary>
        /// Inserts an auto list with its connection settings and query. AUTO is set to 1 here,
        /// whereas AddList leaves it NULL; the AUTO IS NULL filters use that difference to tell
        /// auto lists from manual ones. Returns the affected row count (1 on success) or -1 after a
        /// logged error.
        /// </summary>
        public static int AddListModeAuto(string nameList, string sgbd, string port, string server, string database,
                                          string user, string password, string request)
        {
            int nombre = -1;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            _connection = DbConnection;
            try
            {
                _commandText =
                    "INSERT INTO LIST(TITLE,AUTO,SGBD,SERVER,DB,LOGIN,PASSWORD,PORT,REQUEST) VALUES (@title, @auto, @sgbd,@server,@database,@user,@password,@port,@request)";
                parameters.Add("@title", nameList);
                parameters.Add("@auto", 1);
                parameters.Add("@sgbd", sgbd);
                parameters.Add("@server", server);
                parameters.Add("@database", database);
                parameters.Add("@user", user);
                parameters.Add("@password", password);
                parameters.Add("@port", port);
                parameters.Add("@request", request);

                // DataParameters builds parameter objects of the type matching the current store,
                // so the same @names work for SQL Compact and SQL Server.
                nombre = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText, DataParameters(parameters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return nombre;
        }

        /// <summary>
        /// Deletes only the LIST row; its LIST_ITEM links, its items and any sub-lists are left to
        /// the other delete methods. Returns the rows deleted, or -1 on error.
        /// </summary>
        public static int DeleteList(int idListToDelete)
        {
            int numberRowsDeleted = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "DELETE FROM LIST WHERE ID = " + idListToDelete;
                numberRowsDeleted = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return numberRowsDeleted;
        }

        /// <summary>
        /// Deletes the ITEM rows linked to a list. The subquery finds them through LIST_ITEM, so
        /// this must run while those links still exist; the links themselves are not deleted here.
        /// </summary>
        public static int DeleteItemsOfList(int idListToDelete)
        {
            int numberRowsDeleted = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "DELETE FROM ITEM WHERE  ID IN (SELECT ID_ITEM FROM LIST_ITEM WHERE ID_LIST = " + idListToDelete + ")";
                numberRowsDeleted = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return numberRowsDeleted;
        }

        /// <summary>
        /// Deletes one ITEM row by ID; neither its LIST_ITEM links nor the sub-lists whose
        /// ID_PARENT points to it are touched.
        /// </summary>
        public static int DeleteItem(int idItem)
        {
            int numberRowsDeleted = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "DELETE FROM ITEM WHERE  ID =" + idItem;
                numberRowsDeleted = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return numberRowsDeleted;
        }

        /// <summary>
        /// Rewrites the title, connection settings and query of an existing list. AUTO is not
        /// changed, so an auto list stays auto.
        /// </summary>
        public static int UpdateListModeAuto(int idList, string nameList, string sgbd, string port, string server, string database,
                                          string user, string password, string request)
        {
            int nombre = -1;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            _connection = DbConnection;
            try
            {
                _commandText =
                    "UPDATE LIST SET TITLE = @title,SGBD = @sgbd,SERVER = @server ,DB = @database ,LOGIN = @user ,PASSWORD = @password ,PORT = @port ,REQUEST = @request WHERE ID = @idList";
                parameters.Add("@title", nameList);
                parameters.Add("@sgbd", sgbd);
                parameters.Add("@server", server);
                parameters.Add("@database", database);
                parameters.Add("@user", user);
                parameters.Add("@password", password);
                parameters.Add("@port", port);
                parameters.Add("@request", request);
                parameters.Add("@idList", idList);

                nombre = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText, DataParameters(parameters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return nombre;
        }

        /// <summary>
        /// Renames a list by ID. Returns 1 when a row was updated, 0 when no list has the ID, and
        /// -1 on error.
        /// </summary>
        public static int UpdateManualListName(int idList, string newNameList)
        {
            int nombre = -1;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            _connection = DbConnection;
            try
            {
                _commandText =
                    "UPDATE LIST SET TITLE= @title WHERE ID= @idList";
                parameters.Add("@title", newNameList);
                parameters.Add("@idList", idList);
                nombre = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText, DataParameters(parameters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return nombre;
        }

        /// <summary>
        /// Compares titles after trimming and lowercasing both sides, so " Clients " matches
        /// "clients". A null nameList throws in Trim, and the method logs it and returns false.
        /// </summary>
        public static bool IsNameListExists(string nameList)
        {
            bool exist = false;
            try
            {
                if (GetAllLists().Where(lst => lst.NAME.Trim().ToLower() == nameList.Trim().ToLower()).Count() > 0)
                {
                    exist = true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }

            return exist;
        }

        /// <summary>
        /// Reads one item name from the database by ID. Returns the empty string when no row
        /// matches or on error.
        /// </summary>
        public static string GetNameItemById(int idItem)
        {
            String nameItem = string.Empty;

            _connection = DbConnection;
            try
            {
                _commandText = "SELECT NAME FROM ITEM WHERE ID =  " + idItem;
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                if (_dr.Read())
                {
                    nameItem = _dr[0].ToString();
                }
                _dr.Close();
                return nameItem;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return nameItem;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Connection string for the list store. It reads _listeCentralized as left by the last
        /// DatabaseType read, so it must be read after DatabaseType, as DbConnection does.
        /// Centralized mode takes the string from preferences; local mode and any error use the SDF
        /// connection string.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                try
                {
                    if (_listeCentralized)
                    {
                        return PreferencesManager.GetValueOfAttribute("CENTRALIZED_DATABASE_CONNECTION_STRING");
                    }

                    return OBSConst.CONNECTION_STRING;
                }
                catch (Exception ex)
                {
                    LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                    return OBSConst.CONNECTION_STRING;
                }
            }
        }

        /// <summary>
        /// Inserts a sub-list whose ID_PARENT is the ID of the item it hangs under. Returns 1 or -1
        /// rather than the new ID, so callers read that ID with MaxId("LIST") right after.
        /// </summary>
        public static int AddList(string nameList, int idParent)
        {
            int nombre = -1;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            _connection = DbConnection;
            try
            {
                _commandText = "INSERT INTO LIST(TITLE,ID_PARENT) VALUES (@title,@idParent)";
                parameters.Add("@title", nameList);
                parameters.Add("@idParent", idParent);
                nombre = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText, DataParameters(parameters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return nombre;
        }

        /// <summary>
        /// Inserts a top-level manual list, leaving AUTO and ID_PARENT NULL.
        /// </summary>
        public static int AddList(string nameList)
        {
            int nombre = -1;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            _connection = DbConnection;
            try
            {
                _commandText = "INSERT INTO LIST(TITLE) VALUES (@title)";
                parameters.Add("@title", nameList);
                nombre = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText, DataParameters(parameters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return nombre;
        }

        /// <summary>
        /// Inserts an item that belongs to no list until AddListItem links it. Callers read its ID
        /// with MaxId("ITEM") right after.
        /// </summary>
        public static int AddItem(string item)
        {
            int nombre = -1;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            _connection = DbConnection;
            try
            {
                _commandText = "INSERT INTO ITEM(NAME)  VALUES (@item)";
                parameters.Add("@item", item);
                nombre = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText, DataParameters(parameters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return nombre;
        }

        /// <summary>
        /// Links an item to a list in LIST_ITEM. Returns 1 on success or -1 on error, which the
        /// bulk loaders compare against.
        /// </summary>
        public static int AddListItem(int idItem, int idList)
        {
            int nombre = -1;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            _connection = DbConnection;
            try
            {
                _commandText = "INSERT INTO LIST_ITEM(ID_ITEM,ID_LIST) VALUES (@idItem,@idList)";
                parameters.Add("@idItem", idItem);
                parameters.Add("@idList", idList);
                nombre = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText, DataParameters(parameters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return nombre;
        }

        /// <summary>
        /// Wraps name/value pairs in SqlCeParameter or SqlParameter objects to match DatabaseType,
        /// which this read also refreshes. For any other type, including the empty string after a
        /// preference error, the array is empty and the command runs without parameters.
        /// </summary>
        static IDataParameter[] DataParameters(Dictionary<String, Object> dicParameters)
        {
            List<IDataParameter> lstParameters = new List<IDataParameter>();
            try
            {
                switch (DatabaseType)
                {
                    case "SQL Compact":
                        lstParameters.AddRange(dicParameters.Select(parameter => new SqlCeParameter(parameter.Key, parameter.Value)).Cast<IDataParameter>());
                        break;
                    case "SQL Server":
                        lstParameters.AddRange(dicParameters.Select(parameter => new SqlParameter(parameter.Key, parameter.Value)).Cast<IDataParameter>());
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            return lstParameters.ToArray();
        }

        /// <summary>
        /// Decides which store is used. The preference "listecentraliser" goes through bool.Parse
        /// into _listeCentralized. False means the local SQL Compact file. True means the SGBD
        /// named in "SQL_SGBD_ListCentralized", which has to equal "SQL Server" to match the
        /// switches in DbConnection and DataParameters. A missing or non-boolean preference throws,
        /// is logged, and gives the empty string.
        /// </summary>
        static String DatabaseType
        {
            get
            {
                try
                {
                    _listeCentralized =
                       bool.Parse(PreferencesManager.GetValueOfAttribute("listecentraliser"));

                    if(!_listeCentralized)
                    {
                        return "SQL Compact";
                    }

                    return PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized");
                }
                catch (Exception ex)
                {
                    LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the highest ID in the given table; it is called right after an insert to learn
        /// the identity just assigned. On an empty table MAX yields NULL, the int cast throws, and
        /// -1 is returned after logging.
        /// </summary>
        public static int MaxId(string table)
        {
            int maxId = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "SELECT MAX(ID) from " + table;
                maxId = (int)DBHelper.ExecuteScalar(_connection, CommandType.Text, _commandText);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return maxId;
        }

        /// <summary>
        /// Replaces the whole list store with two fixed trees. "Groupe" gets one item per
        /// dictionary key, and under each key item a sub-list named after the key holds that key's
        /// values. "Catégorie" gets one item per category file, and under it a sub-list holds the
        /// file's CSV items. Every insert must report exactly one row, and each new ID comes from
        /// MaxId right after its insert. The first failed step returns false, leaving the rows
        /// inserted so far in place.
        /// </summary>
        public static bool AddListScan4U(Dictionary<string, List<string>> dictionary, FileInfo[] categoriesFiles)
        {
            try
            {
                // CleanDB empties all three tables first; if it reports a failure, no insert is
                // attempted.
                if (CleanDB())
                {
                    int idTheList;
                    int idNameList;
                    int idNameItem;


                    if (AddList("Groupe") == 1)
                    {
                        idNameList = MaxId("LIST");
                        foreach (var element in dictionary)
                        {
                            if (AddItem(element.Key) == 1)
                            {
                                idNameItem = MaxId("ITEM");
                                if (AddListItem(idNameItem, idNameList) == 1)
                                {
                                    // The sub-list's ID_PARENT is the item just added to Groupe,
                                    // which is what makes it the child of that key.
                                    if (AddList(element.Key, idNameItem) == 1)
                                    {
                                        idTheList = MaxId("LIST");
                                        foreach (var dicItem in element.Value)
                                        {
                                            if (AddItem(dicItem) == 1)
                                            {
                                                idNameItem = MaxId("ITEM");
                                                if (AddListItem(idNameItem, idTheList) != 1)
                                                {
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }

                    if (AddList("Catégorie") == 1)
                    {
                        idNameList = MaxId("LIST");
                        foreach (var categoryFile in categoriesFiles)
                        {
                            // The category is named after the file without its extension:
                            // Factures.csv gives Factures.
                            string categoryName = Path.GetFileNameWithoutExtension(categoryFile.Name);
                            if (AddItem(categoryName) == 1)
                            {
                                idNameItem = MaxId("ITEM");
                                if (AddListItem(idNameItem, idNameList) == 1)
                                {
                                    if (AddList(categoryName, idNameItem) == 1)
                                    {
                                        idTheList = MaxId("LIST");
                                        foreach (var csvItem in Utility.GetCsvItems(categoryFile.FullName))
                                        {
                                            if (AddItem(csvItem) == 1)
                                            {
                                                idNameItem = MaxId("ITEM");
                                                if (AddListItem(idNameItem, idTheList) != 1)
                                                {
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empties LIST_ITEM, LIST and ITEM in that order and stops at the first delete that
        /// reports -1. Returns true only when all three succeed. Links go first, so no LIST_ITEM
        /// row is left pointing at deleted lists or items between steps.
        /// </summary>
        static bool CleanDB()
        {
            bool isDbClean = false;
            try
            {
                if (DeleteListItems("LIST_ITEM") != -1
                    && DeleteListItems("LIST") != -1
                    && DeleteListItems("ITEM") != -1)
                {
                    isDbClean = true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            return isDbClean;
        }

        /// <summary>
        /// Deletes every row of the named table and returns the row count. That count is 0 for an
        /// empty table, so only -1 marks a failure.
        /// </summary>
        private static int DeleteListItems(string table)
        {
            int numberRowsDeleted = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "DELETE FROM " + table;
                numberRowsDeleted = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return numberRowsDeleted;
        }

        /// <summary>
        /// Replaces the list store with a single top-level list, "Type document", whose items are
        /// the given strings in order. Each item is linked right after insertion through
        /// MaxId("ITEM"), and a failed item insert or link returns false.
        /// </summary>
        public static bool AddListZalriRoToCloud(List<string> listToAdd)
        {
            try
            {
                if (CleanDB() && AddList("Type document") == 1)
                {
                    int idNameList = MaxId("LIST");

                    foreach (string element in listToAdd)
                    {
                        if (AddItem(element) == 1)
                        {
                            if (AddListItem(MaxId("ITEM"), idNameList) != 1)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the ID of a list containing the item, or -1. When the item has several links,
        /// the first row read wins.
        /// </summary>
        public static int GetIdParentList(int idItemToEdit)
        {
            int idNameList = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "SELECT ID_LIST FROM LIST_ITEM WHERE ID_ITEM =  " + idItemToEdit;
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                if (_dr.Read())
                {
                    idNameList = int.Parse(_dr[0].ToString());
                }
                _dr.Close();
                return idNameList;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return idNameList;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// True only for top-level lists that are not auto, because it checks membership in
        /// GetListsManuelAndSemiAuto's result.
        /// </summary>
        public static bool IsListWithoutParent(int idList)
        {
            return GetListsManuelAndSemiAuto().Exists(list => list.ID == idList);
        }

        /// <summary>
        /// Loads a list together with its auto-list settings. The SELECT puts PORT eighth (index
        /// 7), but the constructor takes it fourth as in GetListsAuto, so the indexes are passed as
        /// 0, 1, 2, 7, 3, 4, 5, 6, 8. Returns null when no row matches or on error.
        /// </summary>
        public static DBLIST GetListDetails(int id)
        {
            DBLIST list = null;
            _connection = DbConnection;
            try
            {
                _commandText = "Select ID,TITLE,SGBD,SERVER,DB,LOGIN,PASSWORD,PORT,REQUEST from  LIST WHERE ID = " + id;
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                if (_dr.Read())
                {
                    list = new DBLIST(int.Parse(_dr[0].ToString()), _dr[1].ToString(), _dr[2].ToString(), _dr[7].ToString(),
                        _dr[3].ToString(), _dr[4].ToString(), _dr[5].ToString(), _dr[6].ToString(), _dr[8].ToString());
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return list;
        }

        /// <summary>
        /// Renames an item by ID. Returns the affected rows, or -1 on error.
        /// </summary>
        public static int UpdateItem(int idItem, string nameItem)
        {
            int nombre = -1;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            _connection = DbConnection;
            try
            {
                _commandText =
                    "UPDATE ITEM SET NAME= @name WHERE ID= @idItem";
                parameters.Add("@name", nameItem);
                parameters.Add("@idItem", idItem);
                nombre = DBHelper.ExecuteNonQuery(_connection, CommandType.Text, _commandText, DataParameters(parameters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return nombre;

        }

        /// <summary>
        /// True when one of the list's items has a sub-list, that is, when some list's ID_PARENT is
        /// an item of this list. The subquery collects the IDs of lists containing such parent
        /// items, and the outer count checks whether the given list is among them.
        /// </summary>
        public static bool ListHasSublist(int idListToDelete)
        {
            int score = -1;
            _connection = DbConnection;
            try
            {

                _commandText = "SELECT count(*) from LIST where ID in (SELECT DISTINCT LIST_ITEM.ID_LIST FROM LIST INNER JOIN LIST_ITEM ON LIST.ID_PARENT = LIST_ITEM.ID_ITEM) and ID=" + idListToDelete;
                score = Convert.ToInt32(DBHelper.ExecuteScalar(_connection, CommandType.Text, _commandText)); // count(*) is Int64 on other servers
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return score > 0;
        }

        /// <summary>
        /// True when some list has this item as its ID_PARENT. A failure leaves score at -1, which
        /// reports false.
        /// </summary>
        public static bool ItemIsParentOfList(int idItemToDelete)
        {
            int score = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "SELECT count(*) from LIST WHERE ID_PARENT = " + idItemToDelete;
                score = Convert.ToInt32(DBHelper.ExecuteScalar(_connection, CommandType.Text, _commandText)); // count(*) is Int64 on other servers
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
            finally
            {
                _connection.Close();
            }
            return score > 0;
        }

        /// <summary>
        /// GetLists catches its own errors and returns an empty list, so a store that cannot be
        /// read also gives false here.
        /// </summary>
        public static bool VerifyListsExist()
        {
            try
            {
                return GetLists().Count > 0;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("VerifyListExist", typeof(LISTDB), ex);
            }
            return false;
        }

        /// <summary>
        /// Shows the error matching the mode of the last DatabaseType read: a connection message in
        /// centralized mode, or a message including the SDF path in local mode.
        /// </summary>
        public static void DisplayErrorMessage()
        {
            try
            {
                MessageBox.Show(_listeCentralized ?
                    I18n._("frmMain.msg.ConnexionListValidation") :
                    string.Format(I18n._("SolleLor.msg.DatabaseListsFailConnexion"), OBSConst.SDF_FILE_PATH),
                    I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
            }
        }

        /// <summary>
        /// Returns the ID of the first item with exactly this name, or -1. Names are not unique
        /// across lists, so with duplicates the first row read wins.
        /// </summary>
        public static int GetIdItem(string name)
        {
            int idItem = -1;
            _connection = DbConnection;
            try
            {
                _commandText = "SELECT ID FROM ITEM WHERE NAME =  '" + (name ?? string.Empty).Replace("'", "''") + "'";
                _dr = DBHelper.ExecuteReader(_connection, CommandType.Text, _commandText);
                if (_dr.Read())
                {
                    idItem = int.Parse(_dr[0].ToString());
                }
                _dr.Close();
                return idItem;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Empty, typeof(LISTDB), ex);
                return idItem;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Adds workflow index values that are not yet in their lists, then extends the sub-list
        /// tree below them; it does nothing unless the preference "AddItemToFixeDepthList" parses
        /// as true. itemToAdd carries the item of the previous level down the chain, so each value
        /// lands in a list below it. maxIdItem records whether that item was just created (its new
        /// ID) or already existed (-1).
        /// </summary>
        public static void AddItemToFixeDepthList(List<Index> indexes)
        {
            try
            {
                if (string.IsNullOrEmpty(PreferencesManager.GetValueOfAttribute("AddItemToFixeDepthList"))
                    || !Boolean.Parse(PreferencesManager.GetValueOfAttribute("AddItemToFixeDepthList")))
                {
                    return;
                }
                // Keeps "list" indexes with FIXED_DEPTH true, or with both FIXED_DEPTH and
                // INCLUDE_ALL_ITEM false; every other combination is skipped. Type and both
                // properties are compared case-insensitively.
                List<Index> myFixedListIndexes = indexes
                                .Where(myList => myList.Type.ToLower() == "list"
                                                 && ((myList.Properties["FIXED_DEPTH"].ToLower() == "true")
                                                     || (myList.Properties["FIXED_DEPTH"].ToLower() == "False".ToLower()
                                                  && myList.Properties["INCLUDE_ALL_ITEM"].ToLower() == "False".ToLower()))).ToList();

                foreach (Index currentFixedListIndex in myFixedListIndexes)
                {
                    
                    int maxIdItem = -1;
                    DBITEM itemToAdd = new DBITEM(-1, string.Empty);
                    var targetListNameOfCurrentFixedDepthIndex = currentFixedListIndex.Properties["LIST_NAME"];
                    // LIST_NAME holds the list ID as text and is parsed with int.Parse. An index
                    // without a value adds nothing at any level.
                    if (!string.IsNullOrEmpty(targetListNameOfCurrentFixedDepthIndex) && !string.IsNullOrEmpty(currentFixedListIndex.Value))
                    {
                        AddNewValueToList(int.Parse(targetListNameOfCurrentFixedDepthIndex), currentFixedListIndex.Value, ref itemToAdd, ref maxIdItem);

                        List<Index> subListsOrderedByLevel = GetSubListsOrderedByLevel(indexes, currentFixedListIndex.Name);

                        if (subListsOrderedByLevel != null)
                        {
                            foreach (Index subList in subListsOrderedByLevel)
                            {
                                // An empty level is skipped and itemToAdd keeps the last filled
                                // level's item, so the next filled level attaches below that item.
                                if (!string.IsNullOrEmpty(subList.Value))
                                {
                                    // -1 means the previous item already existed, so it may
                                    // already own a sub-list. If GetIdSubList finds one, the value
                                    // is matched or added there; otherwise a new sub-list is
                                    // created. Example: existing item France (ID 12) and value
                                    // Lyon, so GetIdSubList(12) returns France's child list and
                                    // Lyon is found or added in it.
                                    if (maxIdItem == -1)
                                    {
                                        var childListId = GetIdSubList(itemToAdd.ID);
                                        if (childListId != -1)
                                        {
                                            AddNewValueToList(childListId, subList.Value, ref itemToAdd, ref maxIdItem);
                                        }
                                        else
                                        {
                                            AddSubListWithValue(subList.Name, subList.Value, ref itemToAdd, ref maxIdItem);
                                        }
                                    }
                                    else
                                    {
                                        // The previous item was created in this run, so it has no
                                        // sub-list yet and one is created directly.
                                        AddSubListWithValue(subList.Name, subList.Value, ref itemToAdd, ref maxIdItem);
                                    }
                                }
                            }
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'ajout du nouvel éléments à la liste", typeof(LISTDB), ex);
            }
        }

        /// <summary>
        /// Checks that no filled level sits below an empty one. Returns true when the preference
        /// "AddItemToFixeDepthList" is off. Otherwise only "list" indexes with FIXED_DEPTH true are
        /// checked, and the first problem shows a message naming the empty level and returns false.
        /// Errors are logged and also give false.
        /// </summary>
        public static bool VerifyIfParentLevelIsEmpty(List<Index> indexes)
        {
            try
            {
                if (string.IsNullOrEmpty(PreferencesManager.GetValueOfAttribute("AddItemToFixeDepthList"))
                    || !Boolean.Parse(PreferencesManager.GetValueOfAttribute("AddItemToFixeDepthList")))
                {
                    return true;
                }

                List<Index> myListIndexes = indexes.Where(myList => myList.Type.ToLower() == "list" && myList.Properties["FIXED_DEPTH"].ToLower() == "true").ToList();
                bool isEmpty = false;
                foreach (Index myListIndex in myListIndexes)
                {
                    List<Index> subListsOrderedByLevel = GetSubListsOrderedByLevel(indexes, myListIndex.Name);
                    // An empty top value with any filled sub-level is reported against the list
                    // index itself.
                    if (string.IsNullOrEmpty(myListIndex.Value))
                    {
                        // GetSubListsOrderedByLevel returns null when no index is a sub-list index
                        // at all, and then there is no level below to check.
                        if (subListsOrderedByLevel != null && subListsOrderedByLevel.Any(t => !string.IsNullOrEmpty(t.Value)))
                        {
                            MessageBox.Show(string.Format(I18n._("LISTDB.VerifyEmptyparentValues.Msg"), myListIndex.Name));
                            return false;
                        }
                        continue;
                    }

                    // With no sub-levels there is nothing below to compare.
                    if (subListsOrderedByLevel == null || subListsOrderedByLevel.Count == 0)
                    {
                        continue;
                    }
                    // For each filled level i, scans backward from i - 1 for an empty level above
                    // it; the for loop leaves parentIndex at -1 when none is empty. Example with
                    // levels A="x", B="", C="y": at i = 2 the scan stops at parentIndex 1, isEmpty
                    // becomes true, and the message names B.
                    int i = 0;
                    int parentIndex = 0;
                    do
                    {
                        if (!string.IsNullOrEmpty(subListsOrderedByLevel[i].Value))
                        {
                            parentIndex = i - 1;
                            for (; parentIndex >= 0; parentIndex--)
                            {
                                if (parentIndex >= 0 && string.IsNullOrEmpty(subListsOrderedByLevel[parentIndex].Value))
                                {
                                    break;
                                }
                            }
                            if (parentIndex < i && parentIndex >= 0)
                            {
                                isEmpty = true;
                            }
                        }
                        i++;
                    } while (i <= subListsOrderedByLevel.Count - 1 && !isEmpty);

                    // isEmpty is set only when a gap was found, and the loop stops right then, so
                    // parentIndex still points at the empty level named in the message.
                    if (isEmpty)
                    {
                        MessageBox.Show(string.Format(I18n._("LISTDB.VerifyEmptyparentValues.Msg"), subListsOrderedByLevel[parentIndex].Name));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la vérification des niveaux", typeof(LISTDB), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds value to the list unless an item with the same trimmed, case-insensitive name
        /// exists. On insert, maxIdItem and dbItem become the new item's ID and value; on a match,
        /// maxIdItem becomes -1 and dbItem the existing item. If AddItem fails, both refs keep
        /// their previous values.
        /// </summary>
        private static void AddNewValueToList(int idList, string value, ref DBITEM dbItem, ref int maxIdItem)
        {
            try
            {
                List<DBITEM> myListItems = GetItemsOfList(idList);
                if (myListItems.Where(element => element.NAME.Trim().ToLower() == value.Trim().ToLower()).Count() <= 0)
                {
                    if (AddItem(value) == 1)
                    {
                        // The new item's ID is taken as the current maximum, which holds only if
                        // no other ITEM insert happened in between.
                        maxIdItem = MaxId("ITEM");
                        AddListItem(maxIdItem, idList);
                        dbItem = new DBITEM(maxIdItem, value);
                    }
                }
                else
                {
                    maxIdItem = -1;
                    dbItem = myListItems.Where(x => x.NAME.Trim().ToLower() == value.Trim().ToLower()).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'ajout du nouvel élément à la liste", typeof(LISTDB), ex);
            }
        }

        /// <summary>
        /// Collects the "SubListIndex" indexes whose PARENT_LIST_NAME equals listName and sorts
        /// them by LEVEL parsed as an integer. Returns null when no index of that type exists at
        /// all, and an empty list when some exist but none belong to listName; callers check both.
        /// If a LEVEL fails to parse, the error is logged and the unsorted list is returned.
        /// </summary>
        private static List<Index> GetSubListsOrderedByLevel(List<Index> allIndexes, string listName)
        {
            List<Index> subListsOrderedByLevel = null;
            try
            {
                foreach (var index in allIndexes)
                {
                    if (index.Type.ToLower() == "SubListIndex".ToLower())
                    {
                        if (subListsOrderedByLevel == null)
                        {
                            subListsOrderedByLevel = new List<Index>();
                        }
                        if (index.Properties["PARENT_LIST_NAME"] == listName)
                        {
                            subListsOrderedByLevel.Add(index);
                        }
                    }
                }
                if (subListsOrderedByLevel != null)
                {
                    subListsOrderedByLevel = subListsOrderedByLevel.OrderBy(x => int.Parse(x.Properties["LEVEL"])).ToList();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la récupération des sous niveau d'une liste donnée", typeof(LISTDB), ex);
            }
            return subListsOrderedByLevel;
        }

        /// <summary>
        /// Creates a new sub-list under dbItem holding value as its only item, then moves dbItem
        /// and maxIdItem to that item so the next level chains below it. The title takes a numeric
        /// suffix until no list has it: item Lyon and index Quartier try Lyon.Quartier, then
        /// Lyon.Quartier-1, Lyon.Quartier-2 and so on.
        /// </summary>
        private static void AddSubListWithValue(string name, string value, ref DBITEM dbItem, ref int maxIdItem)
        {
            string nameList = dbItem.NAME + "." + name;
            int i = 0;
            do
            {
                if (i > 0)
                {
                    nameList = dbItem.NAME + "." + name + "-" + i;
                }
                i++;
            } while (GetListByName(nameList) != null);
            int maxIdSubList;
            // AddList returns -1 only on error, so any other result lets the new list's ID be read
            // with MaxId("LIST"). If the item insert then fails, dbItem and maxIdItem stay
            // unchanged.
            if (AddList(nameList, dbItem.ID) != -1)
            {
                maxIdSubList = MaxId("LIST");
                if (AddItem(value) == 1)
                {
                    maxIdItem = MaxId("ITEM");
                    AddListItem(maxIdItem, maxIdSubList);
                    dbItem = new DBITEM(maxIdItem, value);
                }
            }
        }
    }
}
