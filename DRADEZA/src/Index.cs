/*
 * Models one named value attached to a document: its type, a string property map, SQL
 * configurations and a DMS field mapping held in DMSIndex. The constructors set different members.
 * Only the parameterless and IndexLAD ones set IsMandatory and IsIncluded to true, while the
 * others leave both false and unset members null. The copy constructor shares Properties and
 * copies DMSIndex and the Configurations list, while Clone builds a fresh map with two keys.
 * DMSIndex serializes its type, mandatory flag and id as XML attributes and its name as element
 * text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRADEZA
{    
    [XmlRoot("Index", Namespace="DRADEZA", IsNullable = false)]    
    public class Index
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string PluginProducer { get; set; }
        public string Type { get; set; }
        public OPI.XmlSerializableDictionary<string, string> Properties { get; set; }
        public List<IndexSQL> Configurations { get; set; }
        public DMSIndex DMSIndex { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsIncluded { get; set; }
        /// <summary>The key the index is found by among a model's indexes (its name); not stored.</summary>
        [XmlIgnore] public string ModelIndex { get { return Name; } }

        /// <summary>
        /// Type, Properties, Configurations and DMSIndex stay null.
        /// </summary>
        public Index()
        {
            this.IsMandatory = true;
            this.Value = "";
            this.PluginProducer = "";
            this.IsIncluded = true;
        }

        /// <summary>
        /// This constructor and the value/type/properties/producer overloads below leave
        /// IsMandatory and IsIncluded false. Members they do not take stay null.
        /// </summary>
        public Index(string name)
        {
            this.Name = name;
        }
        
        public Index(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public Index(string name, string value, string type)
        {
            this.Name = name;
            this.Value = value;
            this.Type = type;
        }

        public Index(string name, string value, string type, OPI.XmlSerializableDictionary<string, string> properties)
        {
            this.Name = name;
            this.Value = value;
            this.Type = type;
            this.Properties = properties;
         }

        public Index(string name, string value, string type, string pluginProducer)
        {
            this.Name = name;
            this.Value = value;
            this.Type = type;
            this.PluginProducer = pluginProducer;
        }

        /// <summary>
        /// The DMSIndex copy constructor reads the argument's members, so a null dmsIndex throws
        /// NullReferenceException.
        /// </summary>
        public Index(string name, string value, string type, string pluginProducer,DMSIndex dmsIndex)
        {
            this.Name = name;
            this.Value = value;
            this.Type = type;
            this.PluginProducer = pluginProducer;
            this.DMSIndex = new DMSIndex(dmsIndex);
        }

        /// <summary>
        /// A null argument leaves every member at its default (false or null). Properties is shared
        /// with the source, DMSIndex gets its own copy, and Configurations is a new list holding
        /// the same IndexSQL items. Members that are null in the source stay null here.
        /// </summary>
        public Index(Index index)
        {
            if (index != null)
            {
                this.IsMandatory = index.IsMandatory;
                if (index.Name != null)
                {
                    this.Name = index.Name;
                }

                if (index.Value != null)
                {
                    this.Value = index.Value;
                }

                if (index.Type != null)
                {
                    this.Type = index.Type;
                }
                if (index.Properties != null)
                {
                    this.Properties = index.Properties;
                }
                this.IsIncluded = index.IsIncluded;
                if (index.PluginProducer != null)
                {
                    this.PluginProducer = index.PluginProducer ;
                }
                if (index.DMSIndex != null)
                {
                    this.DMSIndex = new DMSIndex(index.DMSIndex);
                }
                if (index.Configurations != null)
                {
                    this.Configurations = new List<IndexSQL>(index.Configurations);
                }
            }
        }

        /// <summary>
        /// Properties gets a new map that keeps only PARENT_LIST_NAME and LEVEL, so keys such as
        /// INDEX_FORMAT are dropped. Configurations is not copied. Both this.Properties and
        /// this.DMSIndex must be non-null or the call throws.
        /// </summary>
        public Index Clone()
        {
            Index index = new Index();
            index.IsMandatory = this.IsMandatory;
            index.Name = this.Name;
            index.Value = this.Value;
            index.Type = this.Type;
            index.Properties = new OPI.XmlSerializableDictionary<string, string>();
            if(this.Properties.ContainsKey(IndexAPI.ParentListName))
                index.Properties.Add(IndexAPI.ParentListName, this.Properties[IndexAPI.ParentListName]);
            if (this.Properties.ContainsKey(IndexAPI.Level))
                index.Properties.Add(IndexAPI.Level, this.Properties[IndexAPI.Level]);
            index.IsIncluded = this.IsIncluded;
            index.PluginProducer = this.PluginProducer;
            index.DMSIndex = new DMSIndex(this.DMSIndex);
            return index;
        }

        /// <summary>
        /// Type is first set to the enum's name and then replaced for Text, Decimal, Number and
        /// Date, so other enum members keep the enum name. For Date, the first option named
        /// LAD_DATE_FORMAT gives INDEX_FORMAT ("" when absent), and LENGHT is set to "50". Non-date
        /// indexes keep Properties null.
        /// </summary>
        public Index(IndexLAD indexLad)
        {
            this.Name = indexLad.Name;
            this.Value = indexLad.Value;
            this.Type = indexLad.Type.ToString();
            this.PluginProducer = IndexAPI.PluginProducerLadManager;
            this.IsMandatory = indexLad.Mandatory;
            this.IsIncluded = true;
            switch (indexLad.Type)
            {
                case EnumModel.IndexType.Text:
                    this.Type = IndexAPI.INDEX_TYPE_TEXT;
                    break;
                case EnumModel.IndexType.Decimal:
                    this.Type = IndexAPI.INDEX_TYPE_DECIMAL;
                    break;
                case EnumModel.IndexType.Number:
                    this.Type = IndexAPI.INDEX_TYPE_NUMERIC;
                    break;
                case EnumModel.IndexType.Date:
                    this.Type = IndexAPI.INDEX_TYPE_DATE;
                    string dateFormat = string.Empty;
                    foreach (Option option in indexLad.Options)
                    {
                        if (option.Name.Equals(IndexAPI.LadIndexDateformat))
                        {
                            dateFormat = option.Value;
                            break;
                        }
                    }
                    this.Properties = new OPI.XmlSerializableDictionary<string, string>();
                    this.Properties.Add(IndexAPI.INDEX_PROPERTY_FORMAT, dateFormat);
                    this.Properties.Add(IndexAPI.INDEX_PROPERTY_LENGHT, "50");
                    break;
            }
            this.DMSIndex = new DMSIndex();
        }
    }

    /// <summary>
    /// Mapping of an index to a DMS field. The default and type-only constructors set ID and Name
    /// to "", and Mandatory to false.
    /// </summary>
    public class DMSIndex
    {
        [XmlAttribute("DMSType")]
        public DMSType DMSType{ get; set; }
         [XmlAttribute("mandatory")]
        public bool Mandatory { get; set; }
        [XmlAttribute("id")]
        public string ID { get; set; }
        [XmlText]
        public string Name { get; set; }


        public DMSIndex()
        {
            this.DMSType = DMSType.None;
            this.Mandatory = false;
            this.ID = "";
            this.Name = "";
        }
        public DMSIndex(DMSType DmsType, bool mandatory, string id, string value)
        {
            this.DMSType = DmsType;
            this.Mandatory = mandatory;
            this.ID = id;
            this.Name = value;
        }

        /// <summary>
        /// Copies member by member; the argument must not be null.
        /// </summary>
        public DMSIndex(DMSIndex dmsIndex)
        {
            this.DMSType = dmsIndex.DMSType;
            this.Mandatory = dmsIndex.Mandatory;
            this.ID = dmsIndex.ID;
            this.Name = dmsIndex.Name;
        }

        public DMSIndex(DMSType DmsType)
        {
            this.DMSType = DmsType;
            this.Mandatory = false;
            this.ID = "";
            this.Name = "";
        }
                
    }

}
