/*
 * Scan Type-D function options: authentication type and job status notification.
 * ToScanTypeDFunction converts them into an SDK ScanTypeDFunction in the same way as the Pull
 * function, but without an application node.
 */
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// スキャンType-D機能設定クラス
    /// </summary>
    public class ScanTypeDFunctionSetting
    {
        /// <summary>ジョブ状態通知機能設定_有効</summary>
        private const string JOB_ENABLE = "1";

        /// <summary>ジョブ状態通知機能設定_無効</summary>
        private const string JOB_DISABLE = "2";

        /// <summary>
        /// The notification setting can be replaced through its property; a null there makes
        /// conversion throw.
        /// </summary>
        private JobStatusNotifySetting m_JobStatusNotifySetting;
        private AuthenticationType m_AuthenticationType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScanTypeDFunctionSetting()
        {
            // Authentication defaults to None, sent as "2", and notification starts disabled.
            AuthenticationType = AuthenticationType.None;
            m_JobStatusNotifySetting = new JobStatusNotifySetting();
        }

        /// <summary>
        /// ローカル保持データをScanTypeDFunctionに変換する
        /// </summary>
        /// <returns>スキャンType-D機能オブジェクト</returns>
        public ScanTypeDFunction ToScanTypeDFunction()
        {
            // Built fresh on each call. The enum becomes its number in text, for example Custom
            // gives "3", and the notification settings are converted at the same moment.
            return new ScanTypeDFunction()
            {                
                AuthenticationType = ((int)m_AuthenticationType).ToString(),
                JobNotifySetting = m_JobStatusNotifySetting.ToJobNotifySetting()
            };
        }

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
