/*
 * Shows a collection of model-building requests as list rows and maps the list view's add,
 * duplicate, edit and delete actions onto that collection. Load must run first, because it stores
 * the study, the collection and the edit dialog that NewTag, UpdateRow and CloneTag all use. Each
 * row's Tag holds a wrapper around one request, and every wrapper shares one template. Execute
 * hands the same data files to each selected request.
 */
using Sytaria.Misc;
using Sytaria.Study;
using System.Collections;
using System.Windows.Forms;
using SDBListView;


namespace Sytaria.Rescut {
    /// <summary>
    /// *************************************************************************
    /// Composant graphique listant les requêtes de construction de modèles
    /// </summary>
    public class SDBListViewRescutModelRequests : SDBListView.SDBListView {
        private SDBStudy m_study;
        private SDBRescutModelRequests m_rescutModelRequests;

        private ISDBNewUpdateRescutModelRequestDlg m_newUpdateInstanceDlg;

        /// <summary>
        /// One template instance is shared by every row wrapper this list creates.
        /// </summary>
        private SDBRescutModelRequestItemTemplate m_template
            = new SDBRescutModelRequestItemTemplate();

        /// <summary>
        /// *************************************************************************
        /// Chargement des requêtes de construction de modèles
        /// </summary>
        /// <param name="study">Etude concernée</param>
        /// <param name="rescutModelRequests">
        /// Requêtes de construction de modèles
        /// </param>
        /// <param name="newInstanceDlg">
        /// Fenêtre de création/modification d'une instance de requête
        /// </param>
        public void Load(SDBStudy study, SDBRescutModelRequests rescutModelRequests,
                  ISDBNewUpdateRescutModelRequestDlg newInstanceDlg)
        {
            m_study = study;
            m_rescutModelRequests = rescutModelRequests;
            m_newUpdateInstanceDlg = newInstanceDlg;

            // Rows are cleared first so that calling Load again rebuilds the list instead of
            // appending duplicates.
            Items.Clear();

            foreach (SDBRescutModelRequest request in m_rescutModelRequests)
            {
                // The row text is empty here; each request is passed to the wrapper as its IList
                // data.
                Items.Add("").Tag =
                new SDBRescutModelRequestItemWrapper(this, request, m_template) ;
            }
        }

        public void Execute(ArrayList dataFiles)
        {
          // With no selection nothing runs; otherwise requests run one after another in
          // SelectedItems order.
          foreach (ListViewItem item in SelectedItems)
          {
            SDBRescutModelRequest request =
              ((SDBRescutModelRequestItemWrapper)item.Tag).data as
                SDBRescutModelRequest ;
            request.Execute(dataFiles) ;
          }
        }

        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            // The collection builds the new request for the study, but it joins the collection
            // only once the dialog returns OK.
            SDBRescutModelRequest request = m_rescutModelRequests.NewRequest(m_study) ;

            if (m_newUpdateInstanceDlg.ShowDialog(request) == DialogResult.OK)
            {
                m_rescutModelRequests.Insert(index, request) ;
                return new SDBRescutModelRequestItemWrapper(
                         this, request, m_template) ;
            }
            else
            {
                // On any result other than OK, null is returned and the request is dropped without
                // being inserted.
                return null;
            }
        }
        public override void UpdateRow()
        {
            // Only the first selected row is edited, even when several are selected.
            if (SelectedItems.Count > 0)
            {
                SDBRescutModelRequest request =
                    ((SDBRescutModelRequestItemWrapper)SelectedItems[0].Tag).data as
                        SDBRescutModelRequest ;

                // The dialog edits the request in place; only an OK result makes the control
                // update.
                if (m_newUpdateInstanceDlg.ShowDialog(request) == DialogResult.OK)
                {
                    Update();
                }
            }
        }
        protected override bool DeleteTag(object tag)
        {
            // The request is removed from the collection and true is always returned.
            SDBRescutModelRequest request = (SDBRescutModelRequest)tag;
            m_rescutModelRequests.Remove(request);
            return true;
        }
        protected override SDBListViewItemWrapper CloneTag(int index, object from)
        {
            // The source row's request is cloned, so the original stays unchanged.
            SDBRescutModelRequest rescutModelRequest =
                ((SDBRescutModelRequest)
                 ((SDBRescutModelRequestItemWrapper)from).data).Clone() ;
            // Inserting at index + 1 puts the copy right after its source, so duplicating the
            // request at index 2 places the copy at index 3.
            m_rescutModelRequests.Insert(index + 1, rescutModelRequest) ;
            return new SDBRescutModelRequestItemWrapper(
                     this, rescutModelRequest, m_template);
        }
        /// <summary>
        /// *************************************************************************
        /// Classe de wrapper d'item correspondant à une requête de construction de modèle.
        /// </summary>
        protected class SDBRescutModelRequestItemWrapper : SDBListViewItemWrapper {
            public SDBRescutModelRequestItemWrapper(SDBListView.SDBListView listView,
                                           IList data, SDBListViewItemTemplate template)
                : base(listView, data, template) { }
        }
        /// <summary>
        /// *************************************************************************
        /// Gabarit d'item de la liste des requêtes de construction de modèles
        /// </summary>
        protected class SDBRescutModelRequestItemTemplate : SDBListViewItemTemplate {
            /// <summary>
            /// *************************************************************************
            /// </summary>
            public SDBRescutModelRequestItemTemplate() {
                // 3 colonnes en lecture seulement
                m_editors.Add(new SDBListViewEditor());
                // Three plain editors are added, one for each column the template handles.
                m_editors.Add(new SDBListViewEditor());
                m_editors.Add(new SDBListViewEditor());
            }
        }
    }
}
