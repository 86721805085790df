/*
 * Loads plugin assemblies from disk and reads their declared settings from the semantic plugins
 * XML file. Loading goes through loadPluginByFile, which creates an instance of a type named after
 * the file and sets its Name and File. The typed loaders cast that object and finish it, and the
 * loadAll methods run them on each file matching a name prefix. The XML readers walk the children
 * of the /Plugins root element and match a plugin by element name. Every method catches and logs
 * its own exceptions, then returns a fallback such as null, false, an empty string or a partial
 * list, so callers must test results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using OPI;

namespace DRADEZA
{
    public static class PluginAPI
    {
        public const string WORKFLOW_NAME_LENGHT = "WorkflowNameLenght";
        public static List<Index> ListIndex;
        public static DocumentQueue documentQueue;

        public static  string PLUGIN_OUTPUT_TYPE = "OutputType";

        public static Plugin PluginOutputOBPortal= null;

        public static Plugin PluginOutputWindows= null;

        public static Plugin PluginProcessingSQL= null;

        /// <summary>
        /// Resolves a plugin by bare assembly name inside the binaries folder. The path is
        /// BIN_FOLDER + Name + ".dll" with no separator added, so the folder constant must end with
        /// one: Name "OBSPluginInputLocalFolder" gives &lt;bin
        /// folder&gt;OBSPluginInputLocalFolder.dll.
        /// </summary>
        public static Plugin loadPluginByName(String Name)
        {
            try
            {
              FileInfo FI = new FileInfo(OBSConst.BIN_FOLDER + Name + ".dll");
              return loadPluginByFile(FI);
            }
            catch (Exception e)
            {
                // Reached mainly when the FileInfo constructor rejects the path; load failures are
                // already caught inside loadPluginByFile.
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Same as loadPluginByName but takes a complete path, so the assembly can be outside the
        /// binaries folder.
        /// </summary>
        public static Plugin loadPluginByFileFullName(String fileFullName)
        {
            try
            {
                FileInfo FI = new FileInfo(fileFullName);
                return loadPluginByFile(FI);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Returns null for a null file, for any file whose name contains "pstopdf" in any letter
        /// case, and on any exception; otherwise returns a new instance with Name and File set.
        /// </summary>
        public static Plugin loadPluginByFile(FileInfo file)
        {
            try
            {
                Plugin plugin = null;
                if (null != file)
                {
                    // The file name without extension serves as both namespace and class name of
                    // the type to create.
                    string name = Path.GetFileNameWithoutExtension(file.FullName);
                    //Pour l'instant je l'exclu, à remettre quand le ghostview sera codé en '.net'
                    if (!name.ToLower().Contains("pstopdf"))
                    {
                        // CreateInstanceFromAndUnwrap loads the assembly into the current
                        // AppDomain and creates the type whose full name is name.name through its
                        // parameterless constructor; for OBSPluginInputLocalFolder.dll that is
                        // OBSPluginInputLocalFolder.OBSPluginInputLocalFolder. A type that does
                        // not derive from Plugin fails the cast and ends in the catch below.
                        plugin = (Plugin)AppDomain.CurrentDomain.CreateInstanceFromAndUnwrap(file.FullName, name + "." + name);

                        // Name and File are assigned after construction, so the plugin's
                        // constructor cannot rely on them.
                        plugin.Name = name;
                        plugin.File = file;
                    }
                }
                return plugin;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Rebuilds a Plugin from an XML file through ObjectXMLSerializer&lt;Plugin&gt;; any
        /// failure is logged and gives null.
        /// </summary>
        public static Plugin LoadPluginFromXML(string fileName)
        {
            try
            {
                return ObjectXMLSerializer<Plugin>.Load(fileName);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Errors are only logged, so the caller gets no signal when the file was not written.
        /// </summary>
        public static void createXMLFromPlugin(Plugin plugin, String fileName)
        {
            try
            {
                ObjectXMLSerializer<Plugin>.Save(plugin, fileName);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
            }
        }

        /// <summary>
        /// Returns the names of the direct children of the /Plugins root of the semantic plugins
        /// file, in document order. On a missing or malformed file, or one whose root is not
        /// Plugins, the error is logged and an empty list is returned.
        /// </summary>
        public static List<string> LoadPlugins()
        {
            List<string> ListPlugins = new List<string>();
            try
            {
                XmlReader rdr = XmlReader.Create(OBSConst.SEMANTIC_PLUGINS_FILE);
                XmlDocument doc = new XmlDocument();
                //Charger le fichier XML contenant la liste des plugins
                doc.Load(rdr);

                // An absolute path can match at most the root element, so Item(0) is the root; if
                // the root is not named Plugins, Item(0) is null and the resulting
                // NullReferenceException goes to the catch.
                XmlNodeList items = doc.SelectNodes("/Plugins");
                for (int i = 0; i < items.Item(0).ChildNodes.Count; i++)
                {
                    ListPlugins.Add(items.Item(0).ChildNodes[i].Name);
                }

            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
            }
            return ListPlugins;
        }
        /// <summary>
        /// Returns the value of attribute on the first child of /Plugins whose element name equals
        /// pluginName (case-sensitive). Returns an empty string when no such child carries that
        /// attribute or the file cannot be read.
        /// </summary>
        public static string GetAttributeValue(string pluginName, string attribute)
        {
            try
            {
                XmlReader rdr = XmlReader.Create(OBSConst.SEMANTIC_PLUGINS_FILE);
                XmlDocument doc = new XmlDocument();
                //Charger le fichier XML contenant la liste des plugins
                doc.Load(rdr);

                XmlNodeList items = doc.SelectNodes("/Plugins");
                for (int i = 0; i < items.Item(0).ChildNodes.Count; i++)
                {
                    if (pluginName == items.Item(0).ChildNodes[i].Name)
                    {
                        try
                        {
                            // A missing attribute makes the indexer return null, so .Value throws.
                            // The empty catch swallows that and the loop goes on to later
                            // children, which only matters if the same name occurs more than once.
                            if (items.Item(0).ChildNodes[i].Attributes[attribute].Value != null)
                            {
                                return items.Item(0).ChildNodes[i].Attributes[attribute].Value.ToString();
                            }
                        }
                        catch { }

                    }
                }
                return "";
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
            }
            return "";
        }


        /// <summary>
        /// Copies the configurable, startable and group attributes of the element named after
        /// plugin.Name onto plugin. With pluginFather null, the element is searched among the
        /// children of /Plugins; otherwise among the children of
        /// /Plugins/&lt;pluginFather.Name&gt;, so child plugins are nested under their parent's
        /// element. Returns true only when the element is found and parsed. Returns false with
        /// plugin untouched when no child matches, and false with the defaults below on any error.
        /// </summary>
        public static bool GetPluginAttributes(Plugin pluginFather, ref Plugin plugin)
        {
            try
            {
                XmlReader rdr = XmlReader.Create(OBSConst.SEMANTIC_PLUGINS_FILE);

                XmlDocument doc = new XmlDocument();
                //Charger le fichier XML contenant la liste des plugins
                doc.Load(rdr);

                XmlNodeList items = null;
                if (pluginFather != null)
                {
                    items = doc.SelectNodes("/Plugins/" + pluginFather.Name);
                }
                else
                {
                    items = doc.SelectNodes("/Plugins");
                }

                for (int i = 0; i < items.Item(0).ChildNodes.Count; i++)
                {
                    if (plugin.Name == items.Item(0).ChildNodes[i].Name)
                    {
                        // Both attributes are required: Boolean.Parse accepts only "true" or
                        // "false" in any case. A missing attribute or any other value throws and
                        // sends control to the catch, which overwrites both flags with true.
                        plugin.IsConfigurable = Boolean.Parse(items.Item(0).ChildNodes[i].Attributes["configurable"].Value);
                        plugin.IsStartable = Boolean.Parse(items.Item(0).ChildNodes[i].Attributes["startable"].Value);
                        // Group is reset first, so a missing group attribute leaves an empty
                        // string rather than an earlier value.
                        plugin.Group = "";
                        try
                        {
                            if (items.Item(0).ChildNodes[i].Attributes["group"].Value != null)
                            {
                                plugin.Group = items.Item(0).ChildNodes[i].Attributes["group"].Value;
                            }
                        }
                        catch { }
                        return true;//sortir immédiatement
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing parent element (Item(0) null) or an unreadable
                // file, falls back to a configurable, startable plugin with no group.
                plugin.IsConfigurable = true;
                plugin.IsStartable = true;
                plugin.Group = "";
                LogFileManager.Error("", typeof(PluginAPI), e);
            }
            return false;
        }


        /// <summary>
        /// Loads an input plugin and builds its execution form. The name is the file name minus its
        /// last four characters, which assumes a ".dll" extension: "OBSPluginInputLocalFolder.dll"
        /// (29 characters) gives "OBSPluginInputLocalFolder".
        /// </summary>
        public static PluginInput loadInputPlugin(FileInfo file)
        {
            try
            {
                string name = file.Name.Substring(0, file.Name.Length - 4);
                // If loadPluginByFile returned null, the cast still succeeds and the
                // createExecutionUI call throws; if the object is another Plugin subclass, the
                // cast throws. Either way the catch logs the error and returns null.
                PluginInput input = (PluginInput)loadPluginByFile(file);
                // createExecutionUI runs before Name and File are reassigned, but loadPluginByFile
                // has already set them to the same values for .dll files.
                input.createExecutionUI();

                input.Name = name;
                input.File = file;

                return input;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Same sequence as loadInputPlugin for output plugins: cast, build the execution form,
        /// then set Name and File; any failure gives null.
        /// </summary>
        public static PluginOutput loadOutputPlugin(FileInfo file)
        {
            try
            {
                string name = file.Name.Substring(0, file.Name.Length - 4);
                PluginOutput sortie = (PluginOutput)loadPluginByFile(file);
                sortie.createExecutionUI();

                sortie.Name = name;
                sortie.File = file;

                return sortie;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Same sequence as loadInputPlugin for processing plugins, including the execution form.
        /// </summary>
        public static PluginProcessing loadProcessingPlugin(FileInfo file)
        {
            try
            {
                string name = file.Name.Substring(0, file.Name.Length - 4);
                PluginProcessing processing = (PluginProcessing)loadPluginByFile(file);
                processing.createExecutionUI();

                processing.Name = name;
                processing.File = file;

                return processing;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Unlike the other typed loaders, conversion plugins get no execution form here; only Name
        /// and File are set.
        /// </summary>
        public static PluginConversion loadConversionPlugin(FileInfo file)
        {
            try
            {
                string name = file.Name.Substring(0, file.Name.Length - 4);//Nom du plugin
                PluginConversion conversion = (PluginConversion)loadPluginByFile(file);
                conversion.Name = name;
                conversion.File = file;

                return conversion;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;

            }
        }

        /// <summary>
        /// Loads every OBSPluginInput*.dll in dir. A file that fails to load still adds a null
        /// entry, so callers must skip nulls; if dir cannot be listed, the whole result is null.
        /// </summary>
        public static List<PluginInput> loadAllInputPlugins(DirectoryInfo dir)
        {
            try
            {
                List<PluginInput> input = new List<PluginInput>();

                FileInfo[] ListePlugins = dir.GetFiles("OBSPluginInput*.dll");
                foreach (FileInfo file in ListePlugins)
                {
                    input.Add(loadInputPlugin(file));
                }
                return input;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }


        /// <summary>
        /// Same contract as loadAllInputPlugins, for files matching OBSPluginOutput*.dll.
        /// </summary>
        public static List<PluginOutput> loadAllOutputPlugins(DirectoryInfo dir)
        {
            try
            {
                List<PluginOutput> output = new List<PluginOutput>();
                FileInfo[] ListePlugins = dir.GetFiles("OBSPluginOutput*.dll");
                foreach (FileInfo file in ListePlugins)
                {
                    output.Add(loadOutputPlugin(file));
                }
                return output;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }


        /// <summary>
        /// Same contract as loadAllInputPlugins for OBSPluginProcessing*.dll, plus the assemblies
        /// named by OBSConst.AlveDex and OBSConst.VelvaTec. GetFiles with an exact name returns an
        /// empty array when that file is absent, so either one may be missing without error.
        /// </summary>
        public static List<PluginProcessing> loadAllProcessingPlugins(DirectoryInfo dir)
        {
            try
            {
                List<PluginProcessing> Processing = new List<PluginProcessing>();
                FileInfo[] ListePlugins = dir.GetFiles("OBSPluginProcessing*.dll");
                // The two splitting plugins are named without the prefix (OBSConst.AlveDex, OBSConst.VelvaTec).
                foreach (FileInfo file in ListePlugins.Concat(dir.GetFiles(OBSConst.AlveDex + ".dll")).Concat(dir.GetFiles(OBSConst.VelvaTec + ".dll")))
                {
                    Processing.Add(loadProcessingPlugin(file));
                }
                return Processing;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }


        public static List<PluginConversion> loadAllConversionPlugins(DirectoryInfo dir)
        {
            try
            {
                List<PluginConversion> Conversion = new List<PluginConversion>();
                FileInfo[] ListePlugins = dir.GetFiles("OBSPluginConversion*.dll");
                foreach (FileInfo file in ListePlugins)
                {
                    // Files whose name contains "pstopdf" are filtered out here, so they add no
                    // entry, whereas loading them would only have added a null.
                    if (!(file.Name.ToLower().Contains("pstopdf")))
                        Conversion.Add(loadConversionPlugin(file));
                }

                return Conversion;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }



        /// <summary>
        /// Only the OBSPlugin*.dll name pattern is checked; no assembly is loaded.
        /// </summary>
        public static List<FileInfo> getAllPlugins(DirectoryInfo dir)
        {
            try
            {
                List<FileInfo> listePlugins = new List<FileInfo>();

                FileInfo[] listeFichiers = dir.GetFiles("OBSPlugin*.dll");
                foreach (FileInfo file in listeFichiers)
                {
                    listePlugins.Add(file);
                }

                return listePlugins;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Returns every .dll in dir, plugin or not, without loading it.
        /// </summary>
        public static List<FileInfo> getAllDllFiles(DirectoryInfo dir)
        {
            try
            {
                List<FileInfo> listePlugins = new List<FileInfo>();

                FileInfo[] listeFichiers = dir.GetFiles("*.dll");
                foreach (FileInfo file in listeFichiers)
                {
                    listePlugins.Add(file);
                }

                return listePlugins;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return null;
            }
        }

        /// <summary>
        /// Returns true for plugins that are not administrable. For an administrable plugin it
        /// checks SETTINGS_FOLDER + Name + a backslash. If that folder does not exist, it is
        /// created and false is returned, so the first call both prepares the folder and reports
        /// that the plugin is not administered. Otherwise true means at least one *.setting file is
        /// present. Any error, including a null plugin, gives false.
        /// </summary>
        public static bool isAdministrated(Plugin plugin)
        {
            try
            {
                if (plugin.isAdministrable)
                {
                    string folderName = OBSConst.SETTINGS_FOLDER + plugin.Name + "\\";
                    if (!Directory.Exists(folderName))
                    {
                        Directory.CreateDirectory(folderName);
                        return false;
                    }
                    else
                    {
                        return Directory.GetFiles(OBSConst.SETTINGS_FOLDER + plugin.Name + "\\", "*.setting").Length != 0;
                    }
                }
                else
                    return true;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return false;
            }
        }
    }
}
