namespace DRADEZA
{
    /// <summary>
    ///Classe mère permettant de créer des plugins de type Sortie
    /// </summary>
    public abstract class PluginOutput : Plugin
    {
        /// <summary>
        /// Marks output plugins that send documents to GED storage.
        /// </summary>
        public bool IsToGED;
    }
}
