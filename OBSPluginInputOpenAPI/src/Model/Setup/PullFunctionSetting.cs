/*
 * Pull function options: application node, authentication type and job status notification.
 * ToPullFunction converts them into an SDK PullFunction, sending the enum as its number in text
 * and the notification through JobStatusNotifySetting.
 */
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// Pull機能クラス
    /// </summary>
    public class PullFunctionSetting
    {
        /// <summary>ジョブ状態通知機能設定_有効</summary>
        private const string JOB_ENABLE = "1";

        /// <summary>ジョブ状態通知機能設定_無効</summary>
        private const string JOB_DISABLE = "2";

        /// <summary>
        /// AppNode starts as an empty string rather than null and is passed through unchanged.
        /// </summary>
        private string m_AppNode;
        private JobStatusNotifySetting m_JobStatusNotifySetting;
        private AuthenticationType m_AuthenticationType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PullFunctionSetting()
        {
            m_AppNode = string.Empty;
            // Goes through the property, which just sets the field; the default None is sent as
            // "2".
            AuthenticationType = AuthenticationType.None;
            m_JobStatusNotifySetting = new JobStatusNotifySetting();
        }

        /// <summary>
        ///  ローカル保持データをPullFunctionに変換する
        /// </summary>
        /// <returns>Pull機能オブジェクト</returns>
        public PullFunction ToPullFunction()
        {
            // A new PullFunction is built on each call. The authentication type is sent as its
            // numeric value in text: Silent "1", None "2", Custom "3". The nested notification
            // setting is converted at the same time.
            return new PullFunction()
            {
                AppNode = m_AppNode,
                AuthenticationType = ((int)m_AuthenticationType).ToString(),
                JobNotifySetting = m_JobStatusNotifySetting.ToJobNotifySetting()
            };
        }

        /// <summary>アプリケーションノード</summary>
        public string AppNode { get { return this.m_AppNode; } set { this.m_AppNode = value; } }

        /// <summary>認証種別</summary>
        public AuthenticationType AuthenticationType
        {
            get { return this.m_AuthenticationType; }
            set { this.m_AuthenticationType = value; }
        }

        /// <summary>ジョブ状態通知機能設定</summary>
        public JobStatusNotifySetting JobStatusNotifySetting
        {
            get { return this.m_JobStatusNotifySetting; }
            set { this.m_JobStatusNotifySetting = value; }
        }
    }
}
