/*
 * Represents a workflow by id and name, together with the portal document type id it may be mapped
 * to. IsModel is true whenever Id is non-empty. IsModel and IsMappedModel are computed on each
 * read, and the IdTypeDocPortal setter also announces IsMappedModel so views re-evaluate it.
 */
using System.Linq;

namespace OBSPluginOutputOBPortal
{
    public class OBSWorkflowModel : PropertyChangedClass
    {
        #region Property
        private string _id;
        private string _name;
        private int _idTypeDocPortal;

        #endregion Property

        #region Object Property

        public OBSWorkflowModel()
        {
        }

        public OBSWorkflowModel(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public OBSWorkflowModel(string id, string name, int idTypeDocPortal)
        {
            Id = id;
            Name = name;
            IdTypeDocPortal = idTypeDocPortal;
        }

        #endregion Object Property

        #region Public Property

        public string Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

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

        public bool IsModel
        {
            get
            {
                return !string.IsNullOrEmpty(Id);
            }
        }

        public int IdTypeDocPortal
        {
            get
            {
                return _idTypeDocPortal;
            }

            set
            {
                _idTypeDocPortal = value;
                OnPropertyChanged("IdTypeDocPortal");
                // IsMappedModel has no setter and depends on IdTypeDocPortal, so it must be
                // announced here or bound views keep the old result.
                OnPropertyChanged("IsMappedModel");
            }
        }

        public bool IsMappedModel
        {
            get
            {
                // Read from the static plugin on each access; its outputs can change without any
                // event from this class. With IdTypeDocPortal = 5 the result is true only if the
                // plugin exists and some output has IdDocumentType 5. An id of 0 returns false
                // before any output is scanned.
                DRADEZA.Plugin pluginOutput = DRADEZA.PluginAPI.PluginOutputOBPortal;

                return (pluginOutput != null
                    && IdTypeDocPortal != 0
                    && pluginOutput.Outputs.Cast<DRADEZA.PortalOutput>().Any(o => o.IdDocumentType == IdTypeDocPortal));
            }
        }

        #endregion Public Property
    }
}
