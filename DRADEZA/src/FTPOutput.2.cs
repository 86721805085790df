/*
 * Holds the settings of an FTP output: a root folder, a user name and password or anonymous
 * access, folder and document naming, and whether existing files are replaced.
 */
namespace DRADEZA
{
    /// <summary>
    /// Classe de liaison avec l'output ftp
    /// </summary>
    public class FTPOutput : Output
    {
        public string RootFolder { get; set; }

        public string UserName { get; set; }
        public string UserPassword { get; set; }

        public bool Anonymous { get; set; }
        public string ReplaceExistingFile {get;set;}

        public Naming Folder { get; set; }
        public Naming Document { get; set; }

        public FTPOutput() : base()
        {
            // The replace flag is a string, not a bool, and starts as "false"; the naming and
            // credential properties stay null until set.
            ReplaceExistingFile = "false";
        }
    }
}
