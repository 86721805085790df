/*
 * Keeps one shared Client in a static field that init loads from the client XML file or creates
 * there, so init must run before the other methods, which all read Client. saveClientInXML writes
 * the customer back and records its mail in previousEmail. saveNewClientInDB and updateClientInDB
 * send the fields to the licence web service and re-save the file only when the reply parses as
 * success. ClientExistInDB looks the customer up by email, and isClientValid checks the fields
 * locally. Errors are logged and, when affichage is true, also shown in a message box.
 */
using InteractiveStudios.QlmLicenseLib;
using DRADEZA;
using OPI;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace TalraZo
{
	public static class ClientManager
	{
		/// <summary>
		/// Shared customer, replaced as a whole on each init.
		/// </summary>
		public static Client Client;

		/// <summary>
		/// Mail as last read from or written to the file, kept apart from Client.Mail, which is a
		/// public field and can change in between.
		/// </summary>
		public static string previousEmail = string.Empty;

		public static void init()
		{
			try
			{
				if (File.Exists(OBSConst.CLIENT_FILE))
				{
					Client = ObjectXMLSerializer<Client>.Load(OBSConst.CLIENT_FILE);
					previousEmail = Client.Mail;
					LogFileManager.Info(string.Format("Client file is loaded {0} ", new FileInfo(OBSConst.CLIENT_FILE).Name), typeof(ClientManager), null);
				}
				else
				{
					// With no file yet, an empty customer is created and written at once so the
					// file exists on the next start.
					Client = new Client();
					saveClientInXML(false);
					LogFileManager.Info(string.Format("New client file is loaded"), typeof(ClientManager), null);
				}
			}
			catch (Exception ex)
			{
				// On a load error the customer is reset to empty and that empty record is written
				// over the client file.
				Client = new Client();
				saveClientInXML(false);
				LogFileManager.Error(string.Format("Error of loading client file {0}, New client file is loaded", new FileInfo(OBSConst.CLIENT_FILE).Name), typeof(ClientManager), ex);
			}
		}

		/// <summary>
		/// previousEmail is updated only after Save returns, so a failed write leaves it pointing
		/// at the last stored mail; a failure is logged but never shown.
		/// </summary>
		public static void saveClientInXML(bool affichage)
		{
			try
			{
				ObjectXMLSerializer<Client>.Save(Client, OBSConst.CLIENT_FILE);
				previousEmail = Client.Mail;
				LogFileManager.Info(string.Format("{0}", I18n._("customer.saved")), typeof(ClientManager), null);

				if (affichage)
				{
					MessageBox.Show(I18n._("customer.saved"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", typeof(ClientManager), ex);
			}
		}

		public static void saveNewClientInDB(bool affichage)
		{
			try
			{
				string resultString = string.Empty, message = string.Empty;
				ILicenseInfo licenseInfo = new LicenseInfo();
				// The service fills resultString through the ref argument; the customer fields go
				// in the positional order AddUser takes them.
				LicenceManager.Licences[LicenceManager.ProductName].AddUser(LicenceManager.WebServiceUrl, Client.FullName, Client.Mail, Client.Tel, Client.Fax, "", Client.Company, Client.Adresse, Client.EmailRevendeur, Client.Ville, Client.NomRevendeur, Client.CodePostal, Client.Pays, "", "", true, ref resultString);
				// ParseResults fills message and decides success; only then is the file re-saved,
				// which also moves previousEmail to the current mail.
				if (LicenceManager.Licences[LicenceManager.ProductName].ParseResults(resultString, ref licenseInfo, ref message))
				{
					saveClientInXML(false);
				}

				if (affichage)
				{
					// Utility.GetMessage takes message by ref and may rewrite it before it is
					// displayed.
					Utility.GetMessage(ref message);
					MessageBox.Show(message, I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", typeof(ClientManager), ex);
				if (affichage)
				{
					MessageBox.Show(ex.Message, I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		public static void updateClientInDB(string mail, bool affichage)
		{
			try
			{
				string resultString = string.Empty, message = string.Empty;
				ILicenseInfo licenseInfo = new LicenseInfo();
				// The mail argument is passed separately from, and ahead of, Client.Mail, so the
				// two can differ in one call.
				LicenceManager.Licences[LicenceManager.ProductName].UpdateUser(LicenceManager.WebServiceUrl, mail, Client.FullName, Client.Mail, Client.Tel, Client.Fax, "", Client.Company, Client.Adresse, Client.EmailRevendeur, Client.Ville, Client.NomRevendeur, Client.CodePostal, Client.Pays, "", "", true, ref resultString);
				if (LicenceManager.Licences[LicenceManager.ProductName].ParseResults(resultString, ref licenseInfo, ref message))
				{
					saveClientInXML(false);
				}

				if (affichage)
				{
					Utility.GetMessage(ref message);
					MessageBox.Show(message, I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", typeof(ClientManager), ex);
				if (affichage)
				{
					MessageBox.Show(ex.Message, I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		public static bool ClientExistInDB(string email, bool affichage)
		{
			try
			{
				string resultString = string.Empty, message = string.Empty;
				ILicenseInfo licenseInfo = new LicenseInfo();
				DataSet dsCustomer = LicenceManager.Licences[LicenceManager.ProductName].GetCustomersInfo(LicenceManager.WebServiceUrl, "Email", " = ", " '" + (email ?? string.Empty).Replace("'", "''") + "'", ref resultString);
				if (affichage)
				{
					LicenceManager.Licences[LicenceManager.ProductName].ParseResults(resultString, ref licenseInfo, ref message);
					Utility.GetMessage(ref message);
					MessageBox.Show(message, I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				// Found means the first table of the returned set has at least one row.
				if (dsCustomer.Tables[0].Rows.Count == 0)
				{
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", typeof(ClientManager), ex);
				if (affichage)
				{
					MessageBox.Show(ex.Message, I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				// After any error the method answers true, as if the email were already
				// registered.
				return true;
			}
		}

		/// <summary>
		/// Checks run in order and the first failing one returns false: address, postcode, company,
		/// full name, town, country and reseller name need at least 2 characters, Tel must be
		/// numeric and at least 5 long, and both mails must pass Validator.isMail; Fax and IdClient
		/// are not checked. A null field or an uninitialised Client throws and ends in false.
		/// </summary>
		public static bool isClientValid()
		{
			try
			{
				if (Client.Adresse.Length < 2)
				{
					return false;
				}

				if (Client.CodePostal.Length < 2)
				{
					return false;
				}

				if (Client.Company.Length < 2)
				{
					return false;
				}

				if (!Validator.isMail(Client.Mail))
				{
					return false;
				}

				if (!Validator.isNumeric(Client.Tel) || Client.Tel.Length < 5)
				{
					return false;
				}

				if (Client.FullName.Length < 2)
				{
					return false;
				}

				if (Client.Ville.Length < 2)
				{
					return false;
				}

				if (Client.Pays.Length < 2)
				{
					return false;
				}

				if (Client.NomRevendeur.Length < 2)
				{
					return false;
				}

				if (!Validator.isMail(Client.EmailRevendeur))
				{
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", typeof(ClientManager), ex);
				return false;
			}
		}
	}
}
