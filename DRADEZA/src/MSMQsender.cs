using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using OPI;
using System.Globalization;

namespace DRADEZA
{
    public class MSMQsender
    {
        private System.Messaging.MessageQueue mq;

        private int maxTryTimes;

        public MSMQsender()
        {
            try
            {
                MSMQConfigurationManager.LoadSettings();
                 mq = CreateQueue(MSMQConfigurationManager.oMSMQSettings.QueueName) ?? CreateQueue(".\\private$\\OBSQueue");
                 maxTryTimes = MSMQConfigurationManager.oMSMQSettings.MaxTryTimes;
            }
            catch (Exception)
            {
                mq = CreateQueue(".\\private$\\OBSQueue");
                maxTryTimes = 20;
            }
        }

        public MSMQsender(String Qname)
        {
            mq = CreateQueue(Qname);
        }


        public bool SendDocumentToMSMQ(Document document, String pluginoutput, String ErrorMsg)
        {
           
             try
             {
                 MSQDocument msqd = new MSQDocument(document);
                 msqd.FirstSendDate = DateTime.Now.ToString();
                 msqd.LastSendDate = DateTime.Now.ToString();
                 msqd.TryTimes = 1;
                 msqd.ErrorMsg = ErrorMsg;
                 msqd.SourceOwner = pluginoutput;
                 string body = ObjectXMLSerializer<MSQDocument>.ObjectToString(msqd);
                
                 System.Messaging.Message msg = new System.Messaging.Message();
                 msg.Body = body;
                 msg.Label = pluginoutput;
                 msg.Recoverable = true;

                 mq.Send(msg);

                 return true;
             }
             catch (Exception e)
             {
                 LogFileManager.Error("Erreur d'envoi du document", typeof(MSMQsender), e);
                 return false;
             }
         }

        public bool SendDocumentToMSMQ(Document document, String pluginoutput, String ErrorMsg, bool initTryTime)
        {

            try
            {
                MSQDocument msqd = new MSQDocument(document);
                msqd.FirstSendDate = DateTime.Now.ToString();
                msqd.LastSendDate = DateTime.Now.ToString();
                if(initTryTime)
                {
                     msqd.TryTimes = 1;
                }
               
                msqd.ErrorMsg = ErrorMsg;
                msqd.SourceOwner = pluginoutput;
                string body = ObjectXMLSerializer<MSQDocument>.ObjectToString(msqd);

                System.Messaging.Message msg = new System.Messaging.Message();
                msg.Body = body;
                msg.Label = pluginoutput;
                msg.Recoverable = true;

                mq.Send(msg);

                return true;
            }
            catch (Exception e)
            {
                LogFileManager.Error("Erreur d'envoi du document", typeof(MSMQsender), e);
                return false;
            }
        }



        /// <summary>
        /// Resend an existing document
        /// </summary>
        public bool ResendDocumentToMSMQ(MSQDocument d, String pluginoutput, bool initTryTime, String ErrorCode)
        {

            try
            {
                d.LastSendDate = DateTime.Now.ToString();

                if (initTryTime)
                {
                    d.TryTimes = 1;
                }
                else
                {
                    d.TryTimes++;
                }
                
                d.LastSendDate = DateTime.Now.ToString();
                d.SourceOwner = pluginoutput;
                if(!String.IsNullOrEmpty(ErrorCode))
                {
                     d.ErrorMsg = ErrorCode;
                }
               
                string body = ObjectXMLSerializer<MSQDocument>.ObjectToString(d);
               
                System.Messaging.Message msg = new System.Messaging.Message();
                msg.Body = body;
                msg.Label = pluginoutput;
                msg.Recoverable = true;

                mq.Send(msg);

                return true;
            }
            catch (Exception e)
            {
                LogFileManager.Error(String.Empty, GetType(), e);
                return false;
            }
        }

        /// <summary>
        /// Resend an existing document
        /// </summary>
        public bool ResendDocumentToMSMQ(Document document, String pluginoutput, bool initTryTime, String ErrorMsg)
        {

            try
            {
                MSQDocument d = new MSQDocument(document);
                return ResendDocumentToMSMQ(d, pluginoutput, initTryTime, ErrorMsg);
            }
            catch (Exception e)
            {
                LogFileManager.Error(String.Empty, GetType(), e);
                return false;
            }
        }

