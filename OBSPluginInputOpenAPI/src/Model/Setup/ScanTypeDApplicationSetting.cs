/*
 * Application setting for a scan Type-D registration. It adds a server setting and a Type-D
 * function setting to the base registration data. ToDetailSetting builds a new DetailSetting with
 * Scan.TypeD holding the server as the primary protocol setting and the converted function. The
 * version string gets "Scan Type-D " in front.
 */
using System.Text;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// スキャンType-Dアプリケーション設定情報クラス
    /// </summary>
    public class ScanTypeDApplicationSetting : ApplicationSetting
    {
        /// <summary>
        /// Created in the constructor but replaceable through the properties. ToDetailSetting reads
        /// whichever objects are current, so a null assigned to either one makes it throw.
        /// </summary>
        private ServerSetting m_ServerSetting;
        private ScanTypeDFunctionSetting m_ScanTypeDFunctionSetting;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">登録No</param>
        /// <param name="name">登録名称</param>
        /// <param name="id">アプリケーションID</param>
        /// <param name="node">リソースノード</param>
        /// <param name="functionVersion">機能バージョン</param>
        public ScanTypeDApplicationSetting(int no, string name, string id, string node, ScanTypeDFunctionVersion functionVersion)
            : base(no, name, id, node, functionVersion)
        {
            // The server starts with a null address, port 0 and no SSL. The function setting takes
            // the defaults of its own constructor.
            m_ServerSetting = new ServerSetting();
            m_ScanTypeDFunctionSetting = new ScanTypeDFunctionSetting();
        }

        /// <summary>
        /// ローカル保持データをDetailSettingに変換する
        /// </summary>
        /// <returns>DetailSettingオブジェクト</returns>
        public override DetailSetting ToDetailSetting()
        {
            // Scan and TypeD must be created in this order, because each following assignment
            // reaches through the object created just before it. Only the Scan branch is filled.
            DetailSetting detailSetting = new DetailSetting();

            // サーバ設定
            detailSetting.Scan = new Scan();
            detailSetting.Scan.TypeD = new TypeD();
            detailSetting.Scan.TypeD.OpenAPIProtocolSetting = new OpenAPIProtocolSetting();
            detailSetting.Scan.TypeD.OpenAPIProtocolSetting.PrimarySetting = this.m_ServerSetting.ToPrimarySetting();

            // スキャンType-D機能
            detailSetting.Scan.TypeD.ScanTypeDFunction = m_ScanTypeDFunctionSetting.ToScanTypeDFunction();

            return detailSetting;
        }

        /// <summary>
        /// 機能バージョンを表示用の文字列に変換する
        /// </summary>
        /// <returns>機能バージョンの表示用の文字列</returns>
        public override string ToFuntionVersionString()
        {
            // Major "3" and Minor "0" give "Scan Type-D 3.0". Without a function version the
            // result is "Scan Type-D " alone.
            StringBuilder strBuilder = new StringBuilder("Scan Type-D ");
            strBuilder.Append(base.ToFuntionVersionString());
            return strBuilder.ToString();
        }


        /// <summary>サーバ設定</summary>
        public ServerSetting ServerSetting { get { return this.m_ServerSetting; } set { this.m_ServerSetting = value; } }

        /// <summary>スキャンType-D機能設定</summary>
        public ScanTypeDFunctionSetting ScanTypeDFunctionSetting { get { return this.m_ScanTypeDFunctionSetting; } set { this.m_ScanTypeDFunctionSetting = value; } }
    }
}
