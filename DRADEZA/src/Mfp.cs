using System;

using System.Xml.Serialization;

namespace DRADEZA
{
#region Data

    #region Mfp

    /// <summary>
    /// Contient les informations de base d'une imprimante.
    /// </summary>
    [XmlRoot("Mfp", Namespace = "DRADEZA", IsNullable = false)]
    public class Mfp
    {
        private string _alias;
        private string _ipAdress;
        private string _login;
        private string _password;
        private string _userOpenAPI;
        private string _pwdOpenAPI;
        /// <summary>
        /// XmlSerializer writes public read/write properties, so SSL is still saved and read
        /// through its property; this attribute only affects runtime binary serialization.
        /// </summary>
        [NonSerialized]
        private bool _ssl;

        /// <summary>
        /// Mot de passe permettant la connection à l'imprimante (lancement de l'OpenAPI).
        /// </summary>
        public string PwdOpenAPI
        {
            // Stored and serialized as plain text, like the other credentials, so the saved XML
            // holds the password as typed.
            get { return _pwdOpenAPI; }
            set { _pwdOpenAPI = value; }
        }
        /// <summary>
        /// Utilisateur permettant la connection à l'imprimante (lancement de l'OpenAPI).
        /// </summary>
        public string UserOpenAPI
        {
            get { return _userOpenAPI; }
            set { _userOpenAPI = value; }
        }

        /// <summary>
        /// Login permettant l'envoi du scan.
        /// </summary>
        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }
        /// <summary>
        /// Alias permettant l'envoi du scan.
        /// </summary>
        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }
        /// <summary>
        /// Adresse IP de l'imprimante
        /// </summary>
        public string IpAdress
        {
            get { return _ipAdress; }
            set { _ipAdress = value; }
        }
        /// <summary>
        /// Password permettant l'envoi du scan.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Permet de savoir si utilisation du ssl pour la connexion.
        /// </summary>
        public bool SSL
        {
            // Only tells the caller whether to use SSL; nothing in this class opens the
            // connection.
            get { return _ssl; }
            set { _ssl = value; }
        }

        /// <summary>
        /// Constructeur utilisable dans le cadre d'un désérialisation.
        /// </summary>
        public Mfp()
        {
            // XmlSerializer needs this parameterless constructor. Elements missing from the XML
            // keep these empty strings instead of null, and SSL stays false.
            _alias = "";
            _ipAdress = "";
            _login = "";
            _password = "";
            _userOpenAPI = "";
            _pwdOpenAPI = "";
            
        }

        /// <summary>
        /// This overload never sets SSL, so it stays false.
        /// </summary>
        public Mfp(
            string alias, string ipAdress, string login, string password
            , string userOpenAPI, string pwdOpenAPI)
        {
            _alias = alias;
            _ipAdress = ipAdress;
            _login = login;
            _password = password;
            _userOpenAPI = userOpenAPI;
            _pwdOpenAPI = pwdOpenAPI;
        }

        /// <summary>
        /// Coonstructeur.
        /// </summary>
        /// <param name="alias">Alias permettant l'envoi du scan.</param>
        /// <param name="ipAdress">Adresse IP de l'imprimante</param>
        /// <param name="password">Mot de passe</param>
        /// <param name="userOpenAPI">Utilisateur permettant la connexion à l'imprimante</param>
        /// <param name="pwdOpenAPI">Mot de passe permettant la connexion à l'imprimante</param>
        /// <param name="ssl">Précise s'il faut activer l'utilisation du SSL pour la connexion</param>
        public Mfp(
            string alias, string ipAdress, string password
            , string userOpenAPI, string pwdOpenAPI, Boolean ssl)
        {
            // Login is not a parameter here and is never assigned, so it stays null rather than
            // the empty string the parameterless constructor gives. Code reading Login after this
            // constructor must handle null.
            _alias = alias;
            _ipAdress = ipAdress;
            _password = password;
            _userOpenAPI = userOpenAPI;
            _pwdOpenAPI = pwdOpenAPI;
            _ssl = ssl;
        }
    }

    #endregion
#endregion
}
