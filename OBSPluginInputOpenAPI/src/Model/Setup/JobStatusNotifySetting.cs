/*
 * Holds whether job status notification is enabled and the server it reports to.
 * ToJobNotifySetting turns both into the SDK JobNotifySetting, with the server supplied as its
 * primary protocol setting.
 */
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// ジョブ状態通知機能クラス
    /// </summary>
    public class JobStatusNotifySetting
    {
        private bool m_Enable;
        private ServerSetting m_ServerSetting;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JobStatusNotifySetting()
        {
            // Defaults are: disabled, empty address, port 0 and no SSL. With them, conversion
            // works without any setup and sends entry "2" and port "0".
            m_Enable = false;
            m_ServerSetting = new ServerSetting();
            m_ServerSetting.Address = string.Empty;
            m_ServerSetting.PortNo = 0;
            m_ServerSetting.UseSSL = false;
        }

        /// <summary>
        ///  ローカル保持データをJobNotifySettingに変換する
        /// </summary>
        /// <returns>ジョブ状態通知機能オブジェクト</returns>
        public JobNotifySetting ToJobNotifySetting()
        {
            JobNotifySetting jobNotifySetting = new JobNotifySetting();
            // Entry is "1" when enabled and "2" when disabled.
            jobNotifySetting.Entry = m_Enable ? "1" : "2";
            jobNotifySetting.OpenAPIProtocolSetting = new OpenAPIProtocolSetting();
            // The server is converted at call time, so it reflects the current ServerSetting
            // object. If that property was set to null, this line throws.
            jobNotifySetting.OpenAPIProtocolSetting.PrimarySetting = m_ServerSetting.ToPrimarySetting();

            return jobNotifySetting;
        }

        /// <summary>ジョブ状態通知機能設定</summary>
        public bool Enable { get { return this.m_Enable; } set { this.m_Enable = value; } }

        /// <summary>サーバ設定</summary>
        public ServerSetting ServerSetting { get { return this.m_ServerSetting; } set { this.m_ServerSetting = value; } }
    }
}
