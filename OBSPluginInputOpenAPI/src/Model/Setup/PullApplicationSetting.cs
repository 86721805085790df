/*
 * Application setting for a Pull registration. It adds a server setting and a Pull function
 * setting to the base registration data. ToDetailSetting builds a new DetailSetting whose
 * PullPrint branch carries the server as the primary protocol setting together with the converted
 * Pull function. The version string gets "Pull " in front.
 */
using System.Text;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// Pullアプリケーション設定情報クラス
    /// </summary>
    public class PullApplicationSetting : ApplicationSetting
    {
        /// <summary>
        /// Created in the constructor but replaceable through the properties. ToDetailSetting reads
        /// whichever objects are current, so setting either one to null makes it throw.
        /// </summary>
        private ServerSetting m_ServerSetting;
        private PullFunctionSetting m_PullFunctionSetting;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">登録No</param>
        /// <param name="name">登録名称</param>
        /// <param name="id">アプリケーションID</param>
        /// <param name="node">リソースノード</param>
        /// <param name="functionVersion">機能バージョン</param>
        public PullApplicationSetting(int no, string name, string id, string node, PullFunctionVersion functionVersion)
            : base(no, name, id, node, functionVersion)
        {
            // The parameterless ServerSetting constructor assigns nothing, so the address starts
            // as null, the port as 0 and SSL as off.
            m_ServerSetting = new ServerSetting();
            m_PullFunctionSetting = new PullFunctionSetting();

        }

        /// <summary>
        /// ローカル保持データをDetailSettingに変換する
        /// </summary>
        /// <returns>DetailSettingオブジェクト</returns>
        public override DetailSetting ToDetailSetting()
        {
            // Only PullPrint is filled in; every other member keeps what a new DetailSetting has.
            DetailSetting detailSetting = new DetailSetting();

            // サーバ設定
            detailSetting.PullPrint = new PullPrint();
            detailSetting.PullPrint.OpenAPIProtocolSetting = new OpenAPIProtocolSetting();
            detailSetting.PullPrint.OpenAPIProtocolSetting.PrimarySetting = this.m_ServerSetting.ToPrimarySetting();

            // Pull機能
            detailSetting.PullPrint.PullFunction = m_PullFunctionSetting.ToPullFunction();

            return detailSetting;
        }

        /// <summary>
        /// 機能バージョンを表示用の文字列に変換する
        /// </summary>
        /// <returns>機能バージョンの表示用の文字列</returns>
        public override string ToFuntionVersionString()
        {
            // Major "1" and Minor "2" give "Pull 1.2". With no function version the base returns
            // "", leaving "Pull " with its trailing space.
            StringBuilder strBuilder = new StringBuilder("Pull ");
            strBuilder.Append(base.ToFuntionVersionString());
            return strBuilder.ToString();
        }


        /// <summary>サーバ設定</summary>
        public ServerSetting ServerSetting { get { return this.m_ServerSetting; } set { this.m_ServerSetting = value; } }

        /// <summary>Pull機能設定</summary>
        public PullFunctionSetting PullFunctionSetting { get { return this.m_PullFunctionSetting; } set { this.m_PullFunctionSetting = value; } }
    }
}
