using System.Collections.Generic;
using System.Xml.Serialization;
using System;

namespace ReleaseAPI {
    /// <summary>
    /// Représente une release produit.
    /// </summary>
    [XmlRoot("Release", Namespace = "SyviRio", IsNullable = false)]
    public class Release {
        /// <summary>
        /// XmlSerializer maps each public field to an element in the SyviRio namespace; renaming
        /// one changes the expected XML.
        /// </summary>
        public String Name;
        public String Description;
        /// <summary>
        /// Numéro de version au format XXYYZZAA où XX représente le numéro majeur de la version, YY le numéro mineur, ZZ le numéro de build et AA le numéro de révision en privé. Exemple : 4.5.1.2 = 4050102 , 2.1.2.10 = 2010210
        /// </summary>
        public Int32 Version;
        public DateTime Date;
        public String Notes;
        public String Changes;
        public List<Release> PreInstall;
        public List<Release> PostInstall;
    }
}
