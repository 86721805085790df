using System;
using System.Collections.Generic;
using OPI;



namespace DRADEZA
{
    /// <summary>
    /// Classe de liaison avec le plugin de sortie blackListProcess, chargé d'empêcher la sortie d'un fichier dont le nom contient des mots interdits dans un fichier de blackListe.
    /// </summary>
    public class BLOutput : WindowsOutput
    {
        public List<string> BlackList { get; set; }
        public bool CutOutput { get; set; }
        public string OutputFolderName { get; set; }

        public BLOutput()
            : base()
        {
            // Starts with an empty black list so callers can add words without a null check.
            BlackList = new List<string>();
            DocFormat = "";
            DocQuality = String.Empty;
            CutOutput = false;
            OutputFolderName = String.Empty;
        }

        /// <summary>
        /// Copies the black list into a new list, so editing the copy's words leaves the source
        /// output unchanged; the remaining settings come from the WindowsOutput copy constructor.
        /// </summary>
        public BLOutput(BLOutput itemNode)
            : base(itemNode)
        {
            BlackList = new List<string>(itemNode.BlackList);
            CutOutput = itemNode.CutOutput;
            OutputFolderName = itemNode.OutputFolderName;
        }
    }
}
