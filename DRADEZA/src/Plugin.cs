using OPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DRADEZA
{
    /// <summary>
    /// Classe contenant les informations d'un plugin
    /// </summary>
    public abstract class Plugin
    {
        //Variables
        public string Name;
        public string FriendlyName;
        public string State;
        /// <summary>
        /// Configuration key/value pairs kept in a dictionary type that can be written to XML with
        /// the rest of the plugin.
        /// </summary>
        public XmlSerializableDictionary<string, string> Config;
        public List<Output> Outputs;
        public FileInfo File;
        public bool IsConfigurable;
        public bool IsConfigured;
        /// <summary>
        /// Read by PluginAPI.isAdministrated: when false the plugin is always treated as already
        /// administered.
        /// </summary>
        public bool isAdministrable;
        /// <summary>
        /// Set to true by PluginManager.init only for a fixed set of plugin names, and used there
        /// to sort plugins into the free and not-free lists.
        /// </summary>
        public bool isFree;
        public  XmlSerializableDictionary<string, string> AvailableLicenses;


        //Propriétés SyviRio
        public int OBS_ProductID;
        public string OBS_ProductName;
        public int OBS_ProductMajorVersion;
        public int OBS_ProductMinorVersion;
        public int OBS_ProductBuildVersion;
        public string OBS_ProductEncryptionKey;
        public string OBS_ProductPersistenceKey;
        public bool ErrorOcured;

        //forms
        public System.Windows.Forms.Form FrmSettings;
        public System.Windows.Forms.Form ExecutionView;
        public System.Windows.Forms.Form InfoUI;
        public System.Windows.Forms.Form AdminUI;

        /// <summary>
        /// Dictionnaire des contraintes sémantiques, contenant pour chaque nom du champ
        /// le type et les valeurs de la contrainte (exemple : numérique | NULL, positif)
        /// </summary>
        public XmlSerializableDictionary<string, string> Constraints = new XmlSerializableDictionary<string, string>();

        /// <summary>
        /// Defaults to true, and GetPluginAttributes overwrites it from the "startable" attribute
        /// when the plugin appears in the XML list.
        /// </summary>
        public bool IsStartable = true;

        /// <summary>
        /// Defaults to true until a plugin dialog sets it.
        /// </summary>
        public bool dialogResult = true;

        /// <summary>
        /// Liste des clés de l'indexation
        /// </summary>
        public List<Index> ListIndex { get; set; }
        /// <summary>
        /// Contient le type d'entré utilisé : Ftp, fichier, ...
        /// Sert pour le SDI
        /// </summary>        
        public string InputType { get; set; }
        /// <summary>
        /// Nom du workflow dans lequel on place le document
        /// </summary>
        public string WorkflowName { get; set; }

        /// <summary>
        /// ladSelectedModels utilisé dans GED Document pour la recherche
        /// </summary>
        public string SelectedModelsLad { get; set; }

        /// <summary>
        /// Contient le nom du groupe du plugin : Input, Ouput, Process
        /// </summary>
        public string Group { get; set; }

        public string ExecutionUserInterfaceTitle { get; set; }
         

        // Liste des contraintes qui ne sont pas traitées par les plugins
       private List<string> _notAuthorizedInput = new List<string>();
        /// <summary>
        /// The setter replaces the whole list, so it may be set to null, and callers that enumerate
        /// it would then fail.
        /// </summary>
        public List<string> NotAuthorizedInput
       {
            get { return _notAuthorizedInput; }
            set { _notAuthorizedInput = value; }
        }

        /// <summary>
        /// La méthode abstraite getInfo permet de récupérer
        /// les informations sur le plugin
        /// </summary>
        /// <returns></returns>
        public abstract String getInfo();

        /// <summary>
        /// La méthode abstrait getVersion permet de récupérer
        /// la version du plugin
        /// </summary>
        /// <returns></returns>
        public abstract String getVersion();

        /// <summary>
        /// La méthode abstraite getLastModificationDate permet de récupérer
        /// la date de dernière modification du plugin
        /// </summary>
        /// <returns></returns>
        public abstract String getLastModificationDate();

        /// <summary>
        /// La méthode getSpecificInformation permet de récupérer 
        /// toutes les informations spéciales associées au plugin
        /// par exemple pour StorIS, la licence utilisée ou le
        /// format du code-barres
        /// </summary>
        /// <returns></returns>
        public abstract XmlSerializableDictionary<string, string> GetSpecificInformation();
        /// <summary>
        /// La méthode isAdministrated permet de savoir si le plugin a subi une
        /// administration ou non
        /// Utile notamment pour StorIS pour lancer l'administration dès le départ
        /// s'il n'a pas été fait précédemment
        /// et pour que l'administration ne soit plus lancée par
        /// la suite par la suite
        /// </summary>
        /// <returns></returns>
        public abstract bool isAdministrated();

        /// <summary>
        /// La méthose configure permet de lancer la configuration du plugin
        /// directement depuis OBS
        /// utile pour StorIS qui doit être configuré avant de fonctionner
        /// (entrer sa licence par exemple)
        /// </summary>
        /// <returns></returns>
        public abstract bool configure();

        /// <summary>
        /// permet de faire des traitements après le lancement d'OBS
        /// </summary>
        /// <param name="ParamCollection"></param>
        public abstract void finalizePlugin(params object[] ParamCollection);

        /// <summary>
        /// Fills the administration form, which is expected to exist already, so createAdminUI
        /// should run first.
        /// </summary>
        public abstract void FillAdminUI();
        public abstract void createInfoUI();
        /// <summary>
        /// La méthode createAdminUI est utilisée pour créer la boîte de dialogue
        /// d'administration si on souhaite gérer cela au sein du plugin
        /// </summary>
        public abstract void createAdminUI();

        /// <summary>
        /// La méthode createExecutionUI est utilisée pour créer la boîte de dialogue
        /// d'exécution si on souhaite gérer cela au sein du plugin
        /// </summary>
        public abstract void createExecutionUI();

        /// <summary>
        /// La méthode start démarre des actions dans le plugin sans référencement d'un paramètre.
        /// </summary>
        public abstract void start();

        /// <summary>
        /// La méthode start démarre des actions dans le plugin.
        /// </summary>
        /// <param name="documentQueue"></param>
        public abstract void start(ref DocumentQueue documentQueue);

        /// <summary>
        /// La méthode stop permet d'arrêter les actions lancées 
        /// dans la méthode start
        /// </summary>
        public abstract void stop();


        /// <summary>
        /// A appeler après l'activation du plugin pour délencher un traitement(à surcharger)
        /// </summary>
        public abstract  void afterActivation();

        /// <summary>
        /// A appeler après la desactivation du plugin afin de délencher un traitement (à Sucharger)
        /// </summary>
        public abstract void afterDesactivation();


    }
}
