/*
 * Describes one index: its name, its type, whether it is mandatory, the product plugin it belongs
 * to, the list that supplies its values and the portal index id it is linked to. Every property
 * except IdList raises PropertyChanged when set, so views bound to IdList are not refreshed when
 * it changes.
 */
using System;

namespace OBSPluginOutputOBPortal
{
    public class OBSIndexModel : PropertyChangedClass
    {
        #region Constructors & Destructor

        public OBSIndexModel() { }

        /// <summary>
        /// Assigns through the property setters, so each assignment except IdList fires a change
        /// event. IdIndexPortal is not a parameter and stays at 0.
        /// </summary>
        public OBSIndexModel(string name, string type, bool isMandatory, string pluginProducer, string idList)
        {
            Name = name;
            Type = type;
            IsMandatory = isMandatory;
            PluginProducer = pluginProducer;
            IdList = idList;
        }

        #endregion Constructors & Destructor

        #region Property

        private string _name;
        private string _type;
        private bool _isMandatory;
        private int _idIndexPortal;
        private string _pluginProducer;

        #endregion Property

        #region Public Property

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        public bool IsMandatory
        {
            get
            {
                return _isMandatory;
            }
            set
            {
                _isMandatory = value;
                OnPropertyChanged("IsMandatory");
            }
        }

        /// <summary>
        /// Portal-side index id; it holds 0, the field default, until a caller sets it, because
        /// neither constructor assigns it.
        /// </summary>
        public int IdIndexPortal
        {
            get
            {
                return _idIndexPortal;
            }
            set
            {
                _idIndexPortal = value;
                OnPropertyChanged("IdIndexPortal");
            }
        }

        /// <summary>
        /// Nom du modèle produit correspondant à l'index. C'est le nom du plugin produit
        /// </summary>
        public string PluginProducer
        {
            get
            {
                return _pluginProducer;
            }
            set
            {
                _pluginProducer = value;
                OnPropertyChanged("PluginProducer");
            }
        }

        /// <summary>
        /// Id de la liste qui a généré les valeurs possibles de l'index
        /// </summary>
        public string IdList { get; set; }

        #endregion Public Property
    }
}
