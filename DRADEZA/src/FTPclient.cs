using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// FTPclient : client FTP du produit, écrit sur le FtpWebRequest du framework.
    /// Les chemins sont ceux du serveur, vus depuis le dossier de connexion de l'utilisateur
    /// ("/" = dossier de connexion). Un nom sans "/" de tête se lit sous CurrentDirectory.
    /// </summary>
    public class FTPclient
    {
        #region Attributes

        /// <summary>Temps d'attente d'une réponse du serveur, en millisecondes.</summary>
        private const int FTP_TIMEOUT = 30000;

        private const string DEFAULT_PORT = "21";

        private string _hostname;
        private string _username;
        private string _password;
        private string _port;
        private string _currentDirectory;
        private Encoding _encoding;

        #endregion

        #region Properties

        /// <summary>
        /// Adresse du serveur, sans "ftp://" ni "ftps://" ni "/" de fin.
        /// </summary>
        public string Hostname
        {
            get { return _hostname; }
            set
            {
                string host = (value ?? string.Empty).Trim();
                if (host.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
                    host = host.Substring("ftp://".Length);
                else if (host.StartsWith("ftps://", StringComparison.OrdinalIgnoreCase))
                    host = host.Substring("ftps://".Length);
                _hostname = host.TrimEnd('/');
            }
        }

        /// <summary>
        /// Utilisateur FTP. Vide : connexion anonyme.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { _username = value ?? string.Empty; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value ?? string.Empty; }
        }

        /// <summary>
        /// Port du serveur, tel que saisi. Vide : "21".
        /// </summary>
        public string Port
        {
            get { return _port; }
            set { _port = String.IsNullOrEmpty(value) || value.Trim() == string.Empty ? DEFAULT_PORT : value.Trim(); }
        }

        /// <summary>
        /// FTPS explicite (AUTH TLS). Le certificat du serveur est vérifié par le framework.
        /// </summary>
        public bool EnableSsl { get; set; }

        /// <summary>
        /// Mode passif (PASV) ; sinon mode actif (PORT).
        /// </summary>
        public bool UsePassive { get; set; }

        /// <summary>
        /// Encodage des noms lus dans les listes du serveur. Null : Encoding.Default.
        /// </summary>
        public Encoding Encoding
        {
            get { return _encoding; }
            set { _encoding = value ?? Encoding.Default; }
        }

        /// <summary>
        /// Dossier courant sur le serveur, toujours de la forme "/a/b/" ("/" pour la racine).
        /// Accepte aussi les "\" et le chemin d'arbre du navigateur FTP ("Root\a\b").
        /// </summary>
        public string CurrentDirectory
        {
            get { return _currentDirectory; }
            set { _currentDirectory = NormalizeDirectory(value); }
        }

        #endregion

        #region Constructors

        public FTPclient()
        {
            Hostname = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
            Port = DEFAULT_PORT;
            EnableSsl = false;
            // Valeur par défaut du FtpWebRequest.
            UsePassive = true;
            Encoding = Encoding.Default;
            CurrentDirectory = "/";
        }

        /// <summary>
        /// Copie les paramètres d'un autre client.
        /// </summary>
        public FTPclient(FTPclient ftpclient) : this()
        {
            if (ftpclient == null)
                return;

            Hostname = ftpclient.Hostname;
            Username = ftpclient.Username;
            Password = ftpclient.Password;
            Port = ftpclient.Port;
            EnableSsl = ftpclient.EnableSsl;
            UsePassive = ftpclient.UsePassive;
            Encoding = ftpclient.Encoding;
            CurrentDirectory = ftpclient.CurrentDirectory;
        }

        public FTPclient(string hostname, string username, string password, bool enableSsl, string port,
                         Encoding encoding, string currentDirectory, bool usePassive)
        {
            Hostname = hostname;
            Username = username;
            Password = password;
            EnableSsl = enableSsl;
            Port = port;
            Encoding = encoding;
            CurrentDirectory = currentDirectory;
            UsePassive = usePassive;
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Vrai si le serveur répond, accepte l'utilisateur et liste le dossier courant.
        /// Les erreurs sont journalisées et rendent faux.
        /// </summary>
        public bool CheckFtpConnection()
        {
            try
            {
                if (String.IsNullOrEmpty(Hostname))
                    return false;

                ReadListing(CurrentDirectory, WebRequestMethods.Ftp.ListDirectory);
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Format("FTPclient--> Connexion impossible à {0}:{1} ({2})", Hostname, Port, CurrentDirectory), GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Liste détaillée (LIST) du dossier donné : listes Unix ("ls -l") et Windows/IIS.
        /// </summary>
        public FTPdirectory ListDirectoryDetail(string directory)
        {
            string path = GetDirectoryPath(directory);
            return new FTPdirectory(ReadListing(path, WebRequestMethods.Ftp.ListDirectoryDetails), path);
        }

        /// <summary>
        /// Envoie un fichier local. targetFilename est un nom sous CurrentDirectory ou un chemin
        /// absolu ; vide : le nom du fichier local.
        /// </summary>
        public bool Upload(string localFilename, string targetFilename)
        {
            return Upload(new FileInfo(localFilename), targetFilename);
        }

        public bool Upload(FileInfo localFile, string targetFilename)
        {
            if (!localFile.Exists)
                throw new FileNotFoundException("Fichier à envoyer introuvable", localFile.FullName);

            if (String.IsNullOrEmpty(targetFilename))
                targetFilename = localFile.Name;

            FtpWebRequest request = CreateRequest(GetFullPath(targetFilename), WebRequestMethods.Ftp.UploadFile);
            request.ContentLength = localFile.Length;

            using (FileStream input = localFile.OpenRead())
            using (Stream output = request.GetRequestStream())
            {
                input.CopyTo(output);
            }

            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                return IsPositiveCompletion(response.StatusCode);
            }
        }

        /// <summary>
        /// Télécharge un fichier du serveur. Une erreur lève une exception et ne laisse pas de
        /// fichier local partiel.
        /// </summary>
        public bool Download(string sourceFilename, string localFilename, bool permitOverwrite)
        {
            return Download(sourceFilename, new FileInfo(localFilename), permitOverwrite);
        }

        public bool Download(FTPfileInfo file, string localFilename, bool permitOverwrite)
        {
            return Download(file.FullName, new FileInfo(localFilename), permitOverwrite);
        }

        public bool Download(FTPfileInfo file, FileInfo localFile, bool permitOverwrite)
        {
            return Download(file.FullName, localFile, permitOverwrite);
        }

        public bool Download(string sourceFilename, FileInfo localFile, bool permitOverwrite)
        {
            if (localFile.Exists && !permitOverwrite)
                throw new IOException(String.Format("Le fichier local {0} existe déjà", localFile.FullName));

            FtpWebRequest request = CreateRequest(GetFullPath(sourceFilename), WebRequestMethods.Ftp.DownloadFile);
            string tempFile = localFile.FullName + ".part";

            try
            {
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(tempFile, FileMode.Create, FileAccess.Write))
                {
                    input.CopyTo(output);
                }

                if (File.Exists(localFile.FullName))
                    File.Delete(localFile.FullName);
                File.Move(tempFile, localFile.FullName);
                localFile.Refresh();
                return true;
            }
            finally
            {
                if (File.Exists(tempFile))
                    File.Delete(tempFile);
            }
        }

        /// <summary>
        /// Vrai si le fichier (pas un dossier) est listé dans son dossier sur le serveur.
        /// Un dossier absent rend faux.
        /// </summary>
        public bool FtpFileExists(string filename)
        {
            string fullName = GetFullPath(filename);
            int slash = fullName.LastIndexOf('/');
            string directory = fullName.Substring(0, slash + 1);
            string name = fullName.Substring(slash + 1);

            if (name == string.Empty)
                return false;

            try
            {
                foreach (FTPfileInfo item in ListDirectoryDetail(directory).GetFiles())
                {
                    if (item.Filename == name)
                        return true;
                }
                return false;
            }
            catch (WebException ex)
            {
                if (IsFileUnavailable(ex))
                    return false;
                throw;
            }
        }

        /// <summary>
        /// Supprime un fichier du serveur. Une erreur lève une exception.
        /// </summary>
        public bool FtpDelete(string filename)
        {
            FtpWebRequest request = CreateRequest(GetFullPath(filename), WebRequestMethods.Ftp.DeleteFile);
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                return IsPositiveCompletion(response.StatusCode);
            }
        }

        /// <summary>
        /// Crée un dossier sur le serveur. Vrai s'il est créé ou s'il existait déjà ; faux
        /// (journalisé) si le serveur le refuse.
        /// </summary>
        public bool FtpCreateDirectory(string dirpath)
        {
            string path = GetDirectoryPath(dirpath).TrimEnd('/');
            if (path == string.Empty)
                return true;

            try
            {
                FtpWebRequest request = CreateRequest(path, WebRequestMethods.Ftp.MakeDirectory);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    return IsPositiveCompletion(response.StatusCode);
                }
            }
            catch (WebException ex)
            {
                if (IsFileUnavailable(ex) && FtpDirectoryExists(path))
                    return true;

                LogFileManager.Error(String.Format("FTPclient--> Création du dossier {0} impossible", path), GetType(), ex);
                return false;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Vrai si le dossier existe (il peut être listé).
        /// </summary>
        private bool FtpDirectoryExists(string dirpath)
        {
            try
            {
                ReadListing(dirpath + "/", WebRequestMethods.Ftp.ListDirectory);
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// "Root\a\b", "a/b", "/a/b/" donnent "/a/b/" ; vide donne "/".
        /// </summary>
        private static string NormalizeDirectory(string directory)
        {
            string path = (directory ?? string.Empty).Trim();

            // Chemin d'arbre des navigateurs FTP : le noeud racine se nomme "Root".
            if (path == "Root" || path.StartsWith("Root\\"))
                path = path.Substring("Root".Length);

            path = path.Replace('\\', '/');

            StringBuilder result = new StringBuilder("/");
            foreach (string segment in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (segment == ".")
                    continue;
                result.Append(segment).Append('/');
            }
            return result.ToString();
        }

        /// <summary>
        /// Chemin de dossier complet : relatif à CurrentDirectory s'il ne commence pas par "/".
        /// </summary>
        private string GetDirectoryPath(string directory)
        {
            if (String.IsNullOrEmpty(directory) || directory.Trim() == string.Empty)
                return CurrentDirectory;

            string dir = directory.Trim();
            if (dir.StartsWith("/") || dir.StartsWith("\\") || dir == "Root" || dir.StartsWith("Root\\"))
                return NormalizeDirectory(dir);

            return NormalizeDirectory(CurrentDirectory + dir);
        }

        /// <summary>
        /// Chemin de fichier complet : relatif à CurrentDirectory s'il ne commence pas par "/".
        /// </summary>
        private string GetFullPath(string filename)
        {
            string name = (filename ?? string.Empty).Trim().Replace('\\', '/');
            int slash = name.LastIndexOf('/');
            if (slash < 0)
                return CurrentDirectory + name;

            return GetDirectoryPath(name.Substring(0, slash + 1)) + name.Substring(slash + 1);
        }

        private Uri BuildUri(string path)
        {
            int port;
            if (!Int32.TryParse(Port, NumberStyles.Integer, CultureInfo.InvariantCulture, out port) || port <= 0 || port > 65535)
                throw new ArgumentException(String.Format("Port FTP invalide : {0}", Port));

            string host = Hostname;
            if (host.Contains(":") && !host.StartsWith("["))
                host = "[" + host + "]";

            StringBuilder escaped = new StringBuilder();
            string[] segments = path.Split('/');
            for (int i = 0; i < segments.Length; i++)
            {
                if (i > 0)
                    escaped.Append('/');
                escaped.Append(Uri.EscapeDataString(segments[i]));
            }

            return new Uri(String.Format(CultureInfo.InvariantCulture, "ftp://{0}:{1}{2}", host, port, escaped));
        }

        private FtpWebRequest CreateRequest(string path, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(BuildUri(path));
            request.Method = method;
            request.EnableSsl = EnableSsl;
            request.UsePassive = UsePassive;
            request.UseBinary = true;
            request.KeepAlive = false;
            request.Proxy = null;
            request.Timeout = FTP_TIMEOUT;
            request.ReadWriteTimeout = FTP_TIMEOUT;
            if (!String.IsNullOrEmpty(Username))
                request.Credentials = new NetworkCredential(Username, Password);
            return request;
        }

        /// <summary>
        /// Lignes d'une liste (LIST ou NLST), lues avec l'encodage choisi.
        /// </summary>
        private List<string> ReadListing(string directory, string method)
        {
            List<string> lines = new List<string>();
            FtpWebRequest request = CreateRequest(directory, method);

            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim() != string.Empty)
                        lines.Add(line);
                }
            }
            return lines;
        }

        private static bool IsPositiveCompletion(FtpStatusCode status)
        {
            int code = (int)status;
            return code >= 100 && code < 300;
        }

        /// <summary>
        /// Réponse 550 (ou 450) : fichier ou dossier absent ou inaccessible.
        /// </summary>
        private static bool IsFileUnavailable(WebException ex)
        {
            FtpWebResponse response = ex.Response as FtpWebResponse;
            if (response == null)
                return false;

            return response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable
                || response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailableOrBusy;
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// FTPfileInfo : une entrée d'une liste détaillée du serveur FTP.
    /// </summary>
    public class FTPfileInfo
    {
        #region Enums

        public enum DirectoryEntryTypes
        {
            File,
            Directory
        }

        #endregion

        #region Attributes

        // Unix "ls -l" : "drwxr-xr-x 2 owner group 4096 Jan 01 12:34 name" (groupe facultatif).
        private static readonly Regex UnixListing = new Regex(
            @"^(?<type>[\-dlbcps])(?<rights>[\-rwxsStTl]{9})[+.@]?\s+\d+\s+\S+\s+(?:\S+\s+)?(?<size>\d+)\s+(?<month>[A-Za-z]{3})\s+(?<day>\d{1,2})\s+(?<timeyear>\d{1,2}:\d{2}|\d{4})\s+(?<name>.+)$",
            RegexOptions.Compiled);

        // Windows/IIS : "01-15-20  10:30AM  <DIR>  name" ou "01-15-2020  22:30  12345 name".
        private static readonly Regex WindowsListing = new Regex(
            @"^(?<date>\d{1,2}-\d{1,2}-\d{2,4})\s+(?<time>\d{1,2}:\d{2}\s*(?:[AaPp][Mm])?)\s+(?:(?<dir><DIR>)|(?<size>\d+))\s+(?<name>.+)$",
            RegexOptions.Compiled);

        #endregion

        #region Properties

        /// <summary>Nom de l'entrée, avec son extension.</summary>
        public string Filename { get; private set; }

        /// <summary>Dossier de l'entrée sur le serveur, de la forme "/a/b/".</summary>
        public string Path { get; private set; }

        /// <summary>Chemin complet sur le serveur (Path + Filename).</summary>
        public string FullName
        {
            get { return Path + Filename; }
        }

        /// <summary>Extension avec son point (".pdf"), vide sans extension.</summary>
        public string Extension
        {
            get
            {
                int dot = Filename.LastIndexOf('.');
                return dot > 0 ? Filename.Substring(dot) : string.Empty;
            }
        }

        public DirectoryEntryTypes FileType { get; private set; }

        public long Size { get; private set; }

        public DateTime FileDateTime { get; private set; }

        /// <summary>Droits Unix ("rwxr-xr-x"), vide pour une liste Windows.</summary>
        public string Permission { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Lit une ligne de liste détaillée. Lève FormatException si la ligne n'est pas reconnue.
        /// </summary>
        public FTPfileInfo(string line, string path)
        {
            Path = path ?? "/";
            if (!Path.EndsWith("/"))
                Path += "/";

            if (!TryParseUnix(line) && !TryParseWindows(line))
                throw new FormatException(String.Format("Ligne de liste FTP non reconnue : {0}", line));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rend null pour une ligne non reconnue (par exemple "total 12").
        /// </summary>
        public static FTPfileInfo TryParse(string line, string path)
        {
            try
            {
                return new FTPfileInfo(line, path);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private bool TryParseUnix(string line)
        {
            Match match = UnixListing.Match(line);
            if (!match.Success)
                return false;

            string name = match.Groups["name"].Value;
            string type = match.Groups["type"].Value;
            if (type == "l")
            {
                // Lien symbolique : "nom -> cible".
                int arrow = name.IndexOf(" -> ", StringComparison.Ordinal);
                if (arrow > 0)
                    name = name.Substring(0, arrow);
            }

            Filename = name;
            FileType = type == "d" ? DirectoryEntryTypes.Directory : DirectoryEntryTypes.File;
            Permission = match.Groups["rights"].Value;
            Size = Int64.Parse(match.Groups["size"].Value, CultureInfo.InvariantCulture);
            FileDateTime = ParseUnixDate(match.Groups["month"].Value, match.Groups["day"].Value, match.Groups["timeyear"].Value);
            return true;
        }

        private bool TryParseWindows(string line)
        {
            Match match = WindowsListing.Match(line);
            if (!match.Success)
                return false;

            Filename = match.Groups["name"].Value;
            Permission = string.Empty;
            if (match.Groups["dir"].Success)
            {
                FileType = DirectoryEntryTypes.Directory;
                Size = 0;
            }
            else
            {
                FileType = DirectoryEntryTypes.File;
                Size = Int64.Parse(match.Groups["size"].Value, CultureInfo.InvariantCulture);
            }

            DateTime date;
            string text = match.Groups["date"].Value + " " + match.Groups["time"].Value.Replace(" ", "").ToUpperInvariant();
            string[] formats = { "MM-dd-yy hh:mmtt", "MM-dd-yyyy hh:mmtt", "MM-dd-yy HH:mm", "MM-dd-yyyy HH:mm",
                                 "M-d-yy h:mmtt", "M-d-yyyy h:mmtt", "M-d-yy H:mm", "M-d-yyyy H:mm" };
            FileDateTime = DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date : DateTime.MinValue;
            return true;
        }

        /// <summary>
        /// "Jan 01 12:34" (année en cours, ou la précédente si la date serait à venir) ou
        /// "Jan 01 2020".
        /// </summary>
        private static DateTime ParseUnixDate(string month, string day, string timeyear)
        {
            DateTime date;
            string text = month + " " + day.PadLeft(2, '0');
            if (timeyear.Contains(":"))
            {
                int year = DateTime.Now.Year;
                if (!DateTime.TryParseExact(text + " " + year + " " + timeyear.PadLeft(5, '0'), "MMM dd yyyy HH:mm",
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    return DateTime.MinValue;

                if (date > DateTime.Now.AddDays(1))
                    date = date.AddYears(-1);
                return date;
            }

            return DateTime.TryParseExact(text + " " + timeyear, "MMM dd yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date : DateTime.MinValue;
        }

        public override string ToString()
        {
            return FullName;
        }

        #endregion
    }

    /// <summary>
    /// FTPdirectory : contenu d'un dossier du serveur FTP.
    /// </summary>
    public class FTPdirectory : List<FTPfileInfo>
    {
        #region Constructors

        public FTPdirectory()
        {
        }

        /// <summary>
        /// Construit la liste depuis les lignes d'un LIST ; les lignes non reconnues ("total 12")
        /// et les entrées "." et ".." sont laissées de côté.
        /// </summary>
        public FTPdirectory(IEnumerable<string> lines, string path)
        {
            foreach (string line in lines)
            {
                FTPfileInfo item = FTPfileInfo.TryParse(line, path);
                if (item != null && item.Filename != "." && item.Filename != "..")
                    Add(item);
            }
        }

        public FTPdirectory(string listing, string path)
            : this(listing.Replace("\r\n", "\n").Split('\n'), path)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Les fichiers seuls ; avec une extension ("pdf" ou ".pdf"), ceux de cette extension.
        /// </summary>
        public FTPdirectory GetFiles(string ext = "")
        {
            string wanted = (ext ?? string.Empty).TrimStart('.');
            FTPdirectory result = GetFileOrDir(FTPfileInfo.DirectoryEntryTypes.File);
            if (wanted == string.Empty)
                return result;

            FTPdirectory filtered = new FTPdirectory();
            foreach (FTPfileInfo item in result)
            {
                if (String.Equals(item.Extension.TrimStart('.'), wanted, StringComparison.OrdinalIgnoreCase))
                    filtered.Add(item);
            }
            return filtered;
        }

        /// <summary>
        /// Les dossiers seuls.
        /// </summary>
        public FTPdirectory GetDirectories()
        {
            return GetFileOrDir(FTPfileInfo.DirectoryEntryTypes.Directory);
        }

        private FTPdirectory GetFileOrDir(FTPfileInfo.DirectoryEntryTypes type)
        {
            FTPdirectory result = new FTPdirectory();
            foreach (FTPfileInfo item in this)
            {
                if (item.FileType == type)
                    result.Add(item);
            }
            return result;
        }

        #endregion
    }
}
