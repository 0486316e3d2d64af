using System.Collections;
using Sytaria.Utils;
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Rescut {
    /// <summary>
    /// *************************************************************************
    /// Composant graphique listant les cibles de Rescut
    /// </summary>
    public class SDBListViewRescutSimulationTargets : SDBListView.SDBListView {
        private SDBRescutModelSimulationRequest m_request;

        /// <summary>
        /// One template is shared by every row. It maps column 0 to a read-only editor and column 1
        /// to a text box.
        /// </summary>
        private readonly SDBRescutSimulationTargetItemTemplate m_template
            = new SDBRescutSimulationTargetItemTemplate();
        /// <summary>
        /// *************************************************************************
        /// Envoi d'un signal pour charger un modèle source
        /// </summary>
        /// <param name="request">Requête rescut</param>
        /// <param name="sourceModel">Modèle source</param>
        public void Load(SDBRescutModelSimulationRequest request, string sourceModel) {
            // Cleared first, so when no variables come back the list is empty rather than showing
            // the previous model's targets.
            Items.Clear();
            m_request = request;

            // Called with the box text as it stands, which may be a partly typed path.
            ArrayList explanatoryVariables =
                m_request.LoadExplanatoryVariables(sourceModel);
            // Null means there is nothing to list, and the rows stay cleared.
            if (explanatoryVariables == null) return;

            // Parcoure les variables explicatives du modèle
            foreach (SDBRescutExplanatoryVariable variable in explanatoryVariables) {
                // Création d'un item si la variable n'est pas
                // de type MULTIPLE (pas géré en cible par Rescut)
                if (variable.variable.type != EVariableType.MULTIPLE)
                    Items.Add("").Tag =
                     new SDBRescutSimulationTargetItemWrapper(
                         this, new SDBRescutSimulationTargetWrapper(
                             m_request, variable), m_template) ;
            }
        }
        /// <summary>
        ///*************************************************************************
        /// Classe de wrapper gardant en mémoire la requête et un nom de variable
        ///     Cette classe permet de réutiliser le mécanisme de la listView SDB
        ///     le champs valeur de l'objet pour le paramètre est la cible -> "target"
        /// </summary>
        protected class SDBRescutSimulationTargetWrapper : SDBCollection {
            /// <summary>
            /// Nothing is copied out of the request. Reads and writes go straight to its Targets,
            /// keyed by variable name, so a change shows in the request as soon as the cell is set.
            /// </summary>
            private SDBRescutModelSimulationRequest m_request = null ;
            private SDBVariable m_variable = null ;
            /// <summary>
            /// *************************************************************************
            /// </summary>
            /// <param name="request">Requête rescut</param>
            /// <param name="explanatoryVariable">Variable explicative</param>
            public SDBRescutSimulationTargetWrapper(SDBRescutModelSimulationRequest request, SDBRescutExplanatoryVariable explanatoryVariable) {
                m_request = request ;
                m_variable = explanatoryVariable.variable ;
            }
            /// <summary>
            /// *************************************************************************
            /// Renvoie le nombre de colonnes pour cette requête (2)
            /// </summary>
            /// <returns>Le nombre de colonnes = 2</returns>
            protected override int GetCount() {
                // Must match the two editors in the template. Index 0 is the variable name and
                // index 1 its target.
                return 2 ;
            }
            /// <summary>
            /// ************************************************************************
            /// </summary>
            /// <param name="index">Décalage de la colonne à remplir</param>
            /// <returns>Le contenu de la cellule à remplir</returns>
            protected override object GetValue(int index) {
                switch (index) {
                    case 0: return m_variable.name ;
                    case 1: string value ;
                        // A variable with no target entry returns whatever TryGetValue leaves on a
                        // miss, which is null for a Dictionary.
                        m_request.Targets.TryGetValue(m_variable.name, out value) ;
                        return value ;
                }
                // Any other column index yields null.
                return null ;
            }
            /// <summary>
            /// *************************************************************************
            /// Déclenche l'action de modification d'une cellule
            /// </summary>
            /// <param name="index">Décalage de la colonne à modifier</param>
            /// <param name="value">La valeur de la nouvelle cellule</param>
            protected override void SetValue(int index, object value) {
                // Only column 1 is written. The assignment adds the entry or replaces the existing
                // target for that name.
                if (index == 1) m_request.Targets[m_variable.name] = (string) value ;
            }
        }
        /// <summary>
        /// *************************************************************************
        /// </summary>
        protected class SDBRescutSimulationTargetItemWrapper : SDBListViewItemWrapper {
            /// <summary>
            /// Adds nothing to the base wrapper. Its data is the target wrapper above.
            /// </summary>
            public SDBRescutSimulationTargetItemWrapper(SDBListView.SDBListView listView,
                                           IList data, SDBListViewItemTemplate template)
                : base(listView, data, template) { }
        }
        /// <summary>
        /// *************************************************************************
        /// Gabarit d'item de la liste des cibles
        /// </summary>
        protected class SDBRescutSimulationTargetItemTemplate
            : SDBListViewItemTemplate {
            /// <summary>
            /// *************************************************************************
            /// </summary>
            public SDBRescutSimulationTargetItemTemplate() {
                // 1 colonne en lecture seulement, 1 colonne modifiable
                m_editors.Add(new SDBListViewEditor()) ;
                // Editor order is column order: index 0 gets the read-only editor and index 1 the
                // text box.
                m_editors.Add(new SDBListViewTextBox());
            }
        }
    }
}
