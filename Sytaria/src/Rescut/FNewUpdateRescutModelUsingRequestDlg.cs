using Sytaria.Misc ;
using SDBListView ;
using System.Windows.Forms ;

namespace Sytaria.Rescut {
    /// <summary>
    /// *************************************************************************
    /// Interface de création/modification d'une requête de construction de
    /// modèle Rescut utilisant un modèle existant
    /// </summary>
    public class FNewUpdateRescutModelUsingRequestDlg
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
            // A request of another type casts to null, and the Load handler then fills nothing.
            FNewUpdateRescutModelUsingRequestDlgImpl dlg
                = new FNewUpdateRescutModelUsingRequestDlgImpl(
                      request as SDBRescutModelUsingRequest
                 ) ;
            // OK comes back only after validation and Commit. The request list relies on that to
            // insert or refresh a row.
            return dlg.ShowDialog() ;
        }
    }
}
