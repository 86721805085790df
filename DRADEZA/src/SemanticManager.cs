/*
 * Keeps one shared Semantic instance that init loads from the semantic XML file when the file
 * exists. A missing file or a load error gives an empty Semantic instead. Before init, the
 * Semantic property returns null, and each later init call replaces the instance.
 */
using System;
using System.IO;
using OPI;

namespace DRADEZA
{

    public static class SemanticManager
    {
        private static Semantic _semantic;
        public static Semantic Semantic
        {
            get
            {
                return _semantic;
            }
        }
        public static void init()
        {
            try
            {
                // We load Semantic File
                try
                {
                    // A failed load is logged and replaced by an empty instance, so startup
                    // continues without plugin rules rather than failing.
                    if (File.Exists(OBSConst.SEMANTIC_FILE))
                        _semantic = ObjectXMLSerializer<Semantic>.Load(OBSConst.SEMANTIC_FILE);
                    else
                        _semantic = new Semantic();
                }
                catch (Exception exp)
                {
                    LogFileManager.Error(String.Empty, typeof(SemanticManager), exp);
                    _semantic = new Semantic();
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error(String.Empty, typeof(SemanticManager), e);
            }
        }
    }
}
