/*
 * Plain data records: DBLIST carries an ID and NAME plus optional connection fields, a parent ID
 * and an AUTO flag, and DBITEM carries only an ID and NAME.
 */
namespace DRADEZA
{
    /// <summary>
    /// Each constructor fills only its own subset of properties; the rest keep their defaults, null
    /// for strings and false for AUTO, so a caller cannot assume every field is set.
    /// </summary>
    public class DBLIST
    {

        public DBLIST()
        {
            
        }
        public DBLIST(int id, string name)
        {
            ID = id;
            NAME = name;
        }
        public DBLIST(int id, string name, string idParent)
        {
            ID = id;
            NAME = name;
            IDPARENT = idParent;
        }
        public DBLIST(int id, string name, bool auto)
        {
            ID = id;
            NAME = name;
            AUTO = auto;
        }
        /// <summary>
        /// Fills the connection fields, including REQUEST; PORT is kept as a string, so nothing
        /// here checks that it is numeric.
        /// </summary>
        public DBLIST(int id, string name, string sgbd, string port, string server, string database, string user, string password, string request)
        {
            ID = id;
            NAME = name;
            SGBD = sgbd;
            PORT = port;
            SERVER = server;
            DATABASE = database;
            USER = user;
            PASSWORD = password;
            REQUEST = request;
        }

        public int ID { get; set; }
        public string NAME { get; set; }
        public string SGBD { get; set; }
        public string PORT { get; set; }
        public string SERVER { get; set; }
        public string DATABASE { get; set; }
        public string USER { get; set; }
        public string PASSWORD { get; set; }
        public string REQUEST { get; set; }
        public bool AUTO { get; set; }
        public string IDPARENT { get; set; }
     
    }
    public class DBITEM
    {
        public DBITEM()
        {

        }
        public DBITEM(int id, string name)
        {
            ID = id;
            NAME = name;
        }
        public int ID { get; set; }
        public string NAME { get; set; }
     
    }
}
