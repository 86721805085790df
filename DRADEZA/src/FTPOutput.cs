using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// FTPOutput permet de stocker les variables correspondantes à une sortie liée à un système FTP.
    /// </summary>
    public class FTPOutput : WindowsOutput
    {
        [XmlIgnore]
        private string _ftpPort;

        private bool _usePassive;

        [XmlIgnore]
        private string _ftpEncoding;

        [XmlIgnore]
        private string _xMLFtp;

        [XmlIgnore]
        private bool _isConfiguredModel;

        /// <summary>
        /// FTPServer donne ou définit l'adresse du serveur.
        /// </summary>
        public string FtpServer
        {
            get;
            set;
        }

        /// <summary>
        /// FtpUser donne ou définit le user pour l'accès.
        /// </summary>
        public string FtpUser
        {
            get;
            set;
        }

        /// <summary>
        /// FtpUserPwd donne ou définit le mot de passe de connexion.
        /// </summary>
        public string FtpUserPwd
        {
            get;
            set;
        }

        /// <summary>
        /// FtpPort donne ou définit le port de l'accès FTP.
        /// </summary>
        public string FtpPort
        {
            // An empty or null port reads as OBSConst.DEFAULT_FTP_PORT. A new instance stores
            // an empty port, so it reports the default until a port is set.
            get
            {
                if (String.IsNullOrEmpty(_ftpPort))
                    return OBSConst.DEFAULT_FTP_PORT;

                return _ftpPort;
            }
            set { _ftpPort = value; }
        }

        /// <summary>
        /// UsePassive donne ou définit l'utilisation de passive FTP.
        /// </summary>
        public bool UsePassive
        {
            get
            {
                if (!String.IsNullOrEmpty(_usePassive.ToString()))
                    return _usePassive;

                return OBSConst.DEFAULT_FTP_USEPASSIVE;
            }
            set { _usePassive = value; }
        }

        /// <summary>
        /// Enable SSL property.
        /// </summary>
        public string EnableSSl
        {
            get;
            set;
        }

        /// <summary>
        /// Encodage du compte rendu.
        /// </summary>
        public string FtpEncoding
        {
            get
            {
                return _ftpEncoding;
            }

            set
            {
                _ftpEncoding = value;
            }
        }

        /// <summary>
        /// GenerXMLFTP
        /// </summary>
        public string XMLFtp
        {
            // The flag is kept as the text "true" or "false", and a null or empty value reads as
            // "false".
            get
            {
                if (String.IsNullOrEmpty(_xMLFtp))
                    return "false";

                return _xMLFtp;
            }
            set
            {
                _xMLFtp = value;
            }
        }

        /// <summary>
        /// Configuration recette
        /// </summary>
        [XmlIgnore]
        public new bool IsConfiguredModel
        {
            // This hides the base property, so code holding a WindowsOutput reference gets the
            // base result instead. It is true when the base model is configured and a server or
            // user is set, or when it was set explicitly. It is not serialized.
            get { return (base.IsConfiguredModel && !EmptyConfigFTP()) || _isConfiguredModel; }
            set { _isConfiguredModel = value; }
        }

        /// <summary>
        /// Renvoi si la configuration FTP est l'objet par défaut retourné par le constructeur appelé par PDFCreator
        /// </summary>
        private bool EmptyConfigFTP()
        {
            // Both server and user must be empty to count as the default object; either one being
            // set is enough to treat the configuration as filled.
            return String.IsNullOrEmpty(FtpServer) && String.IsNullOrEmpty(FtpUser);
        }

        /// <summary>
        /// FTPOutput constructor
        /// </summary>
        public FTPOutput()
        {
            RootFolder = string.Empty;
            FtpServer = string.Empty;
            FtpUser = string.Empty;
            FtpUserPwd = string.Empty;
            FolderNaming = new Naming(string.Empty, string.Empty, string.Empty);
            DocumentNaming = new Naming(string.Empty, string.Empty, string.Empty);
            // This is the machine's ANSI code page name, for example "windows-1252" on a Western
            // European system.
            FtpEncoding = System.Text.Encoding.Default.WebName;
            XMLFtp = "false";
            DocQuality = string.Empty;
            DocFormat = string.Empty;
            DocType = "Default";
            AddIndexesToKeywords = "false";
            SelectedIndexes = new List<String>();
            EnableSSl = "false";
            FtpPort = string.Empty;
        }

        /// <summary>
        /// Naming objects and the index list are copied into new instances, so editing the copy
        /// leaves the source unchanged. The explicit configured flag is not carried over.
        /// </summary>
        public FTPOutput(FTPOutput fTPOutput)
        {
            FtpServer = fTPOutput.FtpServer;
            FtpUser = fTPOutput.FtpUser;
            FtpUserPwd = fTPOutput.FtpUserPwd;
            RootFolder = fTPOutput.RootFolder;
            FolderNaming = new Naming(fTPOutput.FolderNaming);
            DocumentNaming = new Naming(fTPOutput.DocumentNaming);
            XMLFtp = fTPOutput.XMLFtp;
            FtpEncoding = fTPOutput.FtpEncoding;
            DocQuality = fTPOutput.DocQuality;
            DocFormat = fTPOutput.DocFormat;

            // DocPDFAType is copied only for the exact, case-sensitive format "PDFA"; for any
            // other format it keeps its default.
            if (DocFormat == "PDFA")
            {
                DocPDFAType = fTPOutput.DocPDFAType;
            }

            DocType = fTPOutput.DocType;
            AddIndexesToKeywords = fTPOutput.AddIndexesToKeywords;
            SelectedIndexes = new List<String>(fTPOutput.SelectedIndexes);
            EnableSSl = fTPOutput.EnableSSl;
            // This goes through the getter, so a source with an empty port gives the copy the
            // default port stored explicitly.
            FtpPort = fTPOutput.FtpPort;
            UsePassive = fTPOutput.UsePassive;
            IdModel = fTPOutput.IdModel;
        }
    }
}
