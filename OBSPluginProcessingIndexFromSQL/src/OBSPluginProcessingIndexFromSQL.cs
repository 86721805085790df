/*
 * Fills each document index of type IndexFromSql with the first cell returned by a SQL query
 * configured for the document's model. The host calls configure to encrypt stored passwords, and
 * createAdminUI or FillAdminUI to build the admin form, whose validate button rechecks the portal
 * output plugin. start(ref DocumentQueue) processes the documents. For each such index,
 * GetIndexParameters picks a configuration, ReplaceValueOnRequest substitutes <<Name>>
 * placeholders with the same document's index values, and getValue runs the query. Documents are
 * drained from the queue, rebuilt and re-enqueued in their original order.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using OPI;
using DRADEZA;
using System.Data;
using System.Reflection;
using OBSPluginProcessingIndexFromSQL.Properties;
using System.Linq;
using GenericSql;
namespace OBSPluginProcessingIndexFromSQL
{
    public class OBSPluginProcessingIndexFromSQL : PluginProcessing
    {
        /// <summary>
        /// Interface graphique pour gérer les index sql
        /// </summary>
        private frmListIndex frmListIndex;
        /// <summary>
        /// Sets the identity and licensing fields read by the host, and the plugin starts
        /// unconfigured. FriendlyName is also the PluginProducer tag that configure,
        /// ValidateObsPluginOutputObPortal and start use to filter indexes. Changing it stops those
        /// filters from matching indexes saved under the old name.
        /// </summary>
        public OBSPluginProcessingIndexFromSQL()
        {
            Config = new XmlSerializableDictionary<string, string>();
            IsConfigured = false;
            isAdministrable = false;
            isFree = false;
            FriendlyName = "Index From SQL";
            OBS_ProductID = 27;
            // The product name is the assembly name, which getLastModificationDate also uses to
            // find the DLL.
            OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;            
            OBS_ProductMajorVersion = 5;
            OBS_ProductMinorVersion = 0;
            OBS_ProductBuildVersion = 0;
            OBS_ProductEncryptionKey = "PRODUCT_ENCRYPTION_KEY_PLACEHOLDER";
            OBS_ProductPersistenceKey = "{AD675D6C-2CEB-4D8A-B229-55F9BB941FC7}";
        }

        /// <summary>
        /// Cette méthode permet de récupérer le nom et la description de l'index
        /// </summary>
        /// <returns></returns>
        public override string getInfo()
        {
            return I18n._("OBSPluginProcessingIndexFromSQL.PluginInfo");
        }

        /// <summary>
        /// Cette méthode permet de récupérer la version de l'index pro
        /// </summary>
        /// <returns></returns>
        public override string getVersion()
        {
            // Joins the three version fields with dots, giving 5.0.0 with the values set in the
            // constructor.
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        /// <summary>
        /// Cette méthode permet de récupérer la date de dernière modification de l'index
        /// </summary>
        /// <returns></returns>
        public override string getLastModificationDate()
        {
            // Takes the date from this plugin's DLL in the host bin folder, so the file must be
            // deployed there under the executing assembly's name.
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name + ".dll"));
        }

        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            // Always returns an empty dictionary, so this plugin exposes no extra information.
            return new XmlSerializableDictionary<string, string>();
        }

        public override bool isAdministrated()
        {
            // Any failure in the host check is logged and reported as not administrated rather
            // than thrown.
            try
            {
                return PluginAPI.isAdministrated(this);
            }
            catch (Exception e)
            {
                LogFileManager.Error("isAdministrated", this.GetType(), e);
                return false;
            }
        }

        public override bool configure()
        {
            // Nouveauté v4.10.0
            // Modification du comportement du chiffrement du mot de pass
            foreach (var index in PluginAPI.ListIndex)
            {
                if (index.PluginProducer == FriendlyName)
                {
                    foreach (IndexSQL indexe in index.Configurations)
                    {
                        var pwd = indexe.Password;
                        indexe.Password = !string.IsNullOrEmpty(pwd) && !Utility.IsPwdCrypted(pwd) ? Utility.EncryptString(pwd) : pwd;
                    }
                }
            }
            return true;
        }

        public override void finalizePlugin(params object[] ParamCollection)
        {
        }

        public override void FillAdminUI()
        {
            // Builds the form only once, and later calls keep the existing AdminUI.
            if (AdminUI == null)
            {
                createAdminUI();
            }
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            ValidateObsPluginOutputObPortal();
        } 

        public override void ValidateObsPluginOutputObPortal()
        {
            try
            {
                // The portal plugin is matched by its full type name, not by type. The check only
                // runs when that plugin has at least one output.
                Plugin plugin = PluginAPI.PluginOutputOBPortal;
                if (plugin != null && plugin.GetType().FullName == "OBSPluginOutputOBPortal.OBSPluginOutputOBPortal" /* by name: a plugin does not reference another plugin */ && plugin.Outputs != null && plugin.Outputs.Any())
                {
                    foreach (PortalOutput output in plugin.Outputs)
                    {
                        List<Index> lstOfMappedIndexFromSql = output.Indexes.FindAll(index => index.PluginProducer == FriendlyName);
                        var listIndextFromSql = PluginAPI.ListIndex.FindAll(index => index.PluginProducer == FriendlyName);
                        // An output is valid only when this plugin has at least one index, every
                        // one of them is mapped in the output by name, and the counts are equal.
                        // Example: indexes A and B with the output mapping A and B gives true.
                        // Mapping only A gives false, and so does mapping A, B and a second A,
                        // which fails the count test. With no indexes at all, every output is
                        // invalid.
                        var verif = listIndextFromSql.Any() && listIndextFromSql.All(y => lstOfMappedIndexFromSql.Any(z => z.Name == y.Name)) && listIndextFromSql.Count() == lstOfMappedIndexFromSql.Count();
                        output.IsValide = verif;
                    }
                    // One invalid output marks the whole portal plugin unconfigured, and nothing
                    // here sets the flag back to true.
                    if (plugin.Outputs.Any(o => o.IsValide == false))
                    {
                        plugin.IsConfigured = false;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so outputs handled before the failure keep
                // their new IsValide value.
                LogFileManager.Error("Une erreur est survenue lors de la validation du plugin portal", this.GetType(), e);
            }
        }

        public override void ValidateObsPluginOutputWindows()
        {
        }

        public override void createInfoUI()
        {

        }

        public override void createAdminUI()
        {
            // The form gets FriendlyName and a back reference to this plugin. The click handler is
            // attached only here, so the form's validate button triggers the portal check only
            // when the form is built by this method.
            AdminUI = new frmListIndex(FriendlyName);
            frmListIndex = (frmListIndex)AdminUI;
            frmListIndex.btnValider.Click += new EventHandler(btnValider_Click);
            frmListIndex.OBSPluginProcessingIndexFromSql = this;
        }

        public override void createExecutionUI()
        {

        }

        public override void start()
        {
        }

        /// <summary>
        /// Cette méthode va récupérer les configurations sql de l'index à traiter ou 
        /// les configurations par défaut
        /// </summary>
        /// <param name="documentQueue"></param>
        public override void start(ref DocumentQueue documentQueue)
        {
            // Copies the queue, then empties it with one Dequeue per original item, so the same
            // queue can be refilled with processed documents in their original order.
            List<Document> lstDoc = new List<Document>();
            foreach (var doc in documentQueue.Queue)
            {
                lstDoc.Add(doc);
            }

            for (int i = documentQueue.Queue.Count; i > 0; i--)
            {
                documentQueue.Queue.Dequeue();
            }
            foreach (var d in lstDoc)
            {
                // Each document is processed as a new Document built from the queued one, and only
                // that new Document is enqueued.
                Document document = new Document(d);
                for (int i = 0; i < document.Indexes.Count; i++)
                {
                    // Only IndexFromSql indexes are computed, and all others pass through
                    // unchanged. Indexes are filled in list order, so a query can use values of
                    // indexes placed before it, including ones computed just before in this loop.
                    if (document.Indexes[i].Type == "IndexFromSql")
                    {
                        IndexSQL index = this.GetIndexParameters(document.Indexes[i], document.IdLadModel);
                        string value = string.Empty;
                        // The query runs only when every placeholder was replaced. Otherwise,
                        // including when no configuration was found and the null index makes
                        // ReplaceValueOnRequest fail, the value stays empty.
                        if (this.ReplaceValueOnRequest(ref index, document))
                        {
                            this.getValue(ref value, index);
                        }

                        // The value is always overwritten, so a previous value becomes an empty
                        // string when the query is skipped or fails.
                        document.Indexes[i].Value = value;
                        // An empty result on a mandatory index marks the whole document ignored
                        // with an empty error message. The document is still re-enqueued below.
                        if (string.IsNullOrEmpty(document.Indexes[i].Value) && document.Indexes[i].IsMandatory)
                        {
                            LogFileManager.Info("Valeur de l'index " + document.Indexes[i].Name + " est vide", this.GetType(), null);
                            document.IsIgnored = true;
                            document.MSQErrorMsg = "";
                        }
                    }
                }

                // Rebuilds every index as a plain Index through its copy constructor before the
                // document goes back on the queue.
                List<Index> ListOfDocumentIndex = new List<Index>();
                for (int i = 0; i < document.Indexes.Count; i++)
                {
                    Index idxPro = new Index(document.Indexes[i]);

                    ListOfDocumentIndex.Add(idxPro);
                }
                document.Indexes = ListOfDocumentIndex;
                documentQueue.Queue.Enqueue(document);
            }
        }
        private void getValue(ref string value, IndexSQL indexSql)
        {
            // Builds a provider and connection string for the configured database type, runs the
            // query and keeps only the first column of the first row as text. Every failure is
            // logged and leaves value unchanged, which start has set to empty.
            GenericSql.DataAccessConfig.Initialize();

            string strConn = null;
            Provider provider = null;
            try
            {
                // Empty passwords are passed through without decryption.
                var PasswordDeCrypted = !string.IsNullOrEmpty(indexSql.Password) ? Utility.DecryptString(indexSql.Password) : indexSql.Password; // Décrypter le mot de passe lors de l'établissement de la connexion à la source de données.
                switch (indexSql.sgbd)
                {
                    case "MySQL":
                        strConn = "DRIVER={MySQL ODBC 3.51 Driver};" + string.Format(" SERVER={0}; PORT={1}; DATABASE={2}; USER={3}; PASSWORD={4}; OPTION=0;", indexSql.Serveur, indexSql.Port, indexSql.BD, indexSql.Login, PasswordDeCrypted);
                        provider = GenericSql.DataAccessConfig.Providers["Talvotix.Default.Odbc"];
                        break;
                    case "SQLServer":
                        strConn = string.Format("Server={0};User ID={1};Password={2};database={3};Persist Security Info=true", indexSql.Serveur, indexSql.Login, PasswordDeCrypted, indexSql.BD);
                        provider = GenericSql.DataAccessConfig.Providers["Talvotix.Default.SqlServer"];
                        break;
                    // For a compact database, Serveur holds the data source. The password part is
                    // added only when a password is stored.
                    case "CompactSQL":
                        //15/03/2018 - Implémentation connexion sqlServer cypacte avec/sans mot passe
                        if (string.IsNullOrEmpty(indexSql.Password))
                            strConn = "Data Source=" + indexSql.Serveur + ";Persist Security Info=False;";
                        else
                            strConn = string.Format("Data Source=" + indexSql.Serveur + ";Password ={0};Persist Security Info=False;", PasswordDeCrypted); // Décrypter le mot de passe lors de l'établissement de la connexion à la source de données.
                        provider = GenericSql.DataAccessConfig.Providers["Talvotix.Default.SqlCompact"];
                        break;
                    case "ODBC":
                        // IndexSQL builds the ODBC connection string itself.
                        strConn = indexSql.GetOdbcConnectionString(true);
                        provider = GenericSql.DataAccessConfig.Providers["Talvotix.Default.Odbc"];
                        break;
                    // Any other sgbd value leaves both the provider and the connection string
                    // null.
                    default:
                        break;
                }

                DBHelper db = new DBHelper(provider);
                using (IDbConnection conn = GenericSql.ConnectionFactory.CreateConnection(provider, strConn))
                {
                    LogFileManager.Info("Requete sql : " + indexSql.Requete, this.GetType(), null);
                    DataSet ds = db.ExecuteDataset(conn, CommandType.Text, indexSql.Requete);
                    try
                    {
                        // A result with no table or no row throws here and is caught by the inner
                        // handler. A DBNull cell gives an empty string.
                        value = ds.Tables[0].Rows[0][0].ToString();
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", this.GetType(), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Turns each &lt;&lt;Name&gt;&gt; placeholder into the value of the document index called
        /// Name, with single quotes doubled. Example: index Client holds O'Neil and the query ends
        /// c='&lt;&lt;Client&gt;&gt;'. The first replace gives c='#Client&gt;&gt;', splitting on #
        /// yields the piece Client&gt;&gt;' whose text before &gt;&gt; is Client, and the final
        /// replace gives c='O''Neil'. Returns false when a name has no index or anything throws.
        /// The query is modified in place either way.
        /// </summary>
        private bool ReplaceValueOnRequest(ref IndexSQL indexSql, Document doc)
        {
            bool ok = true;
            try
            {
                LogFileManager.Info("Requete SQL à exécuter: " + indexSql.Requete, this.GetType(), null);
                indexSql.Requete = indexSql.Requete.Replace("<<", "#").Trim();

                var lstParam = indexSql.Requete.Split('#');
                List<string> lstIndexName = new List<string>();
                for (int i = 0; i < lstParam.Length; i++)
                {
                    if (lstParam[i].Contains(">>"))
                    {
                        // Keeps the text before the first >>, so the piece B>>x gives the name B.
                        // A piece with no >> is ignored.
                        lstIndexName.Add(lstParam[i].Remove(lstParam[i].IndexOf(">>")));
                    }
                }

                foreach (string indexName in lstIndexName)
                {
                    // Names are matched exactly, case included, and the first index with that name
                    // wins. A null value is inserted as an empty string.
                    Index idx = doc.Indexes.Find(idx1 => idx1.Name.Equals(indexName));
                    if (idx != null)
                    {
                        indexSql.Requete = indexSql.Requete.Replace("#" + indexName + ">>", (idx.Value ?? string.Empty).Replace("'", "''"));
                    }
                    else
                    {
                        LogFileManager.Info("L'index " + indexName + " n'existe plus. Veuilez mettre à jour votre requete sql ", this.GetType(), null);
                        ok = false;
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("Une erreur est survenue lors du remplacement des valeurs des index dans la requete SQL", this.GetType(), e);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Picks the configuration whose IdModel equals the document's model id, falling back to
        /// one with an empty IdModel as the default. Returns null when neither exists or when the
        /// lookup throws.
        /// </summary>
        private IndexSQL GetIndexParameters(Index index, string idLadModel)
        {
            IndexSQL indexSql = null;
            try
            {
                IndexSQL indexsql = index.Configurations.FirstOrDefault(i => i.IdModel == idLadModel);
                if (indexsql == null)
                {
                    indexsql = index.Configurations.FirstOrDefault(i => i.IdModel == string.Empty);
                }

                if (indexsql != null)
                {
                    // The result is a new IndexSQL built from the chosen configuration and named
                    // after the index.
                    indexSql = new IndexSQL(indexsql);
                    indexSql.indexName = index.Name;
                }

            }
            catch (Exception e)
            {
                LogFileManager.Error("Une erreur est survenue lors de la recuperation de la configuration SQL de l'index ", this.GetType(), e);
            }
            return indexSql;
        }
        public override void stop()
        {

        }

        public override void afterActivation()
        {

        }

        public override void afterDesactivation()
        {

        }

        /// <summary>
        /// Cette méthode permet de récupérer les types parents d'un index pro
        /// </summary>
        /// <returns></returns>
        public override List<string> getInputTypes()
        {
            return new List<string>();
        }

        /// <summary>
        /// Cette méthode permet de récupérer les types enfants d'un index pro
        /// </summary>
        /// <returns></returns>
        public override List<string> getOutputTypes()
        {
            return new List<string>();
        }

        /// <summary>
        /// Methode pour localiser un index moteur au niveau du plugin OBSPluginProcessingIndexFromSQL
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Index getIndexPro(Index index)
        {
            try
            {
                // Maps the index to a text index under another producer. It keeps the name, value
                // and mandatory flag and adds a fixed LENGHT property of 500. Any failure yields
                // an empty Index.
                return new Index
                {
                    Name = index.Name,
                    PluginProducer = "OBSPLUGINPROCESSINGINDEXMANAGERPRO",
                    Value = index.Value,
                    IsMandatory = index.IsMandatory,
                    Type = "text",
                    Properties = new XmlSerializableDictionary<string, string>
                                    {
                                        {"LENGHT","500"}
                                    }
                };
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
            return new Index();
        }

        /// <summary>
        /// Cette méthode permet de définir les paramètres d'entrées de l'index pro
        /// </summary>
        /// <param name="liste"></param>
        public override void setInputTypes(List<string> liste)
        {

        }

        /// <summary>
        /// Cette méthode permet de définir les paramètres de sortie de l'index pro
        /// </summary>
        /// <param name="liste"></param>
        public override void setOutputTypes(List<string> liste)
        {

        }

    }
}
