/*
 * One scan Type-S option, whether LDAP search is used, converted into an SDK ScanTypeSFunction.
 */
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// スキャンType-S機能設定クラス
    /// </summary>
    public class ScanTypeSFunctionSetting
    {
        private bool m_UseLdap;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScanTypeSFunctionSetting()
        {
            m_UseLdap = false;
        }

        /// <summary>
        /// ローカル保持データをScanTypeSFunctionに変換する
        /// </summary>
        /// <returns>スキャンType-S機能オブジェクト</returns>
        public ScanTypeSFunction ToScanTypeSFunction()
        {
            // true is sent as "2" and false as "1", the reverse of the enabled "1" and disabled
            // "2" used for job notification entries.
            return new ScanTypeSFunction()
            {
                Ldap = m_UseLdap ? "2" : "1"
            };
        }

        /// <summary>Ldap検索使用</summary>
        public bool UseLdap { get { return this.m_UseLdap; } set { this.m_UseLdap = value; } }
    }
}
