/*
 * Abstract base for display icon settings. The constructor fills an SDK Icon with a fixed 48 by 48
 * size, colour tone "1" and palette "1", and records the fixed file name and the given path.
 * Subclasses then set the icon type and any further icon fields. GetFileStream opens whatever
 * FilePath holds at call time, so the path may be changed after construction.
 */
using System.IO;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.IconNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// 表示アイコン設定クラス
    /// </summary>
    public abstract class IconSetting
    {
        /// <summary>アイコン高さ</summary>
        public const string ICON_HEIGHT = "48";

        /// <summary>アイコン幅</summary>
        public const string ICON_WIDE = "48";

        /// <summary>アイコン色調</summary>
        public const string ICON_COLORTONE = "1";

        /// <summary>パレットNo</summary>
        public const string ICON_PALETTENO = "1";

        /// <summary>アイコンファイル名</summary>
        public const string ICON_FILENAME = "Icon.dat";

        /// <summary>
        /// Not set here; subclasses assign it, as CommonIconSetting does with "2", and IconType
        /// returns whatever it holds.
        /// </summary>
        protected string m_IconType;

        /// <summary>
        /// Created and partly filled by the constructor; subclasses add fields such as the icon
        /// number before handing it out.
        /// </summary>
        protected Icon m_Icon;

        /// <summary>
        /// Set to ICON_FILENAME whatever FilePath points to.
        /// </summary>
        protected string m_FileName;

        protected string m_FilePath;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">アイコンファイルのフルパス</param>
        public IconSetting(string filePath)
        {
            m_Icon = new Icon();
            m_Icon.Height = ICON_HEIGHT;
            m_Icon.Width = ICON_WIDE;
            m_Icon.ColorTone = ICON_COLORTONE;
            m_Icon.PaletteNo = ICON_PALETTENO;
            m_FileName = ICON_FILENAME;
            m_FilePath = filePath;
        }

        /// <summary>
        /// アイコンファイルのファイルストリームを取得する
        /// </summary>
        /// <returns>アイコンファイルのファイルストリーム</returns>
        public FileStream GetFileStream()
        {
            // Each call opens a new stream, which the caller owns and must dispose. FileMode.Open
            // throws if the file does not exist, and FileShare.Read still lets other readers open
            // the file at the same time.
            return new FileStream(this.m_FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>表示アイコン種別</summary>
        public string IconType { get { return this.m_IconType; } }

        /// <summary>アイコンファイルパス</summary>
        public string FilePath { get { return this.m_FilePath; } set { this.m_FilePath = value; } }
    }
}
