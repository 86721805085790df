/*
 * Carries the settings of a portal output: stock, class, enterprise and respondent identifiers,
 * ten ordered metadata slots, a dossier identifier, three further identifiers and a list of
 * metadata ids to exclude.
 */
using System.Collections.Generic;

namespace DRADEZA
{
    public class PortalOutput : Output
    {
        public string IdStock { get; set; }
        /// <summary>
        /// Integer ids of the metadata to leave out; the constructor creates it empty rather than
        /// null.
        /// </summary>
        public List<int> IdMetaDataExcluded { get; set; }
        public string EnterpriseIdDocnet { get; set; }
        public string RespondentIdDocnet { get; set; }
        public string IdClass { get; set; }
        public string FirstMetaData { get; set; }
        public string SecondMetaData { get; set; }
        public string ThirdMetaData { get; set; }
        public string FourthMetaData { get; set; }
        public string FifthMetaData { get; set; }
        public string SixthMetaData { get; set; }
        public string SeventhMetaData { get; set; }
        public string EighthMetaData { get; set; }
        public string NinthMetaData { get; set; }
        public string TenthMetaData { get; set; }
        //XLE
        public string IdFlussi { get; set; }

        public string CodiceSaea { get; set; }

        public string TipoModello { get; set; }


        
        public string IdDossier { get; set; }

        /// <summary>
        /// Sets every string property, including the inherited Description, DocFormat, DocQuality
        /// and DocType, to an empty string and creates the exclusion list, so a new instance holds
        /// no null strings and no null list.
        /// </summary>
        public PortalOutput() : base()
        {
            IdStock = string.Empty;
            Description = string.Empty;
            EnterpriseIdDocnet = string.Empty;
            RespondentIdDocnet = string.Empty;
            IdClass = string.Empty;
            FirstMetaData = string.Empty;
            SecondMetaData = string.Empty;
            ThirdMetaData = string.Empty;
            FourthMetaData = string.Empty;
            FifthMetaData = string.Empty;
            SixthMetaData = string.Empty;
            SeventhMetaData = string.Empty;
            EighthMetaData = string.Empty;
            NinthMetaData = string.Empty;
            TenthMetaData = string.Empty;
            //XLE
            IdFlussi = string.Empty;
            CodiceSaea = string.Empty;
            TipoModello = string.Empty;
            

            IdDossier = string.Empty;

            DocFormat = string.Empty;
            DocQuality = string.Empty;
            DocType = string.Empty;

            IdMetaDataExcluded = new List<int>();
        }
    }
}
