using Sytaria.Misc ;
using SDBListView ;
using System.Windows.Forms ;

namespace Sytaria.Rescut {
    /// <summary>
    /// *************************************************************************
    /// Interface de création/modification d'une requête de construction de
    /// modèle Rescut utilisant un modèle existant
    /// </summary>
    public class FNewUpdateRescutModelSimulationRequestDlg
        : ISDBNewUpdateRescutModelRequestDlg {
        /// <summary>
        /// *************************************************************************
        /// </summary>
        /// <param name="request">
        /// Requête de construction de modèle
        /// </param>
        /// <returns>
        /// Type du bouton utilisé pour fermer l'interface
        /// </returns>
        public DialogResult ShowDialog(SDBRescutModelRequest request) {
            // A request of another type casts to null. The base Load handler then returns early
            // and fills no field.
            FNewUpdateRescutModelSimulationRequestDlgImpl dlg
                = new FNewUpdateRescutModelSimulationRequestDlgImpl(
                      request as SDBRescutModelSimulationRequest
                 ) ;
            // OK comes back only after the edit was validated and committed.
            return dlg.ShowDialog() ;
        }
    }
}
