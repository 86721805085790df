/*
 * Holds one customer's contact and reseller details as public string fields, serialized to XML
 * with root element Client in namespace TalraZo.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TalraZo
{
	[XmlRoot("Client", Namespace = "TalraZo", IsNullable = false)]
	public class Client
	{
		public string IdClient;
		public string FullName;
		public string Company;
		public string Mail;
		public string Tel;
		public string Fax;
		public string Adresse;
		public string CodePostal;
		public string Ville;
		public string Pays;
		public string NomRevendeur;
		public string EmailRevendeur;

		/// <summary>
		/// constructeur par defaut
		/// </summary>
		public Client()
		{
			// Every field starts as the empty string, so a new customer, or one loaded from XML
			// that lacks an element, has non-null fields for the Length checks in
			// ClientManager.isClientValid.
			IdClient = string.Empty;
			FullName = string.Empty;
			Company = string.Empty;
			Mail = string.Empty;
			Tel = string.Empty;
			Fax = string.Empty;
			Adresse = string.Empty;
			CodePostal = string.Empty;
			Ville = string.Empty;
			Pays = string.Empty;
			NomRevendeur = string.Empty;
			EmailRevendeur = string.Empty;
		}
	}
}
