/*
 * Holds one process-wide recognition engine created on demand. The Engine getter calls LoadEngine
 * whenever no engine exists. LoadEngine picks the GetEngineObjectEx arguments from a preference
 * and starts engine logging. If that fails, it clears the engine, unloads the loader and logs the
 * error, so Engine then returns null. Dispose drops both references and forces collection, and the
 * next Engine access then builds a new loader and engine.
 */
using System;

namespace ABBYYEngine
{
    public sealed class EngineLoader
    {
        #region Members 

        private static FREngine.IEngineLoader engineLoader = new FREngine.InprocLoaderClass();
        static FREngine.IEngine engine = null;
        #endregion

        #region Properties 

        public static FREngine.IEngine Engine
        {
            get
            {
                if (engine == null)
                {
                    LoadEngine();
                }
                return engine;
            }

        }

        #endregion

        #region Constructor 

        /// <summary>
        /// The private constructor keeps the class usable only through its static members.
        /// </summary>
        private EngineLoader()
        {

        }

        #endregion

        #region Public Methods 


        public static void LoadEngine()
        {
            string licenseNumber = "YOUR_LICENSE_NUMBER";
            string activationPass = "YOUR_ACTIVATION_PASSWORD";
            try
            {
                if (engine == null)
                {
                    // The loader is recreated here after Dispose has cleared it.
                    if (engineLoader == null)
                        engineLoader = new FREngine.InprocLoaderClass();

                    // An unparsable preference leaves isAbby false, which selects the call that
                    // passes the SDK data folder and the licence file.
                    bool.TryParse(OPI.PreferencesManager.GetValueOfAttribute(DRADEZA.OBSConst.PREF_OBS_ABBYY_ARABIC_LICENSE), out bool isAbby);
                    if (isAbby)
                        engine = engineLoader.GetEngineObjectEx(null, null, OPI.PreferencesManager.GetValueOfAttribute("AbbyyTempFolder"), false, null, activationPass);
                    else
                        engine = engineLoader.GetEngineObjectEx(licenseNumber, DRADEZA.OBSConst.AbbyySdkDataFolder, OPI.PreferencesManager.GetValueOfAttribute("AbbyyTempFolder"), false, DRADEZA.OBSConst.AbbyyLicenceFile, activationPass);

                    engine.StartLogging(DRADEZA.OBSConst.AbbyyLogFile, true);

                }

            }
            catch (Exception ex)
            {
                if (engine != null)
                {
                    engine = null;
                }
                // Unloads the loader after a failed start; the loader reference itself is kept for
                // the next attempt.
                engineLoader.ExplicitlyUnload();
                OPI.LogFileManager.Error("", typeof(EngineLoader), ex);
            }


        }

        public static void Dispose()
        {
            try
            {

                engine = null;
                // A collection runs after each reference is cleared, so the engine is finalized
                // before the loader reference is released.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                if (engineLoader != null)
                {
                    engineLoader = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(EngineLoader), ex);
            }
        }


        #endregion
    }
}
