using System.Collections.Generic;


namespace DRADEZA
{
    /// <summary>
    /// Classe pour les plugins de conversion d'un format à un autre
    /// </summary>
    public abstract class PluginConversion : Plugin
    {
        /// <summary>
        /// Liste des codes correspondants aux types en entrée
        /// </summary>
        protected List<string> InputTypes;
        /// <summary>
        /// Liste des codes correspondants aux types en sortie
        /// </summary>
        protected List<string> OutputTypes;

        /// <summary>
        /// Both fields start empty rather than null.
        /// </summary>
        protected string DocQuality = "";
        protected string DocType = "";

        /// <summary>
        /// Donner la liste des types d'entrées supportées pour la conversion.
        /// </summary>
        /// <returns></returns>
        public abstract List<string> getInputTypes();
        /// <summary>
        /// Donner la liste des types de sorties supportées pour la conversion.
        /// </summary>
        /// <returns></returns>
        public abstract List<string> getOutputTypes();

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
        /// La méthode start démarre la conversion
        /// </summary>
        /// <param name="document"></param>
        /// <param name="documentQueue"></param>
        public abstract void start(Document document, ref DocumentQueue documentQueue);

    }
}
