/*
 * Keeps the e-mail notification settings in PreferencesManager and sends HTML notification mails
 * over SMTP with them. The public properties read and write through PreferencesManager on every
 * access, so nothing is cached here and every value, flags included, is a string. init fills
 * missing settings with defaults. Validate checks the stored values and returns a message.
 * SendMail and SendTestMail build a message and an SmtpClient from the same properties, and they
 * send only when the enable flag parses as true.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
namespace OPI
{
	public static class EmailNotificationManager
	{
		/// <summary>
		/// Each PREF_ string is the preference key for the property that follows it, and the getter
		/// and setter both use that same key.
		/// </summary>
		private static String PREF_EMAIL_NOTIFICATION_SMTP_USER = "EMAIL_NOTIFICATION_SMTP_USER";
		public static String EMAIL_NOTIFICATION_SMTP_USER{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_SMTP_USER);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_SMTP_USER, value);
			}
		}

		private static String PREF_EMAIL_NOTIFICATION_SMTP_PWD = "EMAIL_NOTIFICATION_SMTP_PWD";
		/// <summary>
		/// The stored value is the output of EncryptString, and the getter returns DecryptString of
		/// it. Writing straight to PreferencesManager under this key would skip that pairing.
		/// </summary>
		public static String EMAIL_NOTIFICATION_SMTP_PWD{
			get{
				return EncryptionDecryption.DecryptString(PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_SMTP_PWD));
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_SMTP_PWD, EncryptionDecryption.EncryptString(value));
			}
		}

		private static String PREF_EMAIL_NOTIFICATION_SMTP_SERVER = "EMAIL_NOTIFICATION_SMTP_SERVER";
		public static String EMAIL_NOTIFICATION_SMTP_SERVER{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_SMTP_SERVER);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_SMTP_SERVER, value);
			}
		}

		private static String PREF_EMAIL_NOTIFICATION_SMTP_PORT = "EMAIL_NOTIFICATION_SMTP_PORT";
		public static String EMAIL_NOTIFICATION_SMTP_PORT{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_SMTP_PORT);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_SMTP_PORT, value);
			}
		}

		private static String PREF_EMAIL_NOTIFICATION_FROM = "EMAIL_NOTIFICATION_FROM";
		public static String EMAIL_NOTIFICATION_FROM{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_FROM);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_FROM, value);
			}
		}

		private static String PREF_EMAIL_NOTIFICATION_TO = "EMAIL_NOTIFICATION_TO";
		public static String EMAIL_NOTIFICATION_TO{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_TO);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_TO, value);
			}
		}
		private static String PREF_EMAIL_NOTIFICATION_IS_SMTP_AUTH = "EMAIL_NOTIFICATION_IS_SMTP_AUTH";
		/// <summary>
		/// Booleans are stored as "True" or "False" text, and readers get them back with
		/// Boolean.TryParse.
		/// </summary>
		public static String EMAIL_NOTIFICATION_IS_SMTP_AUTH{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_IS_SMTP_AUTH);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_IS_SMTP_AUTH, value);
			}
		}

		private static String PREF_EMAIL_NOTIFICATION_TIME_HOUR = "EMAIL_NOTIFICATION_TIME_HOUR";
		public static String EMAIL_NOTIFICATION_TIME_HOUR{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_TIME_HOUR);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_TIME_HOUR, value);
			}
		}

		private static String PREF_EMAIL_NOTIFICATION_TIME_MIN = "EMAIL_NOTIFICATION_TIME_MIN";
		public static String EMAIL_NOTIFICATION_TIME_MIN{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_TIME_MIN);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_TIME_MIN, value);
			}
		}
		private static String PREF_EMAIL_NOTIFICATION_IS_USED_EMAIL = "EMAIL_NOTIFICATION_IS_USED_EMAIL";
		public static String EMAIL_NOTIFICATION_IS_USED_EMAIL{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_IS_USED_EMAIL);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_IS_USED_EMAIL, value);
			}
		}
		private static String PREF_EMAIL_NOTIFICATION_ENABLE_SSL = "EMAIL_NOTIFICATION_ENABLE_SSL";
		public static String EMAIL_NOTIFICATION_ENABLE_SSL{
			get{
				return PreferencesManager.GetValueOfAttribute(PREF_EMAIL_NOTIFICATION_ENABLE_SSL);
			}
			set{
				PreferencesManager.SetAttributeValue(PREF_EMAIL_NOTIFICATION_ENABLE_SSL, value);
			}
		}
		
		/// <summary>
		/// Initialisation du manager
		/// </summary>
		/// <returns>OK=1 ERREUR=0</returns>
		public static int init(){
			// Flags that are null or empty become "False". Text settings are set to "" only when
			// null, so an existing empty value is left as it is. Returns 1, or logs and returns 0
			// if a preference access throws.
			try{
				
				//switch data null
				if(String.IsNullOrEmpty(EMAIL_NOTIFICATION_IS_USED_EMAIL)){
					EMAIL_NOTIFICATION_IS_USED_EMAIL = false.ToString();
				}
				
				if(String.IsNullOrEmpty(EMAIL_NOTIFICATION_IS_SMTP_AUTH)){
					EMAIL_NOTIFICATION_IS_SMTP_AUTH = false.ToString();
				}
				
				if(EMAIL_NOTIFICATION_SMTP_USER == null){
					EMAIL_NOTIFICATION_SMTP_USER = "";
				}
				
				// This test runs on the decrypted value, and assigning "" stores the encrypted
				// form of an empty string.
				if(EMAIL_NOTIFICATION_SMTP_PWD == null){
					EMAIL_NOTIFICATION_SMTP_PWD = "";
				}
				
				if(EMAIL_NOTIFICATION_SMTP_SERVER == null){
					EMAIL_NOTIFICATION_SMTP_SERVER = "";
				}
				
				if(EMAIL_NOTIFICATION_SMTP_PORT == null){
					EMAIL_NOTIFICATION_SMTP_PORT = "";
				}
				
				if(EMAIL_NOTIFICATION_FROM == null){
					EMAIL_NOTIFICATION_FROM = "";
				}
				
				if(EMAIL_NOTIFICATION_TO == null){
					EMAIL_NOTIFICATION_TO = "";
				}
				
				if(EMAIL_NOTIFICATION_TIME_HOUR == null){
					EMAIL_NOTIFICATION_TIME_HOUR = "";
				}
				
				if(EMAIL_NOTIFICATION_TIME_MIN == null){
					EMAIL_NOTIFICATION_TIME_MIN = "";
				}
				
				return 1;
			}catch(Exception e){
				LogFileManager.Error("", typeof(EmailNotificationManager), e);
				return 0;
			}
		}
		
		/// <summary>
		/// Returns false without sending unless the enable flag parses as true. Boolean.TryParse
		/// ignores case, so "True" or "true" enable it, while "1" or "" leave it false.
		/// </summary>
		public static bool SendMail(String _MailBody){
			try{
				//on check la config pour activer ou pas les mails
				Boolean isUsed = false;
				Boolean.TryParse(EMAIL_NOTIFICATION_IS_USED_EMAIL, out isUsed);
				if(!isUsed){
					return false;
				}
				
				//mail à envoyer
				MailMessage mail = new MailMessage(new MailAddress(EMAIL_NOTIFICATION_FROM), new MailAddress(EMAIL_NOTIFICATION_TO));
				// The subject is the product name, a colon, then the localized text, for example
				// "OPI:" followed by the translated subject.
				mail.Subject = Application.ProductName + ":" + I18n._("OPI.EmailNotification.Subject");
				mail.BodyEncoding = Encoding.UTF8;
				mail.IsBodyHtml = true;
				mail.Body = _MailBody;

				//server creation
				SmtpClient smtpClient = new SmtpClient(EMAIL_NOTIFICATION_SMTP_SERVER, Int32.Parse(EMAIL_NOTIFICATION_SMTP_PORT));
				NetworkCredential networkCredential = new NetworkCredential(EMAIL_NOTIFICATION_SMTP_USER, EMAIL_NOTIFICATION_SMTP_PWD);
				smtpClient.UseDefaultCredentials = false;
				smtpClient.Credentials = networkCredential;
				
				//mail ssl
				Boolean enableSSL = false;
				// If parsing fails, enableSSL stays false, so SSL is on only for a stored value
				// like "True".
				Boolean.TryParse(EMAIL_NOTIFICATION_ENABLE_SSL, out enableSSL);
				smtpClient.EnableSsl = enableSSL;
				
				//send mail
				smtpClient.Send(mail);
				// Reached only when Send returned without throwing. A bad address, an empty port
				// or an SMTP failure all end in the catch.
				return true;
			}catch(Exception e){
				LogFileManager.Error("", typeof(EmailNotificationManager), e);
				return false;
			}
		}
		
		/// <summary>
		/// Follows the same path as SendMail, but the body and subject come from the test strings.
		/// errorMsg is assigned only in the catch, so a false result caused by disabled
		/// notifications leaves the caller's value unchanged.
		/// </summary>
		public static bool SendTestMail(ref Exception errorMsg){
			try{
				//on check la config pour activer ou pas les mails
				Boolean isUsed = false;
				Boolean.TryParse(EMAIL_NOTIFICATION_IS_USED_EMAIL, out isUsed);
				if(!isUsed){
					return false;
				}
				
				//mail à envoyer
				String mailBody = I18n._("OPI.EmailNotification.TSTMAIL.BODY");
				String mailSubject = I18n._("OPI.EmailNotification.TSTMAIL.HEADER");
				MailMessage mail = new MailMessage(new MailAddress(EMAIL_NOTIFICATION_FROM), new MailAddress(EMAIL_NOTIFICATION_TO));
				mail.Subject = mailSubject;
				mail.BodyEncoding = Encoding.UTF8;
				mail.IsBodyHtml = true;
				mail.Body = mailBody;

				//server creation
				SmtpClient smtpClient = new SmtpClient(EMAIL_NOTIFICATION_SMTP_SERVER, Int32.Parse(EMAIL_NOTIFICATION_SMTP_PORT));
				NetworkCredential networkCredential = new NetworkCredential(EMAIL_NOTIFICATION_SMTP_USER, EMAIL_NOTIFICATION_SMTP_PWD);
				smtpClient.UseDefaultCredentials = false;
				smtpClient.Credentials = networkCredential;
				
				//mail ssl
				Boolean enableSSL = false;
				Boolean.TryParse(EMAIL_NOTIFICATION_ENABLE_SSL, out enableSSL);
				smtpClient.EnableSsl = enableSSL;
				
				//send mail
				smtpClient.Send(mail);
				return true;
			}catch(Exception e){
				LogFileManager.Error("", typeof(EmailNotificationManager), e);	
				errorMsg = e;
				return false;
			}
		}
		
		
		/// <summary>
		/// Returns String.Empty when notifications are disabled or every check passes. Otherwise it
		/// returns the localized message of the first failing check, in this order: sender,
		/// recipient, port, then server. If an exception is thrown, it returns "UNKNOWN ERROR".
		/// </summary>
		public static String Validate(){
			try{
				
				//on check la config pour activer ou pas les mails
				Boolean isUsed = false;
				Boolean.TryParse(EMAIL_NOTIFICATION_IS_USED_EMAIL, out isUsed);
				if(isUsed){
					//check the mail
					if(!Validator.isMail(EMAIL_NOTIFICATION_FROM)){
						return I18n._("OPI.EmailNotification.ERRORSENDER");
					}
					
					if(!Validator.isMail(EMAIL_NOTIFICATION_TO)){
						return I18n._("OPI.EmailNotification.ERRORRECIPIENT");
					}
					
					//check int port
					int _Port = 0;
					// A failed parse leaves _Port at 0, so "", "abc" and "0" all give the port
					// error.
					Int32.TryParse(EMAIL_NOTIFICATION_SMTP_PORT, out _Port);
					if(_Port == 0){
						return I18n._("OPI.EmailNotification.ERRORPORT");
					}
					
					//check we have validate auth user
					Boolean isUsedSMTPAuth = false;
					Boolean.TryParse(EMAIL_NOTIFICATION_IS_SMTP_AUTH, out isUsedSMTPAuth);
					// When the SMTP auth flag does not parse as true, the method returns here and
					// the server check below is skipped.
					if(!isUsedSMTPAuth){
						return String.Empty;
					}
					
					//check SMTP SERVER
					if(!Validator.IsValidateIPAddressV4AndV6(EMAIL_NOTIFICATION_SMTP_SERVER) && !Validator.IsValidateMachineName(EMAIL_NOTIFICATION_SMTP_SERVER)){
						return I18n._("OPI.EmailNotification.ERRORSMTPSERVER");
					}

				}
				
				return String.Empty;
			}catch(Exception e){
				LogFileManager.Error("", typeof(EmailNotificationManager), e);
				return "UNKNOWN ERROR";
			}
		}
	}
}
