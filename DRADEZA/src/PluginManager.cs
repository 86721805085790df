/*
 * Builds the process-wide plugin registries. init loads plugins through PluginAPI and files each
 * one under its kind (input, output, processing or conversion) and in the combined Plugins map,
 * all keyed by plugin Name, then splits them into free and not-free maps. Express mode loads a
 * fixed list of nine named assemblies and treats all of them as free; otherwise every assembly
 * matching the kind prefixes is loaded and a few names are marked free. AddPortalType adds to the
 * maps that init creates, so init has to run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OPI;


namespace DRADEZA
{
    /// <summary>
    /// La classe PluginManager permet de gérer la liste des plugins sous
    /// forme de tableaux associatifs (dictionary) avec en clé
    /// le nom passé en propriéte des plugins :
    /// Name
    /// </summary>
	public static class PluginManager
    {
        /// <summary>
        /// A plugin appears in its kind map and in Plugins under the same key, and Dictionary.Add
        /// throws for a second plugin with an existing name.
        /// </summary>
        public static Dictionary<string, PluginInput> PluginsInput;
        public static Dictionary<string, PluginOutput> PluginsOutput;
        public static Dictionary<string, PluginProcessing> PluginsProcessing;
        public static Dictionary<string, PluginConversion> PluginsConversion;
        /// <summary>
        /// PluginsFree and PluginsNotFree split Plugins by isFree after loading; in express mode
        /// PluginsNotFree stays empty.
        /// </summary>
        public static Dictionary<string, Plugin> PluginsFree;
        public static Dictionary<string, Plugin> PluginsNotFree;
        
        public static Dictionary<string, Plugin> Plugins;

        /// <summary>
        /// La méthode init est une méthode statique qui permet d'initialiser
        /// la liste des plugins avec les plugins utilisés
        /// </summary>
		public static void init(bool OBS_isOBSXpress, bool OBS_IsFentaVikVisible)
        {
            try
            {
                // All seven maps are replaced on each call, so a repeated init drops every
                // previously loaded instance.
                PluginsInput = new Dictionary<string, PluginInput>();
                PluginsOutput = new Dictionary<string, PluginOutput>();
                PluginsProcessing = new Dictionary<string, PluginProcessing>();
                PluginsConversion = new Dictionary<string, PluginConversion>();
                Plugins = new Dictionary<string, Plugin>();

                PluginsFree = new Dictionary<string, Plugin>();
                PluginsNotFree = new Dictionary<string, Plugin>();

                DirectoryInfo dir = new DirectoryInfo(OBSConst.BIN_FOLDER);

                // If the binaries folder is absent, nothing is loaded, every map stays empty and
                // nothing is logged.
                if (dir.Exists)
                {
                    // Each path is built from dir's string form plus a file name, so BIN_FOLDER
                    // must end with a separator. A null load result makes the following .Name
                    // access throw; the outer catch logs it and init stops, keeping only the
                    // plugins added so far.
                    if (OBS_isOBSXpress)
                    {
                        //Ajout du plugin Input LocalFolder
                        PluginInput pInput = PluginAPI.loadInputPlugin(new FileInfo(dir + "OBSPluginInputLocalFolder.dll"));
                        PluginsInput.Add(pInput.Name, pInput);
                        Plugins.Add(pInput.Name, pInput);

                        //Ajout du plugin Process IndexManagerPro
                        PluginProcessing pModifIndex = PluginAPI.loadProcessingPlugin(new FileInfo(dir + "OBSPluginProcessingIndexManagerPro.dll"));
                        PluginsProcessing.Add(pModifIndex.Name, pModifIndex);
                        Plugins.Add(pModifIndex.Name, pModifIndex);

                        /*Ajout des plugins de conversion*/
                        PluginConversion pConversion = PluginAPI.loadConversionPlugin(new FileInfo(dir + "OBSPluginConversionPDFAConversion.dll"));
                        PluginsConversion.Add(pConversion.Name, pConversion);
                        Plugins.Add(pConversion.Name, pConversion);

                        pConversion = PluginAPI.loadConversionPlugin(new FileInfo(dir + "OBSPluginConversionTIFFtoPDF.dll"));
                        PluginsConversion.Add(pConversion.Name, pConversion);
                        Plugins.Add(pConversion.Name, pConversion);

                        pConversion = PluginAPI.loadConversionPlugin(new FileInfo(dir + "OBSPluginConversionWordConversion.dll"));
                        PluginsConversion.Add(pConversion.Name, pConversion);
                        Plugins.Add(pConversion.Name, pConversion);

                        pConversion = PluginAPI.loadConversionPlugin(new FileInfo(dir + "OBSPluginConversionExcelConversion.dll"));
                        PluginsConversion.Add(pConversion.Name, pConversion);
                        Plugins.Add(pConversion.Name, pConversion);


                        /*Ajout des plugins Output*/
                        //Folder Renaming
                        PluginOutput pSortie = PluginAPI.loadOutputPlugin(new FileInfo(dir + "OBSPluginOutputFolderNaming.dll"));
                        PluginsOutput.Add(pSortie.Name, pSortie);
                        Plugins.Add(pSortie.Name, pSortie);

                        //Document Renaming
                        pSortie = PluginAPI.loadOutputPlugin(new FileInfo(dir + "OBSPluginOutputDocumentNaming.dll"));
                        PluginsOutput.Add(pSortie.Name, pSortie);
                        Plugins.Add(pSortie.Name, pSortie);

                        //Windows Folder
                        pSortie = PluginAPI.loadOutputPlugin(new FileInfo(dir + "OBSPluginOutputWindowsFolder.dll"));
                        PluginsOutput.Add(pSortie.Name, pSortie);
                        Plugins.Add(pSortie.Name, pSortie);

                        // In express mode every loaded plugin goes into PluginsFree, whatever its
                        // isFree flag says.
                        foreach (Plugin p in Plugins.Values)
                        {
                            if(p!=null)
                                PluginsFree.Add(p.Name, p);
                        }

                    }
                    else
                    {
                        // The non-express order is conversion, input, output, then processing. A
                        // duplicate Name in any kind throws from Add, and the outer catch skips
                        // everything after it; a null list from an unreadable folder makes the
                        // foreach throw to the same catch.
                        List<PluginConversion> pListConversion = PluginAPI.loadAllConversionPlugins(dir);
                        foreach (PluginConversion p in pListConversion)
                        {
                            // Null entries from failed loads are skipped, so one bad assembly does
                            // not stop the others.
                            if (p != null)
                            {
                                PluginsConversion.Add(p.Name, p);
                                Plugins.Add(p.Name, p);

                                // isFree is set after Add, but the maps hold references, so the
                                // flag still counts in the free split below.
                                if (p.Name == OBSConst.ObsPluginConversionPdfa || p.Name == OBSConst.ObsPluginConversionWord
                                    || p.Name == OBSConst.ObsPluginConversionExcel)
                                {
                                    p.isFree = true;
                                }
                                LogFileManager.Info(string.Format("Plugin Conversion {0} is loaded", p.Name), typeof(PluginManager), null);
                            }
                        }

                        List<PluginInput> pListInput = PluginAPI.loadAllInputPlugins(dir);
                        foreach (PluginInput p in pListInput)
                        {
                            if (p != null)
                            {
                                PluginsInput.Add(p.Name, p);
                                Plugins.Add(p.Name, p);
                                LogFileManager.Info(string.Format("Plugin Input {0} is loaded", p.Name), typeof(PluginManager), null);
                            }
                        }

                        List<PluginOutput> pListOutput = PluginAPI.loadAllOutputPlugins(dir);
                        foreach (PluginOutput p in pListOutput)
                        {
                            if (p != null)
                            {
                                // The FentaVik output is the only one gated by
                                // OBS_IsFentaVikVisible; when that flag is false it is loaded but
                                // not registered.
                                if (!p.Name.Equals(OBSConst.ObsPluginOutputFentaVik))
                                {
                                    //to set a Plugin free
                                    if (p.Name == OBSConst.ObsPluginOutputWindowsFolder ||
                                        p.Name == OBSConst.ObsPluginOutputFtp)
                                    {
                                        p.isFree = true;
                                    }
                                    PluginsOutput.Add(p.Name, p);
                                    Plugins.Add(p.Name, p);
                                    LogFileManager.Info(string.Format("Plugin Output {0} is loaded", p.Name), typeof(PluginManager), null);
                                }
                                else
                                {
                                    if (OBS_IsFentaVikVisible)
                                    {
                                        PluginsOutput.Add(p.Name, p);
                                        Plugins.Add(p.Name, p);
                                        LogFileManager.Info(string.Format("Plugin Output {0} is loaded", p.Name), typeof(PluginManager), null);
                                    }
                                }
                            }
                        }

                        List<PluginProcessing> pListProcessing = PluginAPI.loadAllProcessingPlugins(dir);
                        foreach (PluginProcessing p in pListProcessing)
                        {
                            if (p != null)
                            {
                                if (p.Name == OBSConst.ObsPluginProcessingIndexFromSql)
                                {
                                    p.isFree = true;
                                }
                                PluginsProcessing.Add(p.Name, p);
                                Plugins.Add(p.Name, p);
                                LogFileManager.Info(string.Format("Plugin Processing {0} is loaded", p.Name), typeof(PluginManager), null);
                            }
                        }

                        // Each non-null plugin ends up in exactly one of PluginsFree or
                        // PluginsNotFree, according to isFree at this point.
                        foreach(Plugin p in Plugins.Values)
                        {
                            if(p!=null)
                            {
                                if(p.isFree)
                                    PluginsFree.Add(p.Name, p);
                                if (!p.isFree)
                                    PluginsNotFree.Add(p.Name, p);
                            }
                        }
                    }//if(OBS_isOBSXpress) else
                }//if(dir.Exists)
            }
            catch (Exception e)
            {
                // Logged with an empty message; the maps keep whatever was added before the
                // failure.
                LogFileManager.Error("", typeof(PluginManager), e);
            }
        }//fin de init
		/// <summary>
		/// Ajoute les types de portail
		/// </summary>
		public static void AddPortalType()
		{
			// Reloads every output assembly from the binaries folder as fresh instances and keeps
			// only the two OBPortal outputs; the other instances are discarded. If the folder
			// cannot be listed, loadAllOutputPlugins returns null, and the foreach throws to the
			// caller because this loop is outside any try.
			List<PluginOutput> pListOutput = PluginAPI.loadAllOutputPlugins(new DirectoryInfo(OBSConst.BIN_FOLDER));
			foreach (PluginOutput p in pListOutput)
			{
				if (null != p)
				{
					if (p.Name.Equals(OBSConst.OBSPluginOutputOBPortal)||p.Name.Equals(OBSConst.OBSPluginOutputOBPortalV4))
					{
						try
						{
							// In non-express mode, init has already registered every output except
							// FentaVik, so a portal plugin is already present unless init ran in
							// express mode. Add then throws ArgumentException, which is logged,
							// and the new instance is dropped. If the key exists only in Plugins,
							// the plugin ends up in PluginsOutput but not in Plugins. Null maps
							// (init not run) also throw and are caught here.
							PluginsOutput.Add(p.Name, p);
							Plugins.Add(p.Name, p);
                            LogFileManager.Info(string.Format("Plugin Output {0} is loaded", p.Name), typeof(PluginManager), null);
						}
						catch (Exception ex)
						{
							LogFileManager.Error("suppression du clé existante", typeof(PluginManager), ex);	
						}
					}
				}					
			}							
		}//fin de Adduserportaltype


    }
}
