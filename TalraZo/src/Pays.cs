/*
 * Loads two string lists from the country XML file at OBSConst.PAYS_FILE and exposes them through
 * the static PaysManager.Pays property. The property is null until PaysManager.init runs. After
 * init it is never null, because a missing file and a failed load both fall back to an empty Pays.
 */
using DRADEZA;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalraZo
{
    [XmlRoot("Pays", Namespace = "SyviRio", IsNullable = false)]
    public class Pays
    {
        public List<string> PaysFR;

        public List<string> PaysEN;

        /// <summary>
        /// Both lists start empty rather than null. XmlSerializer also needs this public
        /// parameterless constructor.
        /// </summary>
        public Pays()
        {
            this.PaysFR = new List<string>();
            this.PaysEN = new List<string>();
        }
    }

    public static class PaysManager
    {
        public static Pays Pays
        {
            get;
            private set;
        }

        public static void init()
        {
            try
            {
                if (System.IO.File.Exists(OBSConst.PAYS_FILE))
                {
                    Pays = OPI.ObjectXMLSerializer<Pays>.Load(OBSConst.PAYS_FILE);
                    OPI.LogFileManager.Info("Country file is loaded " + new System.IO.FileInfo(OBSConst.PAYS_FILE).Name, typeof(PaysManager), null);
                }
                else
                {
                    Pays = new Pays();
                    OPI.LogFileManager.Info("Country file doesn't exist, empty list is loaded", typeof(PaysManager), null);
                }
            }
            catch (Exception exc)
            {
                Pays = new Pays();
                OPI.LogFileManager.Error(String.Format("Error while loading country file {0}, empty list is loaded", new System.IO.FileInfo(OBSConst.PAYS_FILE).Name), typeof(PaysManager), exc);
            }
        }
    }
}
