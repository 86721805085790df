using System;
using System.Security.Cryptography;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// Objet IndexSQL.
    /// </summary>
    public class IndexSQL : ICloneable
    {
        #region SGBD enumeration

        /// <summary>
        /// Enum SGBD
        /// </summary>
        public enum SGBD
        {
            /// <summary>
            /// SQLServer
            /// </summary>
            SQLServer,
            /// <summary>
            /// CompactSQL
            /// </summary>
            CompactSQL,
            /// <summary>
            /// MySQL
            /// </summary>
            MySQL,
            ODBC
        }

        #endregion

        #region champs

        /// <summary>
        /// Nom de l'index.
        /// </summary>
        public string indexName;

        /// <summary>
        /// SGBD associé à l'index SQL.
        /// </summary>
        public string sgbd;

        /// <summary>
        /// Serveur SQL de l'index.
        /// </summary>
        public string Serveur;

        /// <summary>
        /// Login de l'index.
        /// </summary>
        public string Login;

        /// <summary>
        /// Password.
        /// </summary>
        public string Password;

        /// <summary>
        /// Requete de l'index.
        /// </summary>
        public string Requete;

        /// <summary>
        /// Identifiant du modèle de village auquel appartient l'objet.
        /// </summary>
        public string IdModel;

        #endregion

        #region constructeurs

        /// <summary>
        /// Base de données
        /// </summary>
        public string BD = string.Empty;

        /// <summary>
        /// Port de la BDD
        /// </summary>
        public string Port = string.Empty;

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="_sgbd"></param>
        /// <param name="_Serveur"></param>
        /// <param name="_Bd"></param>
        /// <param name="_port"></param>
        /// <param name="_login"></param>
        /// <param name="_password"></param>
        /// <param name="_requete"></param>
        public IndexSQL(string _sgbd, string _Serveur, string _Bd, string _port, string _login, string _password, string _requete)
        {
            // indexName and IdModel stay null with this constructor.
            sgbd = _sgbd;
            Serveur = _Serveur;
            BD = _Bd;
            Port = _port;
            Login = _login;
            Password = _password;
            Requete = _requete;
        }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="_sgbd"></param>
        /// <param name="_Serveur"></param>
        /// <param name="_Bd"></param>
        /// <param name="_port"></param>
        /// <param name="_login"></param>
        /// <param name="_password"></param>
        /// <param name="_requete"></param>
        /// <param name="idModel"></param>
        public IndexSQL(string _sgbd, string _Serveur, string _Bd, string _port, string _login, string _password, string _requete, string idModel)
        {
            sgbd = _sgbd;
            Serveur = _Serveur;
            BD = _Bd;
            Port = _port;
            Login = _login;
            Password = _password;
            Requete = _requete;
            IdModel = idModel;
        }

        /// <summary>
        /// Constructeur.
        /// </summary>
        public IndexSQL()
        {
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="indexSql"></param>
        public IndexSQL(IndexSQL indexSql)
        {
            sgbd = indexSql.sgbd;
            Serveur = indexSql.Serveur;
            BD = indexSql.BD;
            Port = indexSql.Port;
            Login = indexSql.Login;
            Password = indexSql.Password;
            Requete = indexSql.Requete;
            IdModel = indexSql.IdModel;
        }

        #endregion
        /// <summary>
        /// Get String connection (Odbc)
        /// </summary>
        /// <param name="encrypted"> true if crypted</param>
        /// <returns>string from connection</returns>
        public string GetOdbcConnectionString(bool encrypted)
        {
            string cnString;

            // With a login, the user id and password go into the string with Persist Security
            // Info=True. Without a login, no credentials are put in the string. Serveur is used as
            // the DSN name and BD as the catalog. For example, login "scan", DSN "ArchDSN" and
            // base "Docs" give "...;Uid=scan;DSN=ArchDSN;Initial Catalog=Docs".
            if (!string.IsNullOrEmpty(Login))
                cnString = string.Format("Provider=MSDASQL;Pwd={0};Persist Security Info=True;Uid={1};DSN={2};Initial Catalog={3}", encrypted ? Utility.DecryptString(Password) : Password, Login, Serveur, BD);
            else
                cnString = string.Format("Provider=MSDASQL;Persist Security Info=false;DSN={0};Initial Catalog={1}", Serveur, BD);

            return cnString;
        }

        /// <summary>
        /// Retourne une copie identique de l'index SQL.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is a string, so the shallow copy shares nothing that can be changed in
            // place. Unlike the copy constructor, it also carries indexName.
            return MemberwiseClone();
        }

        /// <summary>
        /// Renvoi true si les index SQL sont  identiques.
        /// </summary>
        /// <param name="indexsql"></param>
        /// <returns></returns>
        public bool Equals(IndexSQL indexsql)
        {
            // This overload does not override object.Equals or GetHashCode, so collections and
            // object.Equals still compare by reference. Fields are compared with exact case, and
            // two nulls count as equal.
            return indexsql != null && indexsql.indexName == indexName && indexsql.sgbd == sgbd &&
                indexsql.Serveur == Serveur && indexsql.BD == BD && indexsql.Port == Port && indexsql.Login == Login && indexsql.Password == Password && indexsql.Requete == Requete &&
                indexsql.IdModel == IdModel;
        }
    }
}
