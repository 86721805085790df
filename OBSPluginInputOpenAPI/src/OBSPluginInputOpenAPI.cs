/*
 * Collects scanned documents dropped into a WebDAV folder and hands them to a workflow, with index
 * values read from companion control files. An admin form lets an operator pick devices, format,
 * resolution and color. btnValidate_Click stores those choices in Config, and FillAdminUI reads
 * them back later. finalizePlugin must supply wf before start runs, because the spool helpers
 * compare the control file's WorkflowName with wf.Name and take index definitions from wf. start
 * sets webdavFolder, which every file lookup searches; Spool then rebuilds the shared listDoc,
 * which each start overload queues or sends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

using DRADEZA;
using OPI;



namespace OBSPluginInputOpenAPI
{
	public class OBSPluginInputOpenAPI : PluginInput
	{
		#region Private
		/// <summary>
		/// Rebuilt at the top of each Spool call and read right after it by start; it stays null
		/// until the first Spool.
		/// </summary>
		private List<Document> listDoc;
		#endregion

		#region Public
		/// <summary>
		/// Assigned by createAdminUI and used by the button handlers, FillAdminUI and
		/// GetSpecificInformation.
		/// </summary>
		public FrmOpenAPI frmOpenAPI;
		#endregion

		#region Constructor
		public OBSPluginInputOpenAPI()
			: base()
		{
			try
			{
				// Starts empty; btnValidate_Click later replaces it with a fresh dictionary
				// holding the admin choices.
				Config = new XmlSerializableDictionary<string, string>();

				Constraints.Add("WorkflowNameLenght", "40");
				isAdministrable = true;
				isFree = false;
				FriendlyName = "bEST OpenAPI Manager";

				//Entitlement
				OBS_ProductID = 3;
				// The product name and the three version parts come from the executing assembly;
				// getVersion joins the parts with dots.
				OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;
				OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
				OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
                OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
				OBS_ProductEncryptionKey = @"<PRODUCT_ENCRYPTION_KEY>";
				OBS_ProductPersistenceKey = @"{60C36E2D-8DC0-4DE0-BA15-AB7D272C0F00}";
			}
			catch (Exception ex)
			{
				// Failures are logged and swallowed, so an instance can exist with only some of
				// these fields set.
				LogFileManager.Error("OBSPluginInputOpenAPI", GetType(), ex);
			}
		}//end OBSPluginInputOpenAPI::ctor
		#endregion

		#region Public
		/// <summary>
		/// Builds the admin form and wires its two buttons. FillAdminUI calls this only while
		/// AdminUI is null, so the handlers attach once per form.
		/// </summary>
		public override void createAdminUI()
		{
			try
			{
				//initialisation du form
				frmOpenAPI = new FrmOpenAPI();

				//attach event handler
				frmOpenAPI.BtnValidate.Click += new EventHandler(btnValidate_Click);
				frmOpenAPI.BtnCancel.Click += new EventHandler(btnCancel_Click);

				AdminUI = frmOpenAPI;
			}
			catch (Exception ex)
			{
				OPI.LogFileManager.Error("", GetType(), ex);
			}
		}//end OBSPluginInputOpenAPI::createAdminUI

		/// <summary>
		/// Returns, as text, the first address the host name resolves to. Any failure, including an
		/// empty address list, is logged and yields an empty string.
		/// </summary>
		public string getLocalIP()
		{
			try
			{
				string strHostName=Utility.DnsResolveName(Dns.GetHostName()).AddressList[0].ToString();                
				return strHostName;
			}
			catch(Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
				return "";
			}
		}//end OBSPluginInputOpenAPI::getLocalIP

		/// <summary>
		/// Closes the form with dialogResult false and leaves Config and IsConfigured untouched.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			dialogResult = false;
			frmOpenAPI.Close();
		}//end OBSPluginInputOpenAPI::btnCancel_Click

		/// <summary>
		/// Rebuilds Config from the form and checks that each checked device is reachable. It then
		/// writes the chosen devices as numbered keys and makes sure the WebDAV folder exists.
		/// IsConfigured is cleared first and set true only at the end of a run without exceptions.
		/// </summary>
		private void btnValidate_Click(object sender, EventArgs e)
		{
			try
			{
				frmOpenAPI.Cursor = Cursors.WaitCursor;
				// DoEvents lets the wait cursor paint before the device checks start.
				Application.DoEvents();
				IsConfigured = false;

				int nbMfpCochecked = 0;

				// With nothing checked, the handler returns with the form still open, Config
				// unchanged and IsConfigured false.
				if (frmOpenAPI.chListBxMFP.CheckedItems.Count == 0)
				{
					frmOpenAPI.Cursor = Cursors.Default;
					return;
				}

				
				// Config is replaced wholesale, so keys from an earlier save, such as MFP entries
				// beyond the new count, do not linger.
				Config = new XmlSerializableDictionary<string, string>();
				//---------
				//format de numérisation
				if (frmOpenAPI.Format == "COMPACT-PDF")
				{
					// The form's COMPACT-PDF choice is saved as format PDF plus isPDFcompact true;
					// FillAdminUI reverses this mapping.
					Config.Add("format", "PDF");
					Config.Add("isPDFcompact", "true");
				}
				else
				{
					Config.Add("format", frmOpenAPI.Format);
					Config.Add("isPDFcompact", "false");
				}

				//------------
				//resolution
				Config.Add("resolution", frmOpenAPI.Resolution);
				//------------------
				//couleur
				Config.Add("color", frmOpenAPI.Color);
								
				//-----------
				//la plateforme ou se trouve le répertoire WebDAV
				Config.Add("path", "");


				//Vérifier si les MFP checkés sont posés sur le serveur
				foreach (string MfpAlias in frmOpenAPI.chListBxMFP.CheckedItems)
				{
					// Each checked alias is matched against listMfp. The first unreachable device
					// shows a message, is unchecked, and ends the save with Config only partly
					// filled and IsConfigured false.
					foreach (Mfp MFP in frmOpenAPI.listMfp)
					{
						if (MFP.Alias == MfpAlias)
						{
							if (!MFPManager.MfpExist(MFP.IpAdress))
							{
								MessageBox.Show(string.Format(I18n._("FrmOpenAPI.msg.MFPIndisponible"), MFP.Alias),I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								frmOpenAPI.chListBxMFP.SetItemChecked(frmOpenAPI.chListBxMFP.Items.IndexOf(MFP.Alias), false);
								frmOpenAPI.Cursor = Cursors.Default;
								return;
							}
						}
					}
				} // eo for chaque élément checké

				//------------------
				//--------
				//MFP
				foreach (string MfpAlias in frmOpenAPI.chListBxMFP.CheckedItems)
				{
					foreach (Mfp MFP in frmOpenAPI.listMfp)
					{
						if (MFP.Alias == MfpAlias)
						{
							// Keys follow checked order, so two checked aliases give MFP0, MFP1
							// and NumberOfCheckedMFP "2". An alias that matches several listMfp
							// entries is added once per match.
							Config.Add("MFP" + nbMfpCochecked, MfpAlias);
							nbMfpCochecked = nbMfpCochecked + 1;
						}
					}
				}//end pour chaque élément checké

				//------------
				//nb MFP cochées
				Config.Add("NumberOfCheckedMFP", Convert.ToString(nbMfpCochecked));


				//Création du Dossier WebDav
				frmOpenAPI.Cursor = Cursors.Default;
				// CreateWebDavDirectory logs its own errors, so a folder failure does not stop the
				// form closing.
				CreateWebDavDirectory();

			}
			catch (Exception ex)
			{
				// Any exception keeps the form open with IsConfigured false and the cursor
				// restored.
				OPI.LogFileManager.Error("", GetType(), ex);
				IsConfigured = false;
				frmOpenAPI.Cursor = Cursors.Default;
				return;
			}
			// Runs only when no exception occurred, so the form closes with IsConfigured true.
			dialogResult = true;
			frmOpenAPI.Close();
			IsConfigured = true;
		}//end OBSPluginInputOpenAPI::btnValidate_Click
        
		/// <summary>
		/// Creates the MFP2 subfolder under the WebDAV root if it is absent; start later scans that
		/// same subfolder through webdavFolder.
		/// </summary>
		public void CreateWebDavDirectory()
		{
			try
			{
				DirectoryInfo DirectWebDav = new DirectoryInfo(OBSConst.WEBDAV_FOLDER + @"MFP2\" );
				if (!DirectWebDav.Exists)
				{
					DirectWebDav.Create();
				}
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
			}
		}//end OBSPluginInputOpenAPI::CreateWebDavDirectory

		/// <summary>
		/// Used when the caller supplies a queue. It scans the folder and enqueues every spooled
		/// document, and does not touch the input timer.
		/// </summary>
		public override void start(ref DocumentQueue documentQueue)
		{
			try
			{
				// Copies the application culture onto this thread so formatting here matches the
				// UI culture.
				System.Threading.Thread.CurrentThread.CurrentUICulture = System.Windows.Forms.Application.CurrentCulture;
				System.Threading.Thread.CurrentThread.CurrentCulture = System.Windows.Forms.Application.CurrentCulture;

				webdavFolder = new DirectoryInfo(OBSConst.WEBDAV_FOLDER + "MFP2/");

				if (!webdavFolder.Exists)
				{
					webdavFolder.Create();
				}
				
				// Spool catches its own errors, so listDoc holds whatever was added before any
				// failure.
				Spool();

				foreach (Document doc in listDoc)
				{
					documentQueue.Queue.Enqueue(doc);
				}
			}//end try
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
			}
		}//end OBSPluginInputOpenAPI::start
        /// <summary>
        /// Set by each start call. Spool, ReturnControleFileName and returnFilesName all search it,
        /// so they must run after start.
        /// </summary>
        DirectoryInfo webdavFolder;
		/// <summary>
		/// The timer-driven entry point. The input timer is stopped for the scan so ticks cannot
		/// overlap. This method restarts it only when nothing was found or an error occurred; when
		/// documents were found it hands them to sendFilesToRunTime without restarting it.
		/// </summary>
		public override void start()
		{
			try
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = System.Windows.Forms.Application.CurrentCulture;
				System.Threading.Thread.CurrentThread.CurrentCulture = System.Windows.Forms.Application.CurrentCulture;

				observer.timerInput.Stop();
				
				webdavFolder = new DirectoryInfo(DRADEZA.OBSConst.WEBDAV_FOLDER + "MFP2/");
				if (!webdavFolder.Exists)
				{
					webdavFolder.Create();
				}
				Spool();
				if (listDoc.Count > 0)
				{
					sendFilesToRunTime(listDoc);
				}
				else
				{
					observer.timerInput.Start();
				}
			}
			catch(Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
				observer.timerInput.Start();
			}
		}//end OBSPluginInputOpenAPI::start

		/// <summary>
		/// Lists the .end files and keeps those whose control file names the current workflow. For
		/// each matching scan it builds one Document carrying new Index objects made from the
		/// extracted values.
		/// </summary>
		private void Spool()
		{
			
			try
			{
				
				listDoc = new List<Document>();
				// An .end file marks a scan set; when there are none, listDoc stays empty.
				FileInfo[] EndFiles = webdavFolder.GetFiles("*.end");
				if (EndFiles.Length == 0)
				{
					return;//
				}
				List<FileInfo> ListEndFiles = new List<FileInfo>(EndFiles);
				ListEndFiles = FilterEndFiles(ListEndFiles);

				foreach (FileInfo endFile in ListEndFiles)
				{
					bool trueDoc = false;
					OPI.LogFileManager.Info(string.Format("Working END file : {0}", endFile.Name), GetType(), null);
					// For "scan01.end" these lookups search "scan01_2.kmcf*" and "scan01_1.kmcf*";
					// the _2 file supplies the index values. If no file matches, the name is an
					// empty string.
					string ControlFile = ReturnControleFileName(endFile.Name, "_2.kmcf");
					string DateFile = ReturnControleFileName(endFile.Name, "_1.kmcf");
					OPI.LogFileManager.Info(string.Format("Working controle file (KMCF) :  {0}", ControlFile), GetType(), null);
					// trueDoc becomes true only when the control file's WorkflowName equals
					// wf.Name.
					List<Index> listIndex = getListIndexes(ControlFile, ref trueDoc);
					OPI.LogFileManager.Info(string.Format("listIndex Count : {0}", listIndex.Count), GetType(), null);
					// Runs for every end file, before the trueDoc check.
					LISTDB.AddItemToFixeDepthList(listIndex);
					if (trueDoc == true)
					{
						// Scans are found by base name and the configured format, for example
						// "scan01*.PDF*" when the format is PDF.
						List<string> DocumentsName = returnFilesName(endFile.Name, "." + Config["format"]);
						OPI.LogFileManager.Info(string.Format("Document Count : {0}", DocumentsName.Count), GetType(), null);
						if (DocumentsName.Count == 0)
						{
							continue;
						}
						else
						{
							foreach (string docName in DocumentsName)
							{
								OPI.LogFileManager.Info(string.Format("Working document : {0}", docName), GetType(), null);
								Document doc = new Document(new FileInfo(docName));
								doc.Indexes = new List<Index>();

								foreach (Index s in listIndex)
								{
									doc.Indexes.Add(new Index(s));
									OPI.LogFileManager.Info(string.Format("Document : {0} - Index : {1} - Value : {2}", docName, s.Name, s.Value), GetType(), null);
								}
								// The scan, the .end marker and both control files are listed
								// together, so they travel with the document.
								doc.RelatedFiles = new List<string>();
								doc.RelatedFiles.Add(docName);
								doc.RelatedFiles.Add(endFile.FullName);
								doc.RelatedFiles.Add(ControlFile);
								doc.RelatedFiles.Add(DateFile);
								listDoc.Add(doc);
								OPI.LogFileManager.Info(string.Format("List Spool Document Count : {0}", listDoc.Count.ToString()), GetType(), null);
							}//end on pioche les documents dans le repertoire unitaire
						}//end s'il y a des documents dans le répertoir unitaire
					}//end s'il y a bien le workflow corirespondant

				}//end on pioche les repertoires selon l'odre de création

			}//end try
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("Spool plugin OpenAPI error :" + ex.Message + "le chemin de scan = " + webdavFolder.FullName, GetType(), ex);
			}
		}//end OBSPluginInputOpenAPI::Spool
		//Filtre les repertoire pour ne retenir que les valides
		private List<FileInfo> FilterEndFiles(List<FileInfo> files)
		{
			try
			{
				List<FileInfo> ListDirectory = new List<FileInfo>();
				foreach (FileInfo doc in files)
				{
					string ControlFile = ReturnControleFileName(doc.Name, "_2.kmcf");
					if (RightDoc(ControlFile))
					{
						ListDirectory.Add(doc);
					}
				}//end foreach sur chaque répertoire
				return ListDirectory;
			}//end try
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
				return files;
			}
		}//end OBSPluginInputOpenAPI::FilterEndFiles

		/// <summary>
		/// Walks the ValueList children under ControlFile2/CustomValue/ValueListList and decides on
		/// the first WorkflowName node: true if it equals wf.Name, otherwise false. A file without
		/// that node, an empty path or an unreadable file also gives false.
		/// </summary>
		private bool RightDoc(string controlFile)
		{
			try
			{
				XDocument xdoc = XDocument.Load(controlFile);
				IEnumerable<XElement> elements =
					from e1 in xdoc.Elements("ControlFile2")
					.Elements("CustomValue")
					.Elements("ValueListList")
					.Elements("ValueList")
					select e1;
				foreach (XElement element in elements)
				{
					foreach (XElement node in element.Elements())
					{
						if (node.Name.ToString() != "ArraySize")
						{
							Index index = new Index();
							index.Name = rightName(node.Name.ToString());
							index.Value = rightName(node.Value);
							if (index.Name == "WorkflowName")
							{
								if (index.Value == wf.Name)
								{
									return true;
								}
								else
								{
									return false;
								}
							}
						}
					}
				}//end pou chaque elec

			}//end try					
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
			}
			return false;
		}//end OBSPluginInputOpenAPI::RightDoc

		//PARTIE spool
		private string ReturnControleFileName(string fileName, string extension)
		{
			try
			{
				string Search = fileName.Replace(".end", "").Replace(".END", "") + extension + "*";
				FileInfo[] controleFile = webdavFolder.GetFiles(Search);
				if (controleFile.Length > 0)
				{
					return controleFile[0].FullName;
				}
				else
				{
					return "";
				}
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("return file name plugin OpenAPI error :" + ex.Message, GetType(), ex);
				return "";
			}
		}//end OBSPluginInputOpenAPI::ReturnControleFileName

		/// <summary>
		/// Puts wildcards on both sides of the extension and returns every matching full path. The
		/// list is empty when nothing matches or an error occurs.
		/// </summary>
		private List<string> returnFilesName(string FileName, string extension)
		{
			try
			{
				string Search = FileName.Replace(".end", "").Replace(".END", "") + "*" + extension + "*";
				FileInfo[] DocsFiles = webdavFolder.GetFiles(Search);
				List<string> listDocs = new List<string>();
				if (DocsFiles.Length > 0)
				{
					foreach (FileInfo doc in DocsFiles)
					{
						listDocs.Add(doc.FullName);
					}
				}
				return listDocs;
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("return file name plugin OpenAPI error :" + ex.Message, GetType(), ex);
				return new List<string>();
			}
		}//end OBSPluginInputOpenAPI::returnFileName

		/// <summary>
		/// Builds the workflow's index list, then walks the control-file nodes in order and fills
		/// values by position using countValueList. A WorkflowName node that matches appends a SYS
		/// index and sets trueDoc. One that does not match returns the list built so far, leaving
		/// trueDoc unchanged.
		/// </summary>
		private List<Index> getListIndexes(string controlFile, ref bool trueDoc)
		{
			try
			{
			    List<Index> listIndex = new List<Index>();
				
				// Sublist indexes are set aside here and inserted right after their parent list,
				// so each list's levels sit in consecutive positions; for example, list Client
				// with sublists Site and Dept gives Client, Site, Dept.
				List<Index> workflowIndexes = wf.WorkflowConfiguration.ListIndex.FindAll(ind => ind.Type != "SubListIndex");
				
				foreach (var index in workflowIndexes)
				{
					if (index.Name == "WorkflowName")
					{
						continue;
					}
					listIndex.Add(new Index(index));
					if (index.Type == "list")
					{
						List<Index> subListIndexes = wf.WorkflowConfiguration.ListIndex.FindAll(currIndex => currIndex.Type == "SubListIndex" && currIndex.Properties["PARENT_LIST_NAME"] == index.Name);
						foreach (var subListIndex in subListIndexes)
						{
							listIndex.Add(new Index(subListIndex));
						}
					}
				}
				

				int countValueList = 0; //permet de couter le nb d'index qui sont des listes dans le panneaux

				if (listIndex.Count > 0)
				{
					// Moves the start position to the first index whose producer, trimmed and
					// lowercased, is "index manager pro". If there is none, the loop ends with
					// countValueList equal to Count.
					while (listIndex[countValueList].PluginProducer.Trim().ToLower() != "index manager pro")
					{
						countValueList++;
						if (countValueList > listIndex.Count - 1)
						{
							break;
						}
					}//end s'y'en a pas et qu'on n'est pas sorti de la boucle while
				}

				XDocument xdoc = XDocument.Load(controlFile);
				IEnumerable<XElement> elements =
					from e1 in xdoc.Elements("ControlFile2")
					.Elements("CustomValue")
					.Elements("ValueListList")
					.Elements("ValueList")
					select e1;
				foreach (XElement element in elements)
				{
					foreach (XElement node in element.Elements())
					{
						// ArraySize nodes and nodes with the IDLIST prefix do not take up a
						// position.
						if (node.Name.ToString() != "ArraySize" && !node.Name.ToString().StartsWith(DRADEZA.OBSConst.IDLIST))
						{
							Index index = new Index();
							index.Name = rightName(node.Name.ToString());
							index.Value = rightName(node.Value);
							if (index.Name == "WorkflowName")
							{
								if (index.Value == wf.Name)
								{
									index.Type = "SYS";
									trueDoc = true;
									listIndex.Add(index);
									continue;//foreach suivant
								}
								else
								{
									return listIndex;
								}
							}//end workflow=workflow

							// Every kept control-file node advances countValueList by one, so the
							// workflow indexes must line up with the ValueList nodes in the same
							// order. Extra nodes run past the end of listIndex and throw, and the
							// outer catch then returns an empty list and leaves the scan unsent.
							if (listIndex[countValueList].Type == "list")
							{
								// Only nodes with the VALUELIST prefix are matched to a list
								// index. Text after the last "-" is dropped before comparing with
								// LIST_NAME, so the prefix followed by "Client-01" compares as
								// Client.
								if (index.Name.StartsWith(OBSConst.VALUELIST))
								{

									if (index.Name.Contains("-"))
									{
										//on contrôle le Index_Begin = fixe alors on supprime le -xx
										index.Name = index.Name.Remove(index.Name.LastIndexOf("-"));
									}//end si le nom de la propriété contient "-"
									if (listIndex[countValueList].Properties["LIST_NAME"] == index.Name.Replace(OBSConst.VALUELIST, ""))
									{
										//on vérifie si le niveau et fixe.
										bool niveauFixe = false;

										try
										{
											// A missing or non-boolean FIXED_DEPTH is logged and
											// treated as false.
											niveauFixe = Boolean.Parse(listIndex[countValueList].Properties["FIXED_DEPTH"]);
										}
										catch (Exception ex1)
										{
											OPI.LogFileManager.Error("Niveau fixe : " + niveauFixe.ToString(), GetType(), ex1);
										}
										if (niveauFixe == false)
										{
											//niveau non fixe
											bool prendTout = false;
											try
											{
												prendTout = Boolean.Parse(listIndex[countValueList].Properties["INCLUDE_ALL_PATH_INDEX"]);
											}
											catch (Exception ex2)
											{
                                                OPI.LogFileManager.Error("catch getting INCLUDE_ALL_PATH_INDEX", GetType(), ex2);
											}
											// Without fixed depth, INCLUDE_ALL_PATH_INDEX true
											// keeps every level, joined with INDEX_SEPARATOR;
											// otherwise only the last level is kept. With levels
											// A, B, C and separator "-", this gives "A-B-C" or
											// "C".
											if (prendTout == true)
											{
												if (index.Value.Contains(OBSConst.VALUE_SEPARATOR))
												{
													//on checke si on a plus d'un niveau
													index.Value = index.Value.Replace(OBSConst.VALUE_SEPARATOR, listIndex[countValueList].Properties["INDEX_SEPARATOR"]);
												}
											}
											else
											{
												if (index.Value.Contains(OBSConst.VALUE_SEPARATOR))
												{
													// char.Parse needs VALUE_SEPARATOR to be exactly one
													// character.
													index.Value = index.Value.Split(new char[] { char.Parse(OBSConst.VALUE_SEPARATOR) }).Last();
												}
											}
											listIndex[countValueList].Value = DeleteSpecialChar(index.Value);
										}
										else
										{
											// With fixed depth, the first level goes to the list
											// and each later level to the next sublist position in
											// order. For levels A, B with sublists Site and Dept,
											// the list gets A, Site gets B and Dept keeps its
											// value. countValueList advances once per sublist to
											// skip past them.
											List<Index> subListIndIndexes = wf.WorkflowConfiguration.ListIndex.FindAll(ind => ind.Type == "SubListIndex" && ind.Properties["PARENT_LIST_NAME"] == listIndex[countValueList].Name);
											
											if (index.Value.Contains(OBSConst.VALUE_SEPARATOR))
											{
												string[] valeurIndex = index.Value.Split(new char[] { char.Parse(OBSConst.VALUE_SEPARATOR) });

												listIndex[countValueList].Value = DeleteSpecialChar(valeurIndex[0]);
												int value_countTmpValue = 1;
												foreach(var subListIndex in subListIndIndexes)
												{
													countValueList += 1;
													if (subListIndex.Name == listIndex[countValueList].Name)
													{
														if (value_countTmpValue < valeurIndex.Count())
														{
															listIndex[countValueList].Value = DeleteSpecialChar(valeurIndex[value_countTmpValue]);
														}
													}
													value_countTmpValue++;
												}
											}//on checke si on a plus d'un niveau
											else
											{
												
												// A single level fills the list and clears every
												// matching sublist.
												listIndex[countValueList].Value = DeleteSpecialChar(index.Value);
												foreach (var subListIndex in subListIndIndexes)
												{
													countValueList += 1;
													if (subListIndex.Name == listIndex[countValueList].Name)
													{
														listIndex[countValueList].Value = "";
													}
												}
											}//end siun seul niveau
										}//end si niveau fixe
									}//end si l'index est membre de la liste du workflow
								}//end si l'index est une liste
							}//end si l'index facé est une sub liste
							else
							{
								//cas des indexes simples
								listIndex[countValueList].Value = DeleteSpecialChar(index.Value);

								//vérification si c'est une date
								if (IsDate(index.Value))
								{
									//en ce cas on transforme le format reçu sso(yyyy,mm,dd,HH,MM,SS,ss)en format original(dd,mm,yyyy...)

									string[] temp = index.Value.Split(',');
									
									// Dates arrive as year, month and day parts; INDEX_FORMAT
									// loses its first six characters and its last one before
									// lookup. Parts Y, M, D with DD/MM/YYYY give "D/M/Y", and an
									// unknown format leaves the value empty.
									listIndex[countValueList].Value = GetOriginalDateFormat(listIndex[countValueList].Properties["INDEX_FORMAT"].Substring(6, listIndex[countValueList].Properties["INDEX_FORMAT"].Length - 7), temp);
								}
							}
							// Each kept node moves to the next index position, whichever branch it
							// took.
							countValueList++;

						}//end si le noeud est différent de "ArraySize" et != IdRule1

					}//end foreach(XElement node in element.Elements())
				}//end pou chaque elec

				return listIndex;
			}
			catch (Exception ex)
			{
                // Any failure returns an empty list with trueDoc false, so Spool skips that end
                // file.
                OPI.LogFileManager.Error("get list index plugin OpenAPI error :" + ex.Message, GetType(), ex);
				trueDoc = false;
				return new List<Index>();
			}
		}//end OBSPluginInputOpenAPI::getListIndexes

		/// <summary>
		/// temp holds year, month and day at positions 0, 1 and 2, and format names are matched
		/// case-insensitively. "JJ/MM/AA" keeps the last two year digits. An unknown format, or too
		/// few parts, returns an empty string.
		/// </summary>
		private string GetOriginalDateFormat(string originalFormat, string[] temp)
		{
			try
			{
				switch (originalFormat.ToUpper())
				{
					case "JJ/MM/AAAA":
					case "DD/MM/YYYY":
					case "DD/MM/(YY)YY":
						return temp[2] + "/" + temp[1] + "/" + temp[0];

					case "JJ/MM/AA":
						return temp[2] + "/" + temp[1] + "/" + temp[0].Substring(2, 2);

					case "YYYY-MM-DD":
						return temp[0] + "-" + temp[1] + "-" + temp[2];

					case "DD.MM.YYYY":
						return temp[2] + "." + temp[1] + "." + temp[0];

					case "DD.MM.(YY)YY":
					case "D(D).M(M).(YY)YY":
						return temp[2] + "." + temp[1] + "." + temp[0];

					// Drops a leading zero from day and month, so parts Y, "07", "03" give "7 .3 .
					// Y".
					case "D .M . YYYY":
						string zeroAtBegin2 = temp[2];
						string zero1AtBegin = temp[1];
						if ((temp[2].Length == 2)
							&& (temp[2].IndexOf("0", System.StringComparison.Ordinal) == 0))
						{
							zeroAtBegin2 = temp[2].Substring(1, 1);
						}
						if ((temp[1].Length == 2)
							&& (temp[1].IndexOf("0", System.StringComparison.Ordinal) == 0))
						{
							zero1AtBegin = temp[1].Substring(1, 1);
						}
						return zeroAtBegin2 + " ." + zero1AtBegin + " . " + temp[0];

					case "AAAAMMJJ":
						return temp[0] + temp[1] + temp[2];

					case "JJMMAAAA":
						return temp[2] + temp[1] + temp[0];

					case "MMJJAAAA":
						return temp[1] + temp[2] + temp[0];
				}
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error(ex.Message ?? "", GetType(), ex);
			}
			return string.Empty;
		}//end OBSPluginInputOpenAPI::GetOriginalDateFormat

		/// <summary>
		/// Replaces each character that Windows forbids in file names with an underscore, so
		/// "a/b:c" becomes "a_b_c". Null input is caught and returns an empty string.
		/// </summary>
		private string DeleteSpecialChar(string name)
		{
			try
			{
				name = name.Replace(@"\", "_");
				name = name.Replace("/", "_");
				name = name.Replace(":", "_");
				name = name.Replace("*", "_");
				name = name.Replace("?", "_");
				name = name.Replace(@"""", "_");
				name = name.Replace("<", "_");
				name = name.Replace(">", "_");
				name = name.Replace("|", "_");
				return name;
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("replace special char plugin OpenAPI error :" + ex.Message, GetType(), ex);
				return "";
			}
		}//end OBSPluginInputOpenAPI::DeleteSpecialChar

		/// <summary>
		/// True only for exactly seven comma-separated parts: a four-character year, two-character
		/// month and day, and four empty time parts. A filled time part means the value is kept as
		/// plain text.
		/// </summary>
		private bool IsDate(string indexValue)
		{
			try
			{
				//format yyyy,MM,dd,HH,mm,ss,SS
				string[] date = indexValue.Split(',');
				if ((date.Length == 7) && (date[0].Length == 4 && date[1].Length == 2 && date[2].Length == 2 && date[3].Length == 0 && date[4].Length == 0 && date[5].Length == 0 && date[6].Length == 0))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("is date plugin OpenAPI error :" + ex.Message, GetType(), ex);
				return false;
			}
		}//end OBSPluginInputOpenAPI::IsDate

		/// <summary>
		/// Turns a set of two-character sequences into single accented letters and decodes three
		/// XML entities. Failures return an empty string.
		/// </summary>
		private string rightName(string name)
		{
			try
			{
				name = name.Replace("Ã©", "é");
				name = name.Replace("Ã¨", "è");
				name = name.Replace("Ã¯", "ï");
				name = name.Replace("Ã¢", "â");
				name = name.Replace("Ãª", "ê");
				name = name.Replace("Ã®", "î");
				name = name.Replace("Ã»", "û");
				name = name.Replace("Ã¼", "ü");
				// Runs after the two-character replacements so it cannot split sequences that
				// begin with this same character.
				name = name.Replace("Ã", "à");
				// Only these three entities are decoded; others, such as "&amp;", stay as they
				// are.
				name = name.Replace("&lt;", "<");
				name = name.Replace("&gt;", ">");
				name = name.Replace("&apos;", "'");
				return name;
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("Right name plugin OpenAPI error :" + ex.Message, GetType(), ex);
				return "";
			}
		}//end OBSPluginInputOpenAPI::rightName

		public override void stop()
		{
		}

		/// <summary>
		/// Only sets Name from the assembly name, and returns false only if that fails.
		/// </summary>
		public override bool configure()
		{
			try
			{
				Assembly myAssembly = Assembly.GetExecutingAssembly();
				Name = myAssembly.GetName().Name;
			}
			catch(Exception ex)
			{
                OPI.LogFileManager.Error("configure plugin OpenAPI error :" + ex.Message, GetType(), ex);
				IsConfigured = false;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads the device list into the form once, re-checks aliases saved as MFP0 up to
		/// NumberOfCheckedMFP minus one, and restores format, resolution and color. Any failure in
		/// that block skips the remaining steps and clears those three fields.
		/// </summary>
		public override void FillAdminUI()
		{
			//creation de l'interface d'admin
			if (AdminUI == null)
			{
				createAdminUI();
			}

			try
			{
				//recupérer la listes Mfp
				if (frmOpenAPI.chListBxMFP.Items.Count == 0)
				{
					frmOpenAPI.LoadListMfp();
					foreach (Mfp mfp in frmOpenAPI.listMfp)
					{
						if (!frmOpenAPI.chListBxMFP.Items.Contains(mfp.Alias))
						{
							frmOpenAPI.chListBxMFP.Items.Add(mfp.Alias);
						}
					}

				}

				int nbMFP = Convert.ToInt32(Config["NumberOfCheckedMFP"]);
				for (int i = 0; i < nbMFP; i++)
				{
					frmOpenAPI.IsOnWorkflowModifing = true;
                    try
					{
						// A saved alias no longer in the list gives IndexOf -1, so SetItemChecked
						// throws; the empty catch skips that alias and keeps restoring the others.
						frmOpenAPI.chListBxMFP.SetItemChecked(frmOpenAPI.chListBxMFP.Items.IndexOf(Config["MFP" + i]), true);
					}
					catch
					{
					}
				}

                // Configs without isPDFcompact take format directly.
                if (Config.ContainsKey("isPDFcompact"))
                {
                    if (Config["isPDFcompact"] == "true")
                    {
                        frmOpenAPI.Format = "COMPACT-PDF";
                    }
                    else
                    {
                        frmOpenAPI.Format = Config["format"];
                    }
                }
                else
                {
                    frmOpenAPI.Format = Config["format"];
                }

				

				frmOpenAPI.Resolution = Config["resolution"];
				frmOpenAPI.Color = Config["color"];
			}
			catch
			{
				frmOpenAPI.Format = "";
				frmOpenAPI.Resolution = "";
				frmOpenAPI.Color = "";
			}
			frmOpenAPI.chListBxMFP.Refresh();
		}//end OBSPluginInputOpenAPI::FillAdminUI
		#endregion

		#region Public
		#endregion
		//demon de veille
		public string Traitement()
		{
			return "plugin Open API ok !";
		}

		public override string getInfo()
		{
			return I18n._("FrmOpenAPI.msg.PluginInfo");
		}//end OBSPluginInputOpenAPI::getInfo

		public override string getVersion()
		{
			return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
		}

		public override string getLastModificationDate()
		{
			// Reads the modification date of the DLL named after this assembly in BIN_FOLDER.
			return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name.ToString() + ".dll"));
		}//end OBSPluginInputOpenAPI::getLastModificationDate


		/// <summary>
		/// The first parameter must be the Workflow, because Spool, RightDoc and getListIndexes
		/// read wf; this call must come before start. A wrong type or an empty array is logged and
		/// leaves wf unchanged.
		/// </summary>
		public override void finalizePlugin(params object[] ParamCollection)
		{
			try
			{
				wf = (Workflow)ParamCollection[0];
			}//end try
			catch (Exception ex)
			{
                OPI.LogFileManager.Error(ex.Message ?? "", GetType(), ex);
			}
		}//end OBSPluginInputOpenAPI::finalizePlugin
		private Workflow wf;

		public override void createInfoUI()
		{
		}

		public override void createExecutionUI()
		{
			FrmSettings = new FrmSetting();
		}

		/// <summary>
		/// True when MFP_FOLDER holds at least one *.setting file. A missing folder is created and
		/// reported as false.
		/// </summary>
		public override bool isAdministrated()
		{
			try
			{
				if (isAdministrable)
				{
					if (!Directory.Exists(OBSConst.MFP_FOLDER))
					{
						Directory.CreateDirectory(OBSConst.MFP_FOLDER);
						return false;
					}
					return Directory.GetFiles(OBSConst.MFP_FOLDER, "*.setting").Length > 0;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("isAdministrated", GetType(), ex);
				return false;
			}
		}

		/// <summary>
		/// Starts two services and then passes the product name to the licence manager. They share
		/// one try, so a failure skips every later step.
		/// </summary>
		public override void afterActivation()
		{
			try
			{
				//redémarrer le service OBSOpenAPI
				Utility.StartService(OBSConst.OBS_OPNEAPI_SERVICE);
				//redémarrer le service Apache 2.2
				Utility.StartService(OBSConst.OBS_APACHE_SERVICE);
				// On demande a "activer" une licence côté DLL
				// Ainsi le manager du workflow pourra connaître en mémoire sa licence pour un 
				// defaultEntitlementLimit
				TalraZo.LicenceManager.SetNbMFP(OBS_ProductName);
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
			}
		}//end OBSPluginInputOpenAPI::afterActivation
		/// <summary>
		/// Resets the licence manager's device count to zero.
		/// </summary>
		public override void afterDesactivation()
		{
			try
			{
				// On demande a "désactiver" une licence côté DLL
				// Ainsi le manager du workflow pourra connaître en mémoire sa licence pour un 
				// defaultEntitlementLimit
				TalraZo.LicenceManager.OBS_Nbr_MFP_KM = 0;
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
			}			
		}//end OBSPluginInputOpenAPI::afterDesactivation

		/// <summary>
		/// Returns the input type and a semicolon-separated list of device IP addresses. Every
		/// Config value, not only the MFP keys, is compared with device aliases, and only reachable
		/// devices are listed. A failure returns whatever entries were already added.
		/// </summary>
		public override XmlSerializableDictionary<string, string> GetSpecificInformation()
		{
			XmlSerializableDictionary<string, string> dicoTmp = new XmlSerializableDictionary<string, string>();
			try
			{
				dicoTmp.Add(OBSConst.INPUT_TYPE, Config["format"]);
				List<Mfp> listMfp = (frmOpenAPI != null) ? frmOpenAPI.listMfp : Utility.LoadListMfp();
				// Reachable aliases A and B with addresses x and y build "x;y;"; the next step
				// removes the trailing semicolon.
				var tmpLoc = Config.Values.Aggregate("", (current1, mfpAlias) => listMfp.Where(oMfp => oMfp.Alias == mfpAlias).Where(oMfp => MFPManager.MfpExist(oMfp.IpAdress)).Aggregate(current1, (current, oMfp) => current + (oMfp.IpAdress + ";")));

				if (tmpLoc.EndsWith(";"))
				{
					tmpLoc = tmpLoc.Substring(0, tmpLoc.Length - 1);
				}
				dicoTmp.Add(OBSConst.INPUT_LOCATION_SPEC, tmpLoc);
			}
			catch (Exception ex)
			{
                OPI.LogFileManager.Error("", GetType(), ex);
			}
			return dicoTmp;
		}//end OBSPluginInputOpenAPI::GetSpecificInformation
	}
}
