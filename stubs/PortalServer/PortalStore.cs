// Portal replacement server, written from the project's callers of the portal client.
// What the portal keeps, saved as <dataFolder>/portal.json after every change; uploaded files
// go to <dataFolder>/documents/<id>/. Folder "1" is the root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace PortalServer
{
    public class PortalState
    {
        public int NextId = 2;
        public List<UserRecord> Users = new List<UserRecord>();
        public List<ApiKeyRecord> ApiKeys = new List<ApiKeyRecord>();
        public List<DocumentTypeRecord> DocumentTypes = new List<DocumentTypeRecord>();
        public List<ListRecord> Lists = new List<ListRecord>();
        public List<FolderRecord> Folders = new List<FolderRecord>();
        public List<DocumentRecord> Documents = new List<DocumentRecord>();
    }

    public class UserRecord
    {
        public string Name;
        public string Salt;
        public string Hash;
        public bool Disabled;
    }

    public class ApiKeyRecord
    {
        public string Key;
        public string Description;
        public string User;
        public DateTime Created;
    }

    public class DocumentTypeRecord
    {
        public string Id;
        public string Name;
        public bool Active;
        public string GrammarName;
        public string GrammarTree;
        public List<MetadataRecord> Metadatas = new List<MetadataRecord>();
    }

    public class MetadataRecord
    {
        public string Id;
        public string Name;
        public string Type;
        public string IdList;
        public string DefaultValue;
        public bool Mandatory;
        public bool ReadOnly;
    }

    public class ListRecord
    {
        public string Id;
        public string Name;
        public List<ListValueRecord> Values = new List<ListValueRecord>();
    }

    public class ListValueRecord
    {
        public string Id;
        public string Name;
        public string IdSublist;
    }

    public class FolderRecord
    {
        public string Id;
        public string Name;
        public string IdParent;
    }

    public class DocumentRecord
    {
        public string Id;
        public string Name;
        public string Description;
        public string Type;
        public string IdFolder;
        public Dictionary<string, string> Metadatas = new Dictionary<string, string>();
        public string File;
        public string Checksum;
        public string ChecksumAlgo;
        public string Signature;
        public string Todolist;
        public string Comment;
        public string User;
        public DateTime Created;
    }

    public class PortalStore
    {
        public const string RootFolderId = "1";
        public readonly object Sync = new object();
        public string Folder { get; private set; }
        public PortalState State { get; private set; }

        private string StatePath { get { return Path.Combine(Folder, "portal.json"); } }
        public string DocumentsFolder { get { return Path.Combine(Folder, "documents"); } }

        public static PortalStore Open(string folder)
        {
            var store = new PortalStore { Folder = Path.GetFullPath(folder) };
            Directory.CreateDirectory(store.Folder);
            Directory.CreateDirectory(store.DocumentsFolder);
            store.State = File.Exists(store.StatePath)
                ? JsonConvert.DeserializeObject<PortalState>(File.ReadAllText(store.StatePath)) ?? new PortalState()
                : new PortalState();
            if (!store.State.Folders.Any(f => f.Id == RootFolderId))
            {
                store.State.Folders.Add(new FolderRecord { Id = RootFolderId, Name = "/", IdParent = null });
                store.Save();
            }
            return store;
        }

        /// <summary>Writes portal.json (through a temporary file, so a crash leaves the old one).</summary>
        public void Save()
        {
            string temp = StatePath + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(State, Formatting.Indented));
            if (File.Exists(StatePath))
                File.Delete(StatePath);
            File.Move(temp, StatePath);
        }

        public string NewId()
        {
            return (State.NextId++).ToString();
        }

        public void SetUser(string name, string password)
        {
            lock (Sync)
            {
                UserRecord user = State.Users.FirstOrDefault(u => u.Name == name);
                if (user == null)
                {
                    user = new UserRecord { Name = name };
                    State.Users.Add(user);
                }
                byte[] salt = new byte[16];
                using (var rng = RandomNumberGenerator.Create())
                    rng.GetBytes(salt);
                user.Salt = Convert.ToBase64String(salt);
                user.Hash = HashPassword(password, salt);
                Save();
            }
        }

        public bool CheckPassword(UserRecord user, string password)
        {
            if (user == null || string.IsNullOrEmpty(user.Salt) || string.IsNullOrEmpty(password))
                return false;
            string hash = HashPassword(password, Convert.FromBase64String(user.Salt));
            return string.Equals(hash, user.Hash, StringComparison.Ordinal);
        }

        public string NewApiKey()
        {
            byte[] bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }

        private static string HashPassword(string password, byte[] salt)
        {
            using (var kdf = new Rfc2898DeriveBytes(password, salt, 10000))
                return Convert.ToBase64String(kdf.GetBytes(32));
        }
    }
}