        private System.Messaging.MessageQueue CreateQueue(string queue)
        {
            try
            {
                    if (System.Messaging.MessageQueue.Exists(queue))
                    {
                        mq = new System.Messaging.MessageQueue(queue);
                    }
                    else
                    {
                        mq = System.Messaging.MessageQueue.Create(queue);
                    }

                    try
                    {
                        mq.SetPermissions(GetEveryOneGroupName(), System.Messaging.MessageQueueAccessRights.GenericRead | System.Messaging.MessageQueueAccessRights.WriteMessage, System.Messaging.AccessControlEntryType.Allow);
                    }
                    catch (NotImplementedException)
                    {
                        // Queues without access control lists (Mono's RabbitMQ provider) need none.
                    }

                    return mq;
            }
            catch (Exception e)
            {
                LogFileManager.Error(String.Empty, GetType(), e);
                return null;
            }
        }

        private string GetOSCultureName()
        {
            string strModule = "fr-FR";
            try
            {
               
                strModule = System.Globalization.CultureInfo.InstalledUICulture.Name;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }

            return strModule;
        }

        private string GetEveryOneGroupName()
        {
            string str = string.Empty;
          
            try
            {

              
                switch (GetOSCultureName().Substring(0, 2).ToLower())
                {
                    case "fr":
                        str = "Tout le monde";
                        break;
                    case "de":
                        str = "Jeder";
                        break;
                    case "en":
                        str = "Everyone";
                        break;
                    case "it":
                        str = "Everyone";
                        break;
                    case "es":
                        str = "Todos";
                        break;
                    default:
                        str = "Tout le monde";
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }


            return str;
        }
       
        public Document XmlToObject(string xml)
        {
            StringReader stringReader = null;

            XmlTextReader reader = null;

            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(Document));

                stringReader = new StringReader(xml);

                reader = new XmlTextReader(stringReader);
                reader.XmlResolver = null;


                return (Document)ser.Deserialize(reader);
            }
            catch
            {
                return null;
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Close();
                }

                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
       
       public string ObjectToString(Document t)
        {
            MemoryStream memoryStream = null;

            TextWriter writer = null;

             try
            {
                memoryStream = new MemoryStream();
            
                writer = new StreamWriter(memoryStream, new UnicodeEncoding());

                XmlSerializer ser = new XmlSerializer(typeof(Document));
            
                ser.Serialize(writer, t);
                int count = (int)memoryStream.Length;

                byte[] arr = new byte[count];

                memoryStream.Seek(0, SeekOrigin.Begin);

                memoryStream.Read(arr, 0, count);

                UnicodeEncoding utf = new UnicodeEncoding();

                return utf.GetString(arr).Trim();
            }
             catch
             {
                 return string.Empty;
             }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }

                if (writer != null)
                {
                    writer.Close();
                }
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class MSQDocument
    {
        public string File;
        public List<Index> Indexes;
        public string WorkflowName;
        public int TryTimes;
        public string LastSendDate;
        public string ErrorMsg;
        public string SourceOwner;
        public bool IsIgnored;
        public bool IsToDelete;
       
        public string ID = string.Empty;
        public string FirstSendDate = DateTime.Now.ToString();

        public MSQDocument()
        {
          
        }

        public MSQDocument(Document document)
        {
           File = document.File.FullName;

           Indexes = new List<Index>();

           foreach (var m_index in document.Indexes)
           {
               Index index_tmp = new Index();
               index_tmp.IsMandatory = m_index.IsMandatory;
               index_tmp.Name = m_index.Name;
               index_tmp.Properties = m_index.Properties;
               index_tmp.Type = m_index.Type;
               index_tmp.Value = m_index.Value;
               Indexes.Add(index_tmp);
           }

           WorkflowName = document.WorkflowName;
           TryTimes = document.MSQTryTimeCount;
           LastSendDate = document.MSQLastTimeSent;
           ErrorMsg = document.MSQErrorMsg;
           IsIgnored = document.IsIgnored;
           IsToDelete = document.IsToDelete;
          
         
        }
    }
}
