/*
 * Output subtype that adds a list of index entries and a document type id. XML serialisation
 * writes the list as an Indexes element holding Index children.
 */
using System;
using System.Xml.Serialization;

namespace DRADEZA
{
    public class PortalOutput : Output
    {
        [XmlArray("Indexes"), XmlArrayItem("Index", typeof(Index))]
        public System.Collections.Generic.List<Index> Indexes { get; set; }

        public int IdDocumentType { get; set; }

        public PortalOutput()
        {
        }

        /// <summary>
        /// outputType goes to DocType and docType goes to DocFormat. The indexes are copied into a
        /// new list, so later changes to the caller's list are not seen, and a null list throws.
        /// IdDocumentType stays 0.
        /// </summary>
        public PortalOutput(string idModel, string inputType, string outputType, string docType, string docQuality, System.Collections.Generic.List<Index> indexes)
        {
            this.IdModel = idModel;
            this.DocType = outputType;
            this.DocFormat = docType;
            this.DocQuality = docQuality;
            this.Indexes = new System.Collections.Generic.List<Index>();
            foreach (Index index in indexes)
            {
                this.Indexes.Add(index);
            }

        }
    }
}
