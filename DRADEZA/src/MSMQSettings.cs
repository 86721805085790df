/*
 * Holds the queue name, retry limit, periodicity and refresh time as XML-serializable properties,
 * each a plain wrapper over its backing field.
 */
using System.Xml.Serialization;

namespace DRADEZA
{
    [XmlRoot("MSMQSettings",Namespace = "DRADEZA", IsNullable = false)]
    public class MSMQSettings
    {
        private string _QueueName;
        private int _MaxTryTimes;
        private int _Periodicity;
        private int _RefrechTime;

        public string QueueName { get { return _QueueName; } set { _QueueName = value; } }
        public int MaxTryTimes { get { return _MaxTryTimes; } set { _MaxTryTimes = value; } }
        public int Periodicity { get { return _Periodicity; } set { _Periodicity = value; } }
        public int RefrechTime { get { return _RefrechTime; } set { _RefrechTime = value; } }


        /// <summary>
        /// Defaults apply to any value not loaded: empty queue name, zero retries and periodicity,
        /// and a refresh time of 10.
        /// </summary>
        public MSMQSettings()
        {
            _QueueName = "";
            _MaxTryTimes = 0;
            _Periodicity = 0;
            _RefrechTime = 10;

        }
    }
}
