/*
 * Display icon setting for a common icon. It marks the base icon with type "2" and an icon number,
 * then packs that icon with a registration type into an SDK CommonIcon request object.
 */
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqSetIconNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// 表示アイコン設定(共通表示アイコン)クラス
    /// </summary>
    public class CommonIconSetting : IconSetting
    {
        /// <summary>表示アイコン種類</summary>
        public static string ICON_TYPE = "2";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">アイコンファイルパス</param>
        /// <param name="iconNo">表示アイコンNo</param>
        public CommonIconSetting(string filePath, int iconNo)
            : base(filePath)
        {
            // Runs after the base constructor has created m_Icon with its fixed size, tone and
            // palette, so only the type and number are added here. For example, iconNo 3 is stored
            // as "3".
            m_IconType = ICON_TYPE;
            m_Icon.No = iconNo.ToString();
        }

        /// <summary>
        /// ローカル保持データをCommonIconに変換する
        /// </summary>
        /// <param name="registrationType">登録種別</param>
        /// <returns>共通表示アイコンオブジェクト</returns>
        public CommonIcon ToCommonIcon(RegistrationType registrationType)
        {
            CommonIcon icon = new CommonIcon()
            {
                RegistrationType = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.RegistrationTypeNS.RegistrationType()
            };

            // The parameter is the local RegistrationType enum and the target is the fully
            // qualified SDK type; its numeric value is sent as text, so OverWrite becomes "2".
            icon.RegistrationType.Type = ((int)registrationType).ToString();
            icon.Icon = m_Icon;

            return icon;
        }
    }
}
