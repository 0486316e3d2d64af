using Sytaria.Misc;
using Sytaria.Study;
using System.Windows.Forms;

namespace Sytaria.Rescut {
    /// <summary>
    /// *************************************************************************
    /// Dialogue des requêtes de construction de modèles
    /// *************************************************************************
    /// </summary>
    public partial class FRescutModelRequestDlg : Form {
        private string m_title;
        private SDBStudy m_study;
        private SDBRescutModelRequests m_rescutModelRequests;

        /// <summary>
        /// Chosen by the caller. Every add and every edit opens this dialog for the request
        /// concerned.
        /// </summary>
        private ISDBNewUpdateRescutModelRequestDlg m_newUpdateInstanceDlg;

        /// <summary>
        /// *************************************************************************
        /// </summary>
        /// <param name="title">Titre de l'application</param>
        /// <param name="study">Etude associée à la requête</param>
        /// <param name="rescutModelRequests">
        /// Liste des requêtes de construction de modèles
        /// </param>
        /// <param name="newUpdateInstanceDlg">
        /// Fenêtre de création/modification d'une instance de requête
        /// </param>
        public FRescutModelRequestDlg(
            string title, SDBStudy study,
            SDBRescutModelRequests rescutModelRequests,
            ISDBNewUpdateRescutModelRequestDlg newUpdateInstanceDlg
        ) {
            // These fields are set here but read only from the Load handler onward.
            InitializeComponent();
            m_title = title;
            m_study = study;
            m_rescutModelRequests = rescutModelRequests;
            m_newUpdateInstanceDlg = newUpdateInstanceDlg;
        }

        /// <summary>
        /// *************************************************************************
        /// Ajoute une requête.
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void buttonRescutModelRequestAdd_Click(object sender, System.EventArgs e) {
            listViewRescutModelRequests.Insert();
        }
        /// <summary>
        /// *************************************************************************
        /// Met à jour une requête.
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void buttonRescutModelRequestUpdate_Click(
            object sender, System.EventArgs e
        ) {
            // Edits only the first selected row. With no selection, nothing happens.
            listViewRescutModelRequests.UpdateRow();
        }

        /// <summary>
        /// *************************************************************************
        /// Supprime une requête.
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void buttonRescutModelRequestDelete_Click(object sender, System.EventArgs e) {
            listViewRescutModelRequests.Delete();
        }
        /// <summary>
        /// *************************************************************************
        /// Evènement déclenché au chargement de la fenêtre de dialogue
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void FRescutRequestDlg_Load(object sender, System.EventArgs e) {
            this.Text = m_title;
            // Opened before the list is filled. OK commits it and Cancel rolls it back.
            m_study.RescutModelBuildingRequests.StartTransaction() ;
            listViewRescutModelRequests.Load(
                m_study, m_rescutModelRequests, m_newUpdateInstanceDlg
            );
        }
        /// <summary>
        /// *************************************************************************
        /// Evènement de duplication
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void buttonRescutModelRequestDuplicate_Click(object sender, System.EventArgs e) {
            listViewRescutModelRequests.Duplicate();
        }
        /// <summary>
        /// *************************************************************************
        /// Evènement de clic sur le bouton valider
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void buttonOK_Click(object sender, System.EventArgs e) {
            // No check comes first: any OK click commits, and the button's DialogResult closes the
            // form.
            m_study.RescutModelBuildingRequests.Commit();
        }
        /// <summary>
        /// *************************************************************************
        /// Evènement de fermeture du formulaire
        /// </summary>
        /// <param name="sender">Envoyeur de l'évènement</param>
        /// <param name="e">Evènement</param>
        private void FRescutRequestDlg_FormClosing(
            object sender, FormClosingEventArgs e
        ) {
            // When the form is shown modally, the close box also gives Cancel and rolls back. No
            // CancelButton is set, so Escape does not close this form.
            if (DialogResult == DialogResult.Cancel)
                m_study.RescutModelBuildingRequests.Rollback() ;
        }

        private void listViewRescutModelRequests_MouseDoubleClick(object sender, MouseEventArgs e)
        {
          // Same as the update button: edits the first selected row.
          listViewRescutModelRequests.UpdateRow();
        }

        /// <summary>
        /// Runs every selected request without needing OK. The chooser appears only while the study
        /// has no data files.
        /// </summary>
        private void buttonRescutModelRequestRun_Click(object sender, System.EventArgs e)
        {
          // Si la liste de fichiers est vide, affichage d'une fenetre
          // FileOpenDialog pour sélectionner les fichiers à exploiter
          openFileDialogStudyPreview.Multiselect = true;
          if (m_study.dataFiles.Count == 0 && openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
          {
            m_study.dataFiles.Clear();
            // The chosen files are kept in the study, so later runs skip the chooser. A cancelled
            // chooser leaves the list empty, and Execute still runs with it.
            m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
          }

          // With no row selected, nothing runs.
          listViewRescutModelRequests.Execute(m_study.dataFiles);
        }
    }
}
