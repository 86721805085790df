/*
 * Address, port and SSL flag of a server. They can be converted into the SDK primary or secondary
 * server setting, and both conversions produce the same field values. The parameterless
 * constructor leaves the address null, the port 0 and SSL off, so callers must assign them before
 * converting.
 */
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// サーバ設定クラス
    /// </summary>
    public class ServerSetting
    {
        /// <summary>
        /// Plain fields with no checks; any string, including null, and any int port are passed
        /// through unchanged.
        /// </summary>
        private string m_IPAddress;
        private int m_PortNo;
        private bool m_UseSSL;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ServerSetting()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ipAddress">ＩＰアドレス</param>
        /// <param name="portNo">ポート番号</param>
        /// <param name="useSSL">SSL使用</param>
        public ServerSetting(string ipAddress, int portNo, bool useSSL)
        {
            m_IPAddress = ipAddress;
            m_PortNo = portNo;
            m_UseSSL = useSSL;
        }

        /// <summary>
        ///  ローカル保持データをPrimarySettingに変換する
        /// </summary>
        /// <returns>プライマリサーバ設定オブジェクト</returns>
        public PrimarySetting ToPrimarySetting()
        {
            // A new object is built on each call. The port is sent as decimal text, so 443 becomes
            // "443" and an unset port becomes "0".
            PrimarySetting primarySetting = new PrimarySetting()
            {
                Address = m_IPAddress,
                PortNo = m_PortNo.ToString(),
                SslSetting = new SslSetting()
            };

            // SSL on is sent as "2" and off as "1".
            primarySetting.SslSetting.Enable = m_UseSSL ? "2" : "1";

            return primarySetting;
        }

        /// <summary>
        ///  ローカル保持データをSecondarySettingに変換する
        /// </summary>
        /// <returns>セカンダリサーバ設定オブジェクト</returns>
        public SecondarySetting ToSecondarySetting()
        {
            // Mirrors ToPrimarySetting field for field, differing only in the SDK type produced.
            SecondarySetting secondarySetting = new SecondarySetting()
            {
                Address = m_IPAddress,
                PortNo = m_PortNo.ToString(),
                SslSetting = new SslSetting()
            };

            // Same mapping as the primary setting: "2" when SSL is used, "1" otherwise.
            secondarySetting.SslSetting.Enable = m_UseSSL ? "2" : "1";

            return secondarySetting;
        }

        /// <summary>>IPアドレス</summary>
        public string Address { get { return this.m_IPAddress; } set { this.m_IPAddress = value; } }

        /// <summary>>ポート</summary>
        public int PortNo { get { return this.m_PortNo; } set { this.m_PortNo = value; } }

        /// <summary>>SSL通信使用</summary>
        public bool UseSSL { get { return this.m_UseSSL; } set { this.m_UseSSL = value; } }
    }
}
