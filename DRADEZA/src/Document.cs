/*
 * Defines the document record that moves through processing and the flat settings records stored
 * beside it. Document holds a live FileInfo, its Index objects, the workflow name, queue retry
 * fields and a string property map. SerializableDocument mirrors it with the file kept as a path
 * string so XmlSerializer can write it. Constructors convert one form to the other and share the
 * Index objects instead of cloning them. Most list and string builders skip indexes typed SYS or
 * OCR and swallow exceptions, returning what they gathered. DocumentQueue pairs a name with a FIFO
 * of documents.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace DRADEZA
{
    /// <summary>
    /// XML form of Document, written field by field. automatiqueRotation and deleteblankpages have
    /// no counterpart here, so those two flags do not survive a trip through this form.
    /// </summary>
    [XmlRoot("SerializableDocument", Namespace="DRADEZA", IsNullable = false)]    
    public class SerializableDocument
    {
        /// <summary>
        /// Initialized inline so every constructor starts from an empty list; the copying
        /// constructor appends to it.
        /// </summary>
        public List<String> RelatedFiles = new List<String>();
        public String File;
        public List<Index> Indexes;
        public String WorkflowName;
        public String MSQLastTimeSent;
        public Int32 MSQTryTimeCount;
        public String MSQErrorMsg;
        public Boolean IsToDelete;
        public Boolean IsPDFText;
        public String IdLadModel;
        public Boolean AddIndexesToKeywords;
        public List<string> SelectedIndexes;
        public Boolean IsIgnored { get; set; }
        public OPI.XmlSerializableDictionary<string, string> Properties = new OPI.XmlSerializableDictionary<string, string>();

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. SelectedIndexes and the string
        /// fields stay null until deserialization fills them.
        /// </summary>
        public SerializableDocument()
        {
            this.Indexes = new List<Index>();                        
            this.IsIgnored = false;
            this.Properties = new OPI.XmlSerializableDictionary<string,string>();
        }

        /// <summary>
        /// Reads document.File.FullName, so the source must have a File. The Indexes list is new
        /// but holds the same Index objects. Properties and SelectedIndexes are the very same
        /// instances, so a later edit through either object shows in the other. RelatedFiles is
        /// copied item by item into the inline list.
        /// </summary>
        public SerializableDocument(Document document)
        {
            File = document.File.FullName;
            this.Indexes = new List<Index>();
            WorkflowName = document.WorkflowName;
            MSQTryTimeCount = document.MSQTryTimeCount;
            MSQErrorMsg = document.MSQErrorMsg;
            for (int j = 0; j < document.Indexes.Count; j++)
            {
                Indexes.Add(document.Indexes[j]);
            }
            this.IsIgnored = document.IsIgnored;
            this.IsToDelete = document.IsToDelete;
            this.Properties = document.Properties;
            this.IdLadModel = document.IdLadModel;
            this.AddIndexesToKeywords = document.AddIndexesToKeywords;
            this.SelectedIndexes = document.SelectedIndexes;
            this.MSQLastTimeSent = document.MSQLastTimeSent;
            this.IsPDFText = document.IsPDFText;
            
            foreach (String Item in document.RelatedFiles)
            {
                RelatedFiles.Add(Item);
            }
        }
    }

    /// <summary>
    /// Settings record serialized to XML. All three values start as empty strings, so none is null
    /// after default construction.
    /// </summary>
    [XmlRoot("SharePointSettings", Namespace = "DRADEZA", IsNullable = false)]
    public class SharePointSettings
    {
        private string _sharePointAdress;
        private string _sharePointUser;
        private string _sharePointPwd;

        public SharePointSettings()
        {
            _sharePointAdress = "";
            _sharePointUser = "";
            _sharePointPwd = "";
        }
        public string SharePointAdress
        {
            get { return _sharePointAdress; }
            set { _sharePointAdress = value; }
        }
        public string SharePointUser
        {
            get { return _sharePointUser; }
            set { _sharePointUser = value; }
        }
        public string SharePointPwd
        {
            get { return _sharePointPwd; }
            set { _sharePointPwd = value; }
        }

    }

    /// <summary>
    /// Settings record holding a type name, a separator and ten string slots, Index1 to Index10.
    /// The default constructor sets every one to an empty string.
    /// </summary>
    [XmlRoot("SpoolType", Namespace = "DRADEZA", IsNullable = false)]
    public class SpoolType
    {
        private String _SpoolType;
        private String _Separator;
        private String _index1;
        private String _index2;
        private String _index3;
        private String _index4;
        private String _index5;
        private String _index6;
        private String _index7;
        private String _index8;
        private String _index9;
        private String _index10;

        public string Type { get { return _SpoolType; } set { _SpoolType = value; } }
        public string Separator { get { return _Separator; } set { _Separator = value; } }
        public string Index1 { get { return _index1; } set { _index1 = value; } }
        public string Index2 { get { return _index2; } set { _index2 = value; } }
        public string Index3 { get { return _index3; } set { _index3 = value; } }
        public string Index4 { get { return _index4; } set { _index4 = value; } }
        public string Index5 { get { return _index5; } set { _index5 = value; } }
        public string Index6 { get { return _index6; } set { _index6 = value; } }
        public string Index7 { get { return _index7; } set { _index7 = value; } }
        public string Index8 { get { return _index8; } set { _index8 = value; } }
        public string Index9 { get { return _index9; } set { _index9 = value; } }
        public string Index10 { get { return _index10; } set { _index10 = value; } }

        public SpoolType()
        {
            Type = "";
            Separator = "";
            Index1 = "";
            Index2 = "";
            Index3 = "";
            Index4 = "";
            Index5 = "";
            Index6 = "";
            Index7 = "";
            Index8 = "";
            Index9 = "";
            Index10 = "";
        }

        /// <summary>
        /// Stores each argument as given, nulls included. The arguments follow the order of the
        /// properties.
        /// </summary>
        public SpoolType(string type, string seperator, string index1, string index2, string index3, string index4, string index5, string index6, string index7, string index8, string index9, string index10)
        {
            Type = type;
            Separator = seperator;
            Index1 = index1;
            Index2 = index2;
            Index3 = index3;
            Index4 = index4;
            Index5 = index5;
            Index6 = index6;
            Index7 = index7;
            Index8 = index8;
            Index9 = index9;
            Index10 = index10;

        }


    }

    /// <summary>
    /// Working form of a document, built from a FileInfo, another Document, a SerializableDocument
    /// or an MSQDocument.
    /// </summary>
    [XmlRoot("Document", Namespace="DRADEZA", IsNullable = false)]    
    public class Document
    {        
        /// <summary>
        /// Every constructor leaves this list empty; callers that copy or rebuild a document add
        /// the related files themselves.
        /// </summary>
        public List<String> RelatedFiles = new List<String>();
        /// <summary>
        /// Null after the parameterless constructor. The FileInfo-based constructors and
        /// SerializableDocument(Document) expect it to be set.
        /// </summary>
        public FileInfo File;
        public List<Index> Indexes;
        public String WorkflowName;
        public String MSQLastTimeSent;
        public Int32 MSQTryTimeCount;
        public String MSQErrorMsg;
        public Boolean IsToDelete;
        public Boolean IsPDFText;
        public String IdLadModel;
        public Boolean AddIndexesToKeywords;
        public List<string> SelectedIndexes;
        public Boolean IsIgnored { get; set; }
        /// <summary>
        /// Only the Document(Document) constructor copies these two flags. The SerializableDocument
        /// and MSQDocument paths leave them false.
        /// </summary>
        public Boolean automatiqueRotation { get; set; }
        public Boolean deleteblankpages { get; set; }
        public OPI.XmlSerializableDictionary<string, string> Properties = new OPI.XmlSerializableDictionary<string, string>();

        public Document()
        {
            this.Indexes = new List<Index>();
                        
            this.IsIgnored = false;
            this.Properties = new OPI.XmlSerializableDictionary<string,string>();
        }

        /// <summary>
        /// Only the file, an empty index list and an empty property map are set. WorkflowName stays
        /// null, so FillNullIndexType cannot find a workflow file until it is assigned.
        /// </summary>
        public Document(FileInfo file)
        {
            this.File = file;

            this.IsIgnored = false;
            this.Indexes = new List<Index>();
            this.Properties = new OPI.XmlSerializableDictionary<string,string>();
        }

        /// <summary>
        /// Shallow copy. File, Properties, SelectedIndexes and each Index object are shared with
        /// the source; only the Indexes list itself is new. RelatedFiles stays empty: the
        /// splitters add the source's related files to each copy themselves.
        /// </summary>
        public Document(Document document)
        {
            this.File = document.File;
            this.Indexes = new List<Index>();
            WorkflowName = document.WorkflowName;
            MSQTryTimeCount = document.MSQTryTimeCount;
            MSQErrorMsg = document.MSQErrorMsg;
            for (int j = 0; j < document.Indexes.Count; j++)
            {
                Indexes.Add(document.Indexes[j]);
            }
            this.IsIgnored = document.IsIgnored;
            this.IsToDelete = document.IsToDelete;
            this.Properties = document.Properties;
            this.IdLadModel = document.IdLadModel;
            this.AddIndexesToKeywords = document.AddIndexesToKeywords;
            this.SelectedIndexes = document.SelectedIndexes;
            this.MSQLastTimeSent = document.MSQLastTimeSent;
            this.IsPDFText = document.IsPDFText;
            this.automatiqueRotation = document.automatiqueRotation;
            this.deleteblankpages = document.deleteblankpages;
        }

        /// <summary>
        /// Rebuilds a Document from its XML form. new FileInfo throws when the stored path is null
        /// or empty. Index objects are shared, not copied. RelatedFiles stays empty: the callers
        /// add the stored related files themselves.
        /// </summary>
        public Document(SerializableDocument document)
        {
            this.File = new FileInfo(document.File);
            this.Indexes = new List<Index>();
            WorkflowName = document.WorkflowName;
            MSQTryTimeCount = document.MSQTryTimeCount;
            MSQErrorMsg = document.MSQErrorMsg;
            for (int j = 0; j < document.Indexes.Count; j++)
            {
                Indexes.Add(document.Indexes[j]);
            }
            this.IsIgnored = document.IsIgnored;
            this.IsToDelete = document.IsToDelete;
            this.Properties = document.Properties;
            this.IdLadModel = document.IdLadModel;
            this.AddIndexesToKeywords = document.AddIndexesToKeywords;
            this.SelectedIndexes = document.SelectedIndexes;
            this.MSQLastTimeSent = document.MSQLastTimeSent;
            this.IsPDFText = document.IsPDFText;
        }

        /// <summary>
        /// Unlike the other conversions, this builds a new Index for each source index and copies
        /// five members. The Properties dictionary is still shared. The new Index() call leaves
        /// PluginProducer "" and IsIncluded true, and DMSIndex and Configurations stay null.
        /// IsIgnored and the other flags keep their defaults.
        /// </summary>
        public Document(MSQDocument msqDocument)
        {
            this.File = new FileInfo(msqDocument.File);
            this.Indexes = new List<Index>();

            foreach (Index Ind in msqDocument.Indexes)
            {
                Index Ind2 = new Index() { IsMandatory = Ind.IsMandatory, Name = Ind.Name, Properties = Ind.Properties, Type = Ind.Type, Value = Ind.Value };
                this.Indexes.Add(Ind2);
            }
            WorkflowName = msqDocument.WorkflowName;
            MSQTryTimeCount = msqDocument.TryTimes;
            MSQLastTimeSent = msqDocument.LastSendDate;
            MSQErrorMsg = msqDocument.ErrorMsg;
        }

        /// <summary>
        /// Matching ignores case through ToLower on both sides. An index with a null Name, or a
        /// null argument, throws inside the loop. The catch logs it and returns false, even if a
        /// later index would have matched.
        /// </summary>
        public bool IsExistingIndex(string indexname)
        {
            try
            {
                foreach (Index Ind in Indexes)
                {
                    if (Ind.Name.ToLower() == indexname.ToLower())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("IsExistingIndex",this.GetType(),ex);
                return false;
            }

        }

        /// <summary>
        /// Finds the first index whose Name equals indexName exactly, case included, and logs its
        /// value at Info level. When no index has that name, the name passed in is returned
        /// unchanged. Any exception gives "".
        /// </summary>
        public String GetIndexValue(String indexName)
        {
            try
            {
                foreach (Index index in Indexes)
                {
                    if (index.Name.Equals(indexName))
                    {
                        OPI.LogFileManager.Info("Index Value :" + index.Value, this.GetType(),null);
                        // Only the exact lowercase "date" type is reformatted: "12/05/2021"
                        // becomes "12-05-2021". This branch does not trim the value.
                        if (index.Type == "date")
                            return index.Value.Replace("/", "-");
                       
                        else
                            // FIX 10.1495 : Index value have space at the beginning and end of string
                            return (index.Value).Trim();
                    }
                   
                }

                return (indexName);
            }
            catch (Exception ex)
            {                
                return ("");
            }           
        }

        /// <summary>
        /// Lists names in list order. getIndexTypes, getIndexValues, getIndexValuesForDB and
        /// GetListsNames use the same SYS/OCR filter, so position i refers to the same index in
        /// each list. A null Type throws, and the catch returns the names gathered up to that
        /// point.
        /// </summary>
        public List<String> getIndexList()
        {
            List<String> listIndex = new List<String>();
            try
            {
                foreach (Index index in Indexes)
                {
                    if (index.Type.ToUpper() != "SYS" && index.Type.ToUpper() != "OCR")
                    {
                        listIndex.Add((index.Name));
                    }
                }
            }
            catch (Exception)
            {
            }
            return listIndex;
        }

        /// <summary>
        /// One entry per kept index, mapped through GetIndexType, so it stays aligned with
        /// getIndexList.
        /// </summary>
        public List<String> getIndexTypes()
        {
            List<String> listIndex = new List<String>();
            try
            {
                foreach (Index index in Indexes)
                {
                    if (index.Type.ToUpper() != "SYS" && index.Type.ToUpper() != "OCR")
                    {
                        listIndex.Add(GetIndexType(index));
                    }
                }
            }
            catch (Exception)
            {
            }
            return listIndex;
        }

        /// <summary>
        /// Case-sensitive mapping. "date" and "list" pass through and "numeric" becomes "number".
        /// Any other value, including "decimal", "text" or null (a switch on null falls to
        /// default), gives "string".
        /// </summary>
        public string GetIndexType(Index index)
        {
            try
            {
                switch (index.Type)
                {
                    case "date":
                    case "list":
                        return (index.Type);
                    case "numeric":
                        return ("number");
                    default:
                        return ("string");
                }
            }
            catch
            {
                return ("string");
            }
        }

        /// <summary>
        /// Raw values with no trimming or date rewriting. GetIndexValue and getIndexValuesForDB
        /// apply those.
        /// </summary>
        public List<String> getIndexValues()
        {
            List<String> listIndex = new List<String>();
            try
            {
                foreach (Index index in Indexes)
                {
                    if (index.Type.ToUpper() != "SYS" && index.Type.ToUpper() != "OCR")
                    {
                        listIndex.Add((index.Value));
                    }
                }
            }
            catch (Exception)
            {
            }

            return listIndex;
        }

        /// <summary>
        /// Builds values in the shape the database expects, aligned with getIndexList. A "date"
        /// index must have Properties with an INDEX_FORMAT key. A null map or a missing key throws,
        /// and the catch logs it and returns the values gathered so far. The "date" test is exact,
        /// while the formated test ignores case.
        /// </summary>
        public List<String> getIndexValuesForDB()
        {
            List<String> listIndex = new List<String>();
            try
            {
                foreach (Index index in Indexes)
                {
                    if (index.Type.ToUpper() != "SYS" && index.Type.ToUpper() != "OCR")
                    {
                        if (index.Type == "date")
                        {
                            // Example: "25/12/2021" with format "D(FR: jj/mm/aaaa)" splits on '/'
                            // into 25, 12 and 2021 and is stored as "2021-12-25".
                            switch (index.Properties["INDEX_FORMAT"])
                            {
                                case "D(FR: jj/mm/aaaa)":
                                case "D(FR: jj/mm/aa)":
                                case "D(UK: DD/MM/YYYY)":
                                case "D(DE: dd.mm.(yy)yy)":
                                case "D(DE: dd.mm.yyyy)":
                                    // The separator is taken from position 2, which assumes a
                                    // two-digit day. "dd.mm.yyyy" splits into three parts and
                                    // becomes "yyyy-mm-dd"; a two-digit year stays two digits. A
                                    // value under three characters is kept as it is.
                                    string[] DateParts = index.Value.Length > 2 ? index.Value.Split(index.Value[2]) : new string[0];
                                    if (DateParts.Length >= 3)
                                        listIndex.Add(DateParts[2] + "-" + DateParts[1] + "-" + DateParts[0]);
                                    else
                                        listIndex.Add((index.Value));
                                    break;

                                case "D(UK: YYYY-MM-DD)":
                                    listIndex.Add((index.Value));
                                    break;

                                default:
                                    // Other formats, such as the compact predefined ones, only
                                    // have commas turned into dots.
                                    listIndex.Add((index.Value.Replace(',', '.')));
                                    break;
                            }
                        }
                        else if (index.Type.ToUpper() == IndexAPI.INDEX_TYPE_FORMATED.ToUpper())
                        {
                            // Decimal commas become dots, so "1,5" is stored as "1.5".
                            listIndex.Add((index.Value).Replace(',', '.'));
                        }
                        else
                        {
                            listIndex.Add((index.Value));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("Cannot get Index Value", this.GetType(), ex);
            }

            return (listIndex);
        }
        
        /// <summary>
        /// Returns the names joined by spaces with a trailing space, and newlines are removed from
        /// each name: names "A" and "B" give "A B ". An exception discards the partial text and
        /// returns "".
        /// </summary>
        public String getIndexNames()
        {
            String IndexNames = "";
            try
            {
                foreach (Index index in Indexes)
                {
                    if (index.Type.ToUpper() != "SYS" && index.Type.ToUpper() != "OCR")
                    {
                        IndexNames = IndexNames + (index.Name).Replace("\n", "") + " ";
                    }
                }
            }
            catch (Exception)
            {
                return ("");
            }


            return (IndexNames);
        }

        /// <summary>
        /// Unlike the other builders, this keeps OCR-typed indexes and excludes only SYS. The null
        /// check comes first, so an index with no Type is kept. Each value has '/' turned into '-'
        /// and is followed by a space. A null Value throws, is logged, and yields "".
        /// </summary>
        public String getIndex()
        {
            string sigle = "";
            try
            {
                foreach (Index index in Indexes)
                {
                    if (index.Type == null || index.Type.ToUpper() != "SYS")
                    {
                        sigle = sigle + (index.Value).Replace('/', '-') + " ";
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("getIndex",this.GetType(),ex);
                return ("");
            }
            return (sigle);
        }

        /// <summary>
        /// Loads the workflow file named after WorkflowName from OBSConst.WORKFLOWS_FOLDER, so
        /// WorkflowName must be set. It fills only indexes whose Type is null or empty, and a name
        /// with no match in the workflow gets "". This changes the Index objects in place, and
        /// those objects may be shared with other Document copies.
        /// </summary>
        public void FillNullIndexType()
        {
            try
            {
                Workflow wf = WorkflowAPI.LoadWorkflowFromXML(OBSConst.WORKFLOWS_FOLDER + WorkflowName + ".wf");
                foreach (Index ind in this.Indexes)
                {
                    if (string.IsNullOrEmpty(ind.Type))
                        ind.Type = GetIndexTypeFromWF(ref wf, ind.Name);
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("FillNullIndexType",this.GetType(),ex);
            }

        }

        /// <summary>
        /// Matches names against the workflow's ListIndex, ignoring case, and the first match wins.
        /// Any exception, such as a missing configuration, is logged and gives "".
        /// </summary>
        private string GetIndexTypeFromWF(ref Workflow wf, string Indexname)
        {
            try
            {
                foreach (Index ind in wf.WorkflowConfiguration.ListIndex)
                {
                    if (ind.Name.ToLower() == Indexname.ToLower())
                    {
                        return ind.Type;
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("GetIndexTypeFromWF",this.GetType(),ex);
                return "";
            }
        }

        /// <summary>
        /// One entry per kept index, aligned with getIndexList. The inner catch turns a missing
        /// LIST_NAME key or a null Properties map into "", so one index without a list does not end
        /// the loop.
        /// </summary>
        public List<String> GetListsNames()
        {
            List<String> Values = new List<String>();
            try
            {
                foreach (Index index in Indexes)
                {
                    if (index.Type.ToUpper() != "SYS" && index.Type.ToUpper() != "OCR")
                        try
                        {
                            Values.Add(index.Properties[IndexAPI.INDEX_PROPERTY_LIST_NAME]);
                        }
                        catch
                        {
                            Values.Add("");
                        }
                }
            }
            catch (Exception)
            {
            }

            return Values;
        }


    }

    /// <summary>
    /// A named FIFO of documents. Name stays null with the parameterless constructor.
    /// </summary>
    public class DocumentQueue
    {
        public string Name;
        public Queue<Document> Queue;
        public DocumentQueue()
        {
            Queue = new Queue<Document>();
        }

        public DocumentQueue(string name)
        {
            this.Name = name;
            Queue = new Queue<Document>();
        }
    }

}
