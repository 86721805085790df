/*
 * Wraps an icon built from a file path as the application-log icon kind, tagging it with type code
 * "1", and turns it into an SDK ApplicationLogoIcon on request.
 */
using System;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqSetIconNS;

namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>
    /// Model Application log icon設定.
    /// </summary>
    public class ApplicationLogIconSetting : IconSetting
    {
        public static String ICON_TYPE = "1";

        public ApplicationLogIconSetting(String filePath): base(filePath)
        {
            m_IconType = ICON_TYPE;
        }

        /// <summary>
        /// Chuyển đổi sang class KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqSetIconNS.ApplicationLogoIcon. 
        /// </summary>
        public ApplicationLogoIcon ToApplicationLogoIcon()
        {
            // Only the base class's m_Icon goes into the result; the type code in m_IconType is
            // not carried over.
            ApplicationLogoIcon ret = new ApplicationLogoIcon();
            ret.Icon = m_Icon;
            return ret;
        }
    }
}
