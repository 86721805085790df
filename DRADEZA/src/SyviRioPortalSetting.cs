/*
 * Holds connection settings (addresses, user names, passwords, API key, port, HTTPS flag and
 * portal type) as an XML-serializable object. The constructor sets every string to empty, the port
 * to 80 and the portal type to "REST", and hooks a certificate check into the process-wide
 * ServicePointManager.
 */
using System.Xml.Serialization;

namespace DRADEZA
{
    /// <summary>
    /// XmlSerializer writes the root as SyviRioPortalSetting in the DRADEZA XML namespace. Only
    /// public read/write properties are serialized, so _UseProxy, which has no property, is never
    /// written or read.
    /// </summary>
    [XmlRoot("SyviRioPortalSetting", Namespace = "DRADEZA", IsNullable = false)]
    public class SyviRioPortalSetting
    {
        private string _ftpAdress;
        private string _ftpUser;
        private string _ftpPwd;

        private string _dbAdress;
        private string _dbUser;
        private string _dbPwd;
        private string _dbApikey;
        private int _port;

        private string _WebdavAddress;
        private string _EndPointAddress;

        private bool _isHttps;
        private string _portalType;
        
        private bool _UseProxy;

        /// <summary>
        /// XmlSerializer calls this constructor before filling properties, so any element missing
        /// from the XML keeps the defaults set here.
        /// </summary>
        public SyviRioPortalSetting()
        {
            _ftpAdress = "";
            _ftpUser = "";
            _ftpPwd = "";
            _dbAdress = "";
            _dbUser = "";
            _dbPwd = "";
            _dbApikey = "";
            _WebdavAddress = "";
            _EndPointAddress = "";
            _port = 80;

            _isHttps = false;
            _portalType = "REST";
            // The handler is added to a static, process-wide callback, so it applies to every
            // HTTPS connection made through ServicePointManager in the process. Each new instance,
            // including each deserialized one, adds it once more.
            System.Net.ServicePointManager.ServerCertificateValidationCallback +=
                    new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
        }

        public int Port
        {
            // A stored 0 reads as 80, while any other value, negatives included, is returned
            // unchanged: setting 0 gives 80 and setting 8080 gives 8080. Serialization goes
            // through this getter, so the XML never carries 0.
            get
            {
                //Faire un test sur la valeur du port (RG)
                if (_port == 0)
                {
                    return 80;
                }
                else
                {
                    return this._port;
                }
            }
            set
            {
                this._port = value;
            }
        }
        public string FtpAdress
        {
            get
            {
                return _ftpAdress;
            }
            set
            {
                this._ftpAdress = value;
            }
        }

        public string FtpUser
        {
            get
            {
                return _ftpUser;
            }
            set
            {
                this._ftpUser = value;
            }
        }

        public string FtpPwd
        {
            get
            {
                return _ftpPwd;
            }
            set
            {
                this._ftpPwd = value;
            }
        }

        public string DbAdress
        {
            get
            {
                return _dbAdress;
            }
            set
            {
                this._dbAdress = value;
            }
        }

        public string DbUser
        {
            get
            {
                return _dbUser;
            }
            set
            {
                this._dbUser = value;
            }
        }

        public string DbPwd
        {
            get
            {
                return _dbPwd;
            }
            set
            {
                this._dbPwd = value;
            }
        }

        public string DbApiKey
        {
            get
            {
                return _dbApikey;
            }
            set
            {
                this._dbApikey = value;
            }
        }

        public string WebdavAddress
        {
            get
            {
                return _WebdavAddress;
            }
            set
            {
                this._WebdavAddress = value;
            }
        }

        public string EndPointAddress
        {
            get
            {
                return _EndPointAddress;
            }
            set
            {
                this._EndPointAddress = value;
            }
        }

        /// <summary>
        /// IsHttps does not affect the port: with HTTPS on and no port set, Port still reads 80.
        /// </summary>
        public bool IsHttps
        {
            get
            {
                return _isHttps;
            }
            set
            {
                this._isHttps = value;
            }
        }


       

        /// <summary>
        /// Defaults to "REST" from the constructor; the setter accepts any string, null included.
        /// </summary>
        public string PortalType
        {
            get
            {
                return _portalType;
            }
            set
            {
                this._portalType = value;
            }
        }

        /// <summary>
        /// Accepts a server certificate only when the framework reports no SSL policy errors, so a
        /// name mismatch, a chain error or a missing certificate rejects the connection.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, System.Security.Cryptography
        .X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates
        .X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }



    }
}
