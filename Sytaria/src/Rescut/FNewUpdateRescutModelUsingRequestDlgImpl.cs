using Sytaria.Misc;
using Sytaria.Study;
using System.Windows.Forms;

namespace Sytaria.Rescut {
    /// <summary>
    /// *************************************************************************
    /// Implementation partielle de l'interface de création/modification
    /// d'une requête de construction de modèle Rescut utilisant un modèle existant
    /// </summary>
    public partial class FNewUpdateRescutModelUsingRequestDlgImpl
        : Form {
        protected SDBRescutModelUsingRequest m_request;

        /// <summary>
        /// Stays false until OK has validated and committed. While it is false, any close that is
        /// not a Cancel is refused.
        /// </summary>
        private bool m_canClose ;

        /// <summary>
        /// *************************************************************************
        /// </summary>
        /// <param name="rescutModelRequest">
        /// Requête de construction de modèle
        /// </param>
        public FNewUpdateRescutModelUsingRequestDlgImpl(
            SDBRescutModelUsingRequest rescutModelRequest
        ) : this() {
            m_request = rescutModelRequest;
        }
        /// <summary>
        /// *************************************************************************
        /// </summary>
        public FNewUpdateRescutModelUsingRequestDlgImpl() {
            InitializeComponent() ;
        }
        /// <summary>
        /// *************************************************************************
        /// Evènement déclenché au chargement de l'interface
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void FNewUpdateRescutModelUsingRequestDlgImpl_Load(object sender, System.EventArgs e) {
            // Without a request, nothing is filled and no transaction starts. The identifier list
            // holds only single-dimension TEXT variables, and it must be filled before LoadRequest
            // selects one.
            if (m_request == null) return;

            // Parcoure les variables de l'étude en cours
            foreach (SDBVariable variable in m_request.study.variables) {
                // Sélection du champ
                if (variable.dimension == 1 && variable.type == EVariableType.TEXT) {
                    // Placement des variables trouvées dans la comboBoxID
                    comboBoxID.Items.Add(variable);
                }
            }

            // Chargement des paramètres de la boite de dialogue des valeurs de la requête en cours
            LoadRequest();
        }
        /// <summary>
        /// *************************************************************************
        /// Chargement des valeurs de la requête en cours
        /// </summary>
        private void LoadRequest() {
            //initialisation
            textBoxTitle.Text = m_request.title;
            // In the simulation dialog, a change of this text raises TextChanged and fills the
            // target list.
            textBoxSourceModel.Text = m_request.SourceModel;
            // If the stored ID does not match a listed variable, nothing is selected and OK fails
            // until one is picked.
            comboBoxID.SelectedItem = m_request.study.GetVariable(m_request.ID);

            // Started after the fields are filled. OK commits it and Cancel rolls it back.
            m_request.StartTransaction();
        }
        /// <summary>
        /// *************************************************************************
        /// Mise à jour de la requête en cours
        /// </summary>
        private bool UpdateRequest() {
          if (m_request == null) return false ;
          // These writes happen before the ID check, so a refused OK or Run still leaves them in
          // the request.
          m_request.title = textBoxTitle.Text;
          m_request.SourceModel = textBoxSourceModel.Text;

          SDBVariable id = comboBoxID.SelectedItem as SDBVariable;

          if (id == null)
          {
            SDBMessages.DisplayError(
              labelID.Text, "Rectification.Errors.InvalidID", null) ;
            comboBoxID.Focus() ;
            // Returning false keeps the dialog open through m_canClose and stops Run before
            // Execute.
            return false ;
          }

          // Stored as a name. LoadRequest turns it back into a variable through GetVariable.
          m_request.ID = id.name;
          return true;
        }
        /// <summary>
        /// ************************************************************************
        /// Evènement de clic sur le bouton valider
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void buttonOK_Click(object sender, System.EventArgs e) {
            if (! UpdateRequest())
            {
                // The OK button's DialogResult still starts a close, and FormClosing refuses it
                // because of this flag.
                m_canClose = false ;
                return ;
            }
            m_request.Commit();
            m_canClose = true;
            // Under Mono the button's own close came before this handler and was refused: ask again.
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// ************************************************************************
        /// Evènement de fermeture du formulaire
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void FNewUpdateRescutModelUsingRequestDlgImpl_FormClosing(
            object sender, FormClosingEventArgs e
        ) {
            // Cancel, and the close box of a modal dialog, always roll back and close. Any other
            // close needs a successful OK.
            if (DialogResult == DialogResult.Cancel) {
                if (m_request != null)
                    m_request.Rollback() ;
            }
            else if(!m_canClose)
                e.Cancel = true;
        }
        /// <summary>
        /// ************************************************************************
        /// Evènement de clic sur le bouton parcourir
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void buttonOpenFileDialog_Click(object sender, System.EventArgs e) {
            openFileDialog.FileName = textBoxSourceModel.Text;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                textBoxSourceModel.Text = openFileDialog.FileName;
        }
        /// <summary>
        /// ************************************************************************
        /// Evènement de clic sur le bouton "Exploiter"
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void buttonRun_Click(object sender, System.EventArgs e) {
            // The fields are written into the request but not committed, and a later Cancel still
            // calls Rollback.
            if (! UpdateRequest()) return;

            // Si la liste de fichiers est vide, affichage d'une fenetre
            // FileOpenDialog pour sélectionner les fichiers à exploiter
            openFileDialogStudyPreview.Multiselect = true;
            if (m_request.study.dataFiles.Count == 0 && openFileDialogStudyPreview.ShowDialog() == DialogResult.OK) {
                m_request.study.dataFiles.Clear();
                // The chosen files become the study's data files, so later runs skip the chooser.
                // If the chooser is cancelled, Execute still runs with the empty list.
                m_request.study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
            }

            m_request.Execute(m_request.study.dataFiles);
        }

    }
}
