using System;
using System.Collections.Generic;

namespace DRADEZA
{

    /// <summary>
    /// Classe mère permmetant la réalisation de plugins de type Process
    /// </summary>
    public abstract class PluginProcessing : Plugin
    {
        /// <summary>
        /// Defaults to true, so a processing plugin runs after indexing unless it sets this to
        /// false.
        /// </summary>
        public bool IsAfterIndexing = true;
        /// <summary>
        /// Liste des codes correspondants aux types en entrée
        /// </summary>
        protected List<string> inputTypes;
        /// <summary>
        /// Liste des codes correspondants aux types en sortie
        /// </summary>
        protected List<string> outputTypes;

        /// <summary>
        /// Permet d'indiquer que le plugin processing est à exécuter avec la saisie manuelle
        /// </summary>
        public bool IncludeManualIndexing;

        /// <summary>
        /// Donner la liste des types d'entrées supportées pour le process.
        /// </summary>
        /// <returns></returns>
        public abstract List<string> getInputTypes();
        /// <summary>
        /// Donner la liste des types de sorties supportées pour le process.
        /// </summary>
        /// <returns></returns>
        public abstract List<string> getOutputTypes();

        /// <summary>
        /// Takes an index and returns the index as the plugin processes it.
        /// </summary>
        public abstract Index getIndexPro(Index index);

        /// <summary>
        /// Ajouter un type d'entrée acceptée.
        /// </summary>
        /// <param name="liste"></param>
        public abstract void setInputTypes(List<string> liste);
        /// <summary>
        /// Ajouter un type de sortie acceptée.
        /// </summary>
        /// <param name="liste"></param>
        public abstract void setOutputTypes(List<string> liste);

        /// <summary>
        /// Permet de valider les paramètres du plugin OBSPluginOutputOBPortal
        /// </summary>
        public abstract void ValidateObsPluginOutputObPortal();

        /// <summary>
        /// Permet de valider les paramètres du plugin pour l'output pour Windows
        /// </summary>
        public abstract void ValidateObsPluginOutputWindows();
    }
}
