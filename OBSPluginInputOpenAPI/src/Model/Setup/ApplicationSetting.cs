/*
 * Abstract base for an application registration's settings. Number, name, ID, node and function
 * version all live in one ApplicationRegistration object, and each public property reads or writes
 * that object directly. Subclasses implement ToDetailSetting to build their own detail settings.
 * ToApplicationRegistration hands out the registration through Clone(), and ToFuntionVersionString
 * renders the version as "major.minor", which subclasses prefix with their own label.
 */
using System.Text;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqApplicationRegistrationNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// アプリケーション設定情報クラス
    /// </summary>
    public abstract class ApplicationSetting
    {

        /// <summary>
        /// The only backing store for the public properties; subclasses can reach it too. The
        /// registration number is held here as a string and converted on every access to No.
        /// </summary>
        protected ApplicationRegistration m_ApplicationRegistration;

        /// <summary>
        /// ローカル保持データをDetailSettingに変換する
        /// </summary>
        /// <returns>DetailSettingオブジェクト</returns>
        public abstract DetailSetting ToDetailSetting();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">登録No</param>
        /// <param name="name">登録名称</param>
        /// <param name="id">アプリケーションID</param>
        /// <param name="node">リソースノード</param>
        /// <param name="functionVersion">機能バージョン</param>
        public ApplicationSetting(int no, string name, string id, string node, FunctionVersion functionVersion)
        {
            // The registration must exist before any field is assigned. The int number is stored
            // as its decimal text, so no 7 becomes "7".
            m_ApplicationRegistration = new ApplicationRegistration();
            m_ApplicationRegistration.No = no.ToString();
            m_ApplicationRegistration.Name = name;
            m_ApplicationRegistration.ID = id;
            m_ApplicationRegistration.Node = node;
            m_ApplicationRegistration.FunctionVersion = functionVersion;
        }

        /// <summary>
        /// ローカル保持データをApplicationRegistrationに変換する
        /// </summary>
        /// <returns>ApplicationRegistrationオブジェクト</returns>
        public ApplicationRegistration ToApplicationRegistration()
        {
            // Callers receive what Clone() returns, not the stored reference itself.
            return this.m_ApplicationRegistration.Clone();
        }

        /// <summary>
        /// 機能バージョンを表示用の文字列に変換する
        /// </summary>
        /// <returns>機能バージョンの表示用の文字列</returns>
        public virtual string ToFuntionVersionString()
        {
            StringBuilder strBuilder = new StringBuilder();

            // With no FunctionVersion the builder stays empty, so the result is "" rather than
            // null. Otherwise a missing part becomes "?": Major "2" with a null Minor gives "2.?",
            // and both null give "?.?".
            if (m_ApplicationRegistration.FunctionVersion != null)
            {
                if (m_ApplicationRegistration.FunctionVersion.Major != null)
                {
                    strBuilder.Append(m_ApplicationRegistration.FunctionVersion.Major);
                }
                else
                {
                    strBuilder.Append("?");
                }
                strBuilder.Append(".");
                if (m_ApplicationRegistration.FunctionVersion.Minor != null)
                {
                    strBuilder.Append(m_ApplicationRegistration.FunctionVersion.Minor);
                }
                else
                {
                    strBuilder.Append("?");
                }
            }

            return strBuilder.ToString();
        }

        /// <summary>登録No</summary>
        public int No
        {
            // The text is parsed on every read. When it was written by the constructor or this
            // setter it round-trips exactly, but int.Parse throws if other code stored text that
            // is not an integer.
            get { return int.Parse(this.m_ApplicationRegistration.No); }
            set { this.m_ApplicationRegistration.No = value.ToString(); }
        }

        /// <summary>登録名称</summary>
        public string Name { get { return this.m_ApplicationRegistration.Name; } set { this.m_ApplicationRegistration.Name = value; } }

        /// <summary>アプリケーションID</summary>
        public string ID { get { return this.m_ApplicationRegistration.ID; } set { this.m_ApplicationRegistration.ID = value; } }

        /// <summary>リソースノード</summary>
        public string Node { get { return this.m_ApplicationRegistration.Node; } set { this.m_ApplicationRegistration.Node = value; } }

        /// <summary>機能バージョン</summary>
        public FunctionVersion FunctionVersion { get { return this.m_ApplicationRegistration.FunctionVersion; } set { this.m_ApplicationRegistration.FunctionVersion = value; } }
    }
}
