using Sytaria.Study;
using System.Windows.Forms;
using SDBListView ;

namespace Sytaria.Rescut {
    /// <summary>
    /// *************************************************************************
    /// Implementation partielle de l'interface de création/modification
    /// d'une requête de construction de modèle Rescut utilisant un modèle existant
    /// </summary>
    public partial class FNewUpdateRescutModelSimulationRequestDlgImpl
        : FNewUpdateRescutModelUsingRequestDlgImpl {
        /// <summary>
        /// *************************************************************************
        /// </summary>
        /// <param name="rescutModelRequest">
        /// Requête de construction de modèle
        /// </param>
        public FNewUpdateRescutModelSimulationRequestDlgImpl(
            SDBRescutModelSimulationRequest rescutModelRequest
        ) : this() {
           // Read first by the Load handler, which runs only once the dialog is shown.
           m_request = rescutModelRequest;
        }
        /// <summary>
        /// *************************************************************************
        /// </summary>
        public FNewUpdateRescutModelSimulationRequestDlgImpl() {
            InitializeComponent();
            // Must follow InitializeComponent so that Height comes from this form's resources. A
            // second call would shift the buttons again.
            AdjustButtonsPosition();
        }
        /// <summary>
        /// *************************************************************************
        /// </summary>
        private void AdjustButtonsPosition() {
            // A height of 400 gives an offset of 250, so each of the three buttons moves down 250.
            int offset = Height - 150;
            buttonRun.Top += offset;
            buttonOK.Top += offset;
            buttonCancel.Top += offset;
        }
        /// <summary>
        /// *************************************************************************
        /// Evènement déclenché lors de la modification du modèle source
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void textBoxSourceModel_TextChanged(object sender, System.EventArgs e) {
            // Every change of the source text, including the one LoadRequest makes, rebuilds the
            // target list.
            sdbListViewTargets.Load(
                m_request as SDBRescutModelSimulationRequest, textBoxSourceModel.Text
            ) ;
        }
    }
}
