/*
 * Describes one request line built from up to two variables and their model items, and turns it
 * into numbered result columns; it also parses a request's universe expression, shows study
 * folders and requests in a tree, and supplies list-view rows for weighting and universe
 * variables. The request-string constructor derives per-variable cell counts and option flags once
 * from the block. Callers then set dech and ds, and call BuildAllIndices for every possible column
 * or BuildIndices for the columns one occurrence actually hits; each column is dech + i2 + i1 *
 * ds. The operator classes form a binary tree whose Check walks down to ID leaves, which test
 * whether a variable, or one of its occurrences, is not NA.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Models;
using Sytaria.Requests.Operators;

namespace Sytaria.Requests
{
    #region Request string

    //
    // RequestString class
    // ===================
    //

    public class SDBRequestString
    {
        /// <summary>
        /// Source of V1 and V2; every index build and ToString reads the variables through it
        /// rather than holding them separately.
        /// </summary>
        private             SDBRequestBlock         m_block;

        private             int                     m_E1;
        /// <summary>
        /// Offsets within the first variable. Both Build methods clear and refill it, so it only
        /// ever holds the result of the latest call.
        /// </summary>
        private             ArrayList               m_I1                = new ArrayList();
        /// <summary>
        /// Number of cells the first variable spans, from GetLEL; stays 1 when the block has no V1.
        /// </summary>
        private             int                     m_L1                = 1;
        /// <summary>
        /// When V1 exists, MO1 is copied from this item or set to NONE when the item is null; when
        /// V1 is absent MO1 is never assigned.
        /// </summary>
        private             SDBModelItem            m_M1;
        private             EModelItemOption        m_MO1;

        /// <summary>
        /// Same roles as the first-variable fields, for V2.
        /// </summary>
        private             SDBModelItem            m_M2;
        private             EModelItemOption        m_MO2;
        private             ArrayList               m_I2                = new ArrayList();
        private             int                     m_L2                = 1;

        /// <summary>
        /// Base column added to every column produced, so it must be set before any Build call.
        /// </summary>
        private             int                     m_dech;
        /// <summary>
        /// Stride applied to the first variable's offset when both variables are present; with ds =
        /// 3, i1 = 2 and i2 = 1 the column is dech + 7.
        /// </summary>
        private             int                     m_ds;
        /// <summary>
        /// Maps an occurrence number to its column list. Hashtable.Add rejects a key already
        /// present, so ClearIndices must run before an occurrence is built again.
        /// </summary>
        private             Hashtable               m_IC                = new Hashtable();
        private             ArrayList               m_allCols           = new ArrayList();

        /// <summary>
        /// Option-group flags, computed once in the constructor from both items' options.
        /// </summary>
        private             bool                    m_isCNTMMiMaMdNB    = false;
        private             bool                    m_isNT              = false;
        private             bool                    m_isMNB             = false;
        private             bool                    m_isCNTMiMaMd       = false;

        /// <summary>
        /// The variable whose option falls in the C/NT/M/Mi/Ma/Md/NB group, V2 first. It stays null
        /// when neither option is in that group, and GetQuantity, GetNBValues and IsVQMultiple
        /// dereference it, so they need isCNTMMiMaMdNB to be true.
        /// </summary>
        private             SDBVariable             m_VQ;
        /// <summary>
        /// Option and item the string is reported under; V2's pair is used unless only V1's option
        /// falls in the group, or there is no V2.
        /// </summary>
        private             EModelItemOption        m_MO;
        private             SDBModelItem            m_MI;

        private             SDBRequestString        m_rsBase;

        private             SDBVariable             m_weight;

        public SDBRequestBlock    block => m_block;

        public int                E1 => m_E1;
        public int                L1 => m_L1;

        public SDBModelItem       MI1 => m_M1;
        public EModelItemOption   MO1 => m_MO1;

        public SDBModelItem       MI2 => m_M2;
        public SDBModelItem       MI  => m_MI;
        public EModelItemOption   MO2 => m_MO2;
        public int                L2 => m_L2;

        public int dech {
            get { return m_dech; }
            set { m_dech = value; }
        }
        /// <summary>
        /// Total cells of the string; with L1 = 4 and L2 = 3 it is 12.
        /// </summary>
        public int lch => m_L1 * m_L2;
        public int ds {
            get { return m_ds; }
            set { m_ds = value; }
        }
        public ArrayList allCols => m_allCols;

        public Hashtable IC => m_IC;

        /// <summary>
        /// True when either side's model item carries the weight flag.
        /// </summary>
        public bool NW {
            get
            {
                if ((m_M1 != null && m_M1.weight) || (m_M2 != null && m_M2.weight))
                    return true;
                return false;
            }
        }

        public bool isCNTMMiMaMdNB => m_isCNTMMiMaMdNB;
        public bool isNT => m_isNT;
        public bool isMNB => m_isMNB;

        public bool isCMiMaMd => m_isCNTMiMaMd;

        /// <summary>
        /// Tests only the chosen option m_MO, not each side separately.
        /// </summary>
        public bool isMiMaMd {
            get
            {
                return (m_MO == EModelItemOption.Mi || m_MO == EModelItemOption.Ma || m_MO == EModelItemOption.Md);
            }
        }

        public EModelItemOption MO => m_MO;
        public SDBRequestString rsBase {
            get { return m_rsBase; }
            set { m_rsBase = value; }
        }
        public SDBVariable Weight => m_weight;

        /// <summary>
        /// Re-runs the main constructor, so flags and counts are recomputed from the block; dech,
        /// ds, rsBase and all index lists start out at their defaults rather than being copied.
        /// </summary>
        public SDBRequestString(SDBRequestString from)
            : this(
                from.m_block,
                from.m_E1,
                from.m_M1,
                from.m_M2,
                from.m_weight)
        {
        }

        /// <summary>
        /// V2 is examined before V1 so that its option takes precedence. Example: V1 option M with
        /// V2 option T gives a false group test on V2, then V1 matches, so m_VQ = V1, m_MO = M,
        /// m_MI = M1. With V1 option A instead, m_MO stays T from V2.
        /// </summary>
        public SDBRequestString(
            SDBRequestBlock block,
            int E1,
            SDBModelItem M1,
            SDBModelItem M2,
            SDBVariable weight
            )
        {
            m_block = block;
            m_E1 = E1;
            m_M1 = M1;
            m_M2 = M2;
            m_weight = weight;

            m_isCNTMMiMaMdNB = false;
            m_isNT = false;
            m_isMNB = false;
            m_isCNTMiMaMd = false;

            if (block.V2 != null)
            {
                // A null item yields a count of 1 from GetLEL.
                m_L2 = GetLEL(block.V2, m_M2);

                if (m_M2 != null)
                    m_MO2 = m_M2.option;
                else
                    m_MO2 = EModelItemOption.NONE;

                // Widest group; it differs from the m_isCNTMiMaMd group only by also holding M and
                // NB.
                m_isCNTMMiMaMdNB = (m_MO2 == EModelItemOption.C || m_MO2 == EModelItemOption.NT || m_MO2 == EModelItemOption.M || m_MO2 == EModelItemOption.Mi || m_MO2 == EModelItemOption.Ma || m_MO2 == EModelItemOption.Md || m_MO2 == EModelItemOption.NB);

                m_isNT = (m_MO2 == EModelItemOption.NT);

                m_isMNB = (m_MO2 == EModelItemOption.M || m_MO2 == EModelItemOption.NB);

                m_isCNTMiMaMd = (m_MO2 == EModelItemOption.C || m_MO2 == EModelItemOption.NT || m_MO2 == EModelItemOption.Mi || m_MO2 == EModelItemOption.Ma || m_MO2 == EModelItemOption.Md);

                // V2 takes the quantity variable only when its option is in the wide group.
                if (m_isCNTMMiMaMdNB)
                    m_VQ = block.V2;

                // Set unconditionally here; V1 can only override them further down.
                m_MO = m_MO2;
                m_MI = m_M2;
            }
            else
                m_L2 = 1;

            if (block.V1 != null)
            {
                m_L1 = GetLEL(block.V1, m_M1);

                if (m_M1 != null)
                    m_MO1 = m_M1.option;
                else
                    m_MO1 = EModelItemOption.NONE;

                // m_isMNB, m_isCNTMiMaMd and m_isNT are ORed across both sides, while the wide
                // flag and m_VQ stay with the first side that matches.
                m_isMNB = m_isMNB || (m_MO1 == EModelItemOption.M || m_MO1 == EModelItemOption.NB);

                m_isCNTMiMaMd = m_isCNTMiMaMd || (m_MO1 == EModelItemOption.C || m_MO1 == EModelItemOption.NT || m_MO1 == EModelItemOption.Mi || m_MO1 == EModelItemOption.Ma || m_MO1 == EModelItemOption.Md);

                // V1 is considered for m_VQ only when V2 did not already match.
                if (!m_isCNTMMiMaMdNB)
                {
                    m_isCNTMMiMaMdNB = (m_MO1 == EModelItemOption.C || m_MO1 == EModelItemOption.NT || m_MO1 == EModelItemOption.M || m_MO1 == EModelItemOption.Mi || m_MO1 == EModelItemOption.Ma || m_MO1 == EModelItemOption.Md || m_MO1 == EModelItemOption.NB);

                    if (m_isCNTMMiMaMdNB)
                    {
                        m_VQ = block.V1;
                        m_MO = m_MO1;
                        m_MI = m_M1;
                    }
                    else if (block.V2 == null)
                    {
                        m_MO = m_MO1;
                        m_MI = m_M1;
                    }
                }

                if (!m_isNT)
                    m_isNT = (m_MO1 == EModelItemOption.NT);
            }
            else
                m_L1 = 1;
        }

        /// <summary>
        /// Cell count for one variable under an item: editable labels for D, dimension for LO, 1
        /// for any other option. D with a null variable or no labels falls through the break to 1,
        /// as does a null item.
        /// </summary>
        private int GetLEL(SDBVariable v, SDBModelItem M)
        {
            if (M != null)
                switch (M.option)
                {
                    case EModelItemOption.D:
                        if (v != null)
                        {
                            // Labels are fetched from the study by the variable's labels
                            // reference; BuildAllIndices reads V.vLabels instead.
                            SDBLabels labels = v.study.GetLabels(v.labels);

                            if (labels != null)
                                return labels.GetEditable();
                        }
                        break;
                    case EModelItemOption.LO:
                        if (v != null)
                            return v.dimension;
                        break;
                    default:
                        return 1;
                }
            return 1;
        }

        /// <summary>
        /// Tab-separated fields: V1 name, V1 model name with option in parentheses, V2 name, V2
        /// model, then dech; absent parts become empty fields, so there are always five.
        /// </summary>
        public override string ToString()
        {
            return ((m_block.V1 != null) ? m_block.V1.name : "") + "\t" + ((m_M1 != null) ? m_M1.model.name + "(" + m_M1.option + ")" : "") + "\t" + ((m_block.V2 != null) ? m_block.V2.name : "") + "\t" + ((m_M2 != null) ? (m_M2.model.name + "(" + m_M2.option + ")") : "") + "\t" + m_dech;
        }

        /// <summary>
        /// Same content as ToString with non-breaking-space separators; the V2 part is added only
        /// when the block has a V2.
        /// </summary>
        private string ToHTML()
        {
            string s;

            s = ((m_block.V1 != null) ? m_block.V1.name : "") + "&nbsp;/" + ((m_M1 != null) ? m_M1.model.name + "(" + m_M1.option + ")" : "");

            if (m_block.V2 != null)
            {
                s += "&nbsp;" + ((m_block.V2 != null) ? m_block.V2.name : "") + "&nbsp;/" + ((m_M2 != null) ? (m_M2.model.name + "(" + m_M2.option + ")") : "");
            }

            return s;
        }

        /// <summary>
        /// Must precede a rebuild of occurrences already stored, because BuildIndices adds to m_IC
        /// without checking for an existing key.
        /// </summary>
        public void ClearIndices() => m_IC.Clear();
        /// <summary>
        /// Lists every column the string can occupy. Example: dech = 10, ds = 3, I1 = {0,1}, I2 =
        /// {0,1,2} gives 10, 11, 12, 13, 14, 15. With no V1 only dech is added, even when V2
        /// exists. An empty D label list on either side leaves the result empty.
        /// </summary>
        public void BuildAllIndices()
        {
            m_allCols.Clear();

            BuildAllIndices(block.V1, m_MO1, m_I1);
            BuildAllIndices(block.V2, m_MO2, m_I2);

            if (block.V1 != null)
            {
                if (block.V2 == null)
                {
                    foreach (int i in m_I1)
                        m_allCols.Add(m_dech + i);
                }
                else
                {
                    foreach (int i1 in m_I1)
                        foreach (int i2 in m_I2)
                            m_allCols.Add(m_dech + i2 + i1 * m_ds);
                }
            }
            else
                m_allCols.Add(m_dech);
        }
        /// <summary>
        /// Columns actually hit for one occurrence, taken from the passed variables but using the
        /// options fixed at construction. The list is stored in m_IC before it is filled, so the
        /// stored entry is the same object filled below. If either side yields no offsets, the
        /// pairing loop adds nothing and the occurrence has no columns.
        /// </summary>
        public void BuildIndices(int occurence, SDBVariable v1, SDBVariable v2)
        {
            ArrayList iCol = new ArrayList();

            m_IC.Add(occurence, iCol);

            BuildIndices(occurence, v1, m_MO1, m_I1);
            BuildIndices(occurence, v2, m_MO2, m_I2);

            if (v1 != null)
            {
                if (v2 == null)
                {
                    foreach (int i in m_I1)
                        iCol.Add(m_dech + i);
                }
                else
                {
                    foreach (int i1 in m_I1)
                        foreach (int i2 in m_I2)
                            iCol.Add(m_dech + i2 + i1 * m_ds);
                }
            }
            else
            {
                iCol.Add(m_dech);
            }
        }

        /// <summary>
        /// Gives the full index range of one variable for an option: one index for the single-cell
        /// options, one per editable label for D, one per occurrence for LO.
        /// </summary>
        private void BuildAllIndices(SDBVariable V, EModelItemOption MO, ArrayList I)
        {
            I.Clear();

            // A missing variable leaves the list empty; the callers' branches handle that side.
            if (V == null)
                return;

            switch (MO)
            {
                case EModelItemOption.T:
                case EModelItemOption.N:
                case EModelItemOption.A:
                case EModelItemOption.C:
                case EModelItemOption.M:
                case EModelItemOption.Mi:
                case EModelItemOption.Ma:
                case EModelItemOption.Md:
                case EModelItemOption.NB:
                case EModelItemOption.W:
                case EModelItemOption.NT:
                case EModelItemOption.NONE:
                    I.Add(0);
                    break;
                case EModelItemOption.D:
                    // Without labels the list stays empty, which also empties the combined column
                    // list when both variables are present.
                    SDBLabels labs = V.vLabels;
                    if (labs != null)
                    {
                        for (int i = 0; i < labs.GetEditable(); i++)
                            I.Add(i);
                    }
                    break;
                case EModelItemOption.LO:
                    for (int i = 0; i < V.dimension; i++)
                        I.Add(i);
                    break;
            }
        }
        /// <summary>
        /// Offsets for one occurrence: T and NB always give 0; N gives 0 only when the variable is
        /// NA; A, C, M, Mi, Ma, Md, W, NT and NONE give 0 only when it is not NA; D gives the
        /// labels matching current values; LO gives the occurrence number.
        /// </summary>
        private void BuildIndices(int occurence, SDBVariable V, EModelItemOption MO, ArrayList I)
        {
            I.Clear();

            if (V == null)
                return;

            switch (MO)
            {
                case EModelItemOption.T:
                    I.Add(0);
                    break;
                case EModelItemOption.N:
                    if (V.NA)
                    {
                        I.Add(0);
                        return;
                    }
                    break;
                case EModelItemOption.A:
                case EModelItemOption.C:
                case EModelItemOption.M:
                case EModelItemOption.Mi:
                case EModelItemOption.Ma:
                case EModelItemOption.W:
                case EModelItemOption.NT:
                case EModelItemOption.Md:
                    if (!V.NA)
                    {
                        I.Add(0);
                        return;
                    }
                    break;
                case EModelItemOption.NB:
                    I.Add(0);
                    break;
                case EModelItemOption.NONE:
                    if (!V.NA)
                    {
                        I.Add(0);
                        return;
                    }
                    break;
                case EModelItemOption.D:
                    if (!V.NA)
                    {
                        // Offsets from all current values are merged, keeping first-seen order and
                        // dropping repeats; values mapped to {1,3} and {3} give [1, 3].
                        foreach (object key in V.currentValue)
                        {
                            ArrayList indices = V.vLabels.GetIndices(key);

                            if (indices != null)
                            {
                                foreach (int i in indices)
                                    if (I.IndexOf(i) == -1)
                                        I.Add(i);
                            }
                        }
                    }
                    break;
                case EModelItemOption.LO:
                    // The occurrence number is used directly as the offset, with no NA test.
                    I.Add(occurence);
                    break;
            }
        }

        public double GetQuantity(int occurence)
        {
            SDBVariable vq = m_VQ.GetOccurence(occurence);
            double q = 0;
            SDBLabels labels = vq.vLabels;

            if (labels != null && labels.coefficients)
            {
                foreach (object key in vq.currentValue)
                {
                    SDBLabel label = labels.GetSimpleLabel(key);

                    if (label != null)
                        q += label.coefficient;
                    else
                    {
                        q = double.NaN;
                        break;
                    }
                }
            }
            else
            {
                foreach (object key in vq.currentValue)
                    q += Convert.ToDouble(key);
            }

            return q;
        }
        /// <summary>
        /// Number of current values in the occurrence, returned as a double.
        /// </summary>
        public double GetNBValues(int occurence)
        {
            SDBVariable vq = m_VQ.GetOccurence(occurence);

            return vq.currentValue.Count;
        }

        public bool IsVQMultiple()
        {
            return (m_VQ.type == EVariableType.MULTIPLE);
        }

        /// <summary>
        /// Chooses the reporting item from two items alone: mi2 when present, replaced by mi1 only
        /// when mi2's option is outside its group and mi1's is inside. Example: mi1 option C and
        /// mi2 option T give mi1; both null give null. The mi2 test lists C, NT, M, Mi, Ma and NB,
        /// while the mi1 test also includes Md.
        /// </summary>
        public static SDBModelItem RequestStringModelItem(SDBModelItem mi1, SDBModelItem mi2)
        {
            bool special = false;
            SDBModelItem mi = mi1;

            if (mi2 != null)
            {
                special = (mi2.option == EModelItemOption.C || mi2.option == EModelItemOption.NT || mi2.option == EModelItemOption.M || mi2.option == EModelItemOption.Mi || mi2.option == EModelItemOption.Ma || mi2.option == EModelItemOption.NB);
                mi = mi2;
            }

            if (mi1 != null && !special)
            {
                special = (mi1.option == EModelItemOption.C || mi1.option == EModelItemOption.NT || mi1.option == EModelItemOption.M || mi1.option == EModelItemOption.Mi || mi1.option == EModelItemOption.Ma || mi1.option == EModelItemOption.Md || mi1.option == EModelItemOption.NB);

                if (special)
                    mi = mi1;
                else if (mi2 == null)
                    mi = mi1;
            }

            return mi;
        }
    }

    #endregion

    #region Request universe parser

    //
    // Parsers
    // =======
    //

    public class SDBRequestUniverseParser : SDBUniverseParser
    {
        /// <summary>
        /// The request whose universe text is parsed and whose study collects parse errors.
        /// </summary>
        private SDBRequest      m_request;

        public SDBRequestUniverseParser(
            SDBRequest request
            ) : base()
        {
            m_request = request;
        }

        /// <summary>
        /// Every parse error is recorded on the study against this request, tagged REQUESTUNIVERSE,
        /// with the character range and the message key and values passed through unchanged.
        /// </summary>
        protected override void LogError(
            int start,
            int end,
            string key,
            string[] values
            )
        {
            m_request.study.AddError(
                start,
                end,
                m_request,
                Misc.EErrorType.REQUESTUNIVERSE,
                key,
                values);
        }

        /// <summary>
        /// Builds a fresh parser per call, so no parsing state carries over, and parses the
        /// universe string over its full length.
        /// </summary>
        public static Operators.SDBOperator Parse(
            SDBRequest request)
        {
            SDBRequestUniverseParser parser = new SDBRequestUniverseParser(request);

            return parser.ParseExpression(0, request.universe.Length, request.universe);
        }
    }

    #endregion

    #region Request tree view

    //
    // Request Tree View
    // =================
    //

    public class SDBStudyFoldersTreeView : System.Windows.Forms.TreeView
    {
        /// <summary>
        /// Model objects behind the last folder and request nodes seen by UpdateContext; selecting
        /// a node alone does not change them.
        /// </summary>
        private SDBRequestFolder m_folder;
        private SDBRequest m_request;

        /// <summary>
        /// Assigning selects the matching node through SetRequest.
        /// </summary>
        public SDBRequest request {
            get { return m_request; }
            set { SetRequest(value); }
        }

        public SDBRequestFolder folder => m_folder;

        public SDBStudyFoldersTreeView() : base()
        {
        }

        private void InitializeComponent()
        {}

        /// <summary>
        /// Needs a selected node with a non-null Tag. A folder Tag updates m_folder; any other Tag
        /// is cast to SDBRequest, so a Tag of another type throws InvalidCastException.
        /// </summary>
        public void UpdateContext()
        {
            Type T = SelectedNode.Tag.GetType();

            if (IsFolder(SelectedNode))
            {
                m_folder = (SDBRequestFolder) SelectedNode.Tag;
            }
            else
            {
                m_request = (SDBRequest) SelectedNode.Tag;
            }
        }
        /// <summary>
        /// Refreshes the selected node's text from the model, and for a folder rebuilds its
        /// children from m_folder.requests. It relies on UpdateContext having run for the same
        /// node, since it reads the stored folder or request, not the node's Tag.
        /// </summary>
        public void UpdateContent()
        {
            if (IsFolder(SelectedNode))
            {
                SelectedNode.Text = m_folder.title;

                SelectedNode.Nodes.Clear();

                foreach (SDBRequest request in m_folder.requests)
                {
                    System.Windows.Forms.TreeNode node =
                        new System.Windows.Forms.TreeNode(request.title);
                    node.Tag = request;
                    SelectedNode.Nodes.Add(node);
                }
            }
            else
            {
                SelectedNode.Text = m_request.title;
            }
        }

        /// <summary>
        /// Decided by the Tag's runtime type; a node whose Tag is null is not a folder.
        /// </summary>
        public bool IsFolder(System.Windows.Forms.TreeNode node)
        {
            if (node.Tag is SDBRequestFolder)
                return true;
            return false;
        }

        /// <summary>
        /// Does nothing until a folder has been seen. From a request node it searches the parent
        /// folder's children, from a folder node its own children, comparing Tags with Equals; if
        /// several match, the last one stays selected.
        /// </summary>
        public void SetRequest(
            SDBRequest request)
        {
            if (m_folder != null)
            {
                System.Windows.Forms.TreeNode n = SelectedNode;

                if (!IsFolder(n))
                    n = n.Parent;

                foreach (System.Windows.Forms.TreeNode child in n.Nodes)
                {
                    if (child.Tag.Equals(request))
                        SelectedNode = child;
                }
            }
        }

        /// <summary>
        /// Rebuilds a two-level tree: one root per folder, one child per request, each node's Tag
        /// holding its model object, which IsFolder and UpdateContext depend on. The first root is
        /// selected when any folder exists.
        /// </summary>
        public void Load(SDBStudy study)
        {
            Nodes.Clear();

            foreach (SDBRequestFolder folder in study.folders)
            {
                System.Windows.Forms.TreeNode parent =
                    new System.Windows.Forms.TreeNode(folder.title);

                parent.Tag = folder;

                Nodes.Add(parent);

                foreach (SDBRequest request in folder.requests)
                {
                    System.Windows.Forms.TreeNode child =
                        new System.Windows.Forms.TreeNode(request.title);

                    child.Tag = request;

                    parent.Nodes.Add(child);
                }
            }

            if (Nodes.Count > 0)
                SelectedNode = Nodes[0];
        }
    }

    #endregion

    #region List view templates and wrappers

    //
    // List view templates and wrappers
    // ================================
    //

    public class SDBWeightingVariableTemplate : SDBListView.SDBListViewItemTemplate
    {
        /// <summary>
        /// Single shared instance created with the type; Get hands out this object rather than a
        /// new template each time.
        /// </summary>
        private static SDBWeightingVariableTemplate m_template =
            new SDBWeightingVariableTemplate();

        /// <summary>
        /// Three columns: a header cell followed by two editor cells, in the order GetValue's
        /// indexes follow.
        /// </summary>
        public SDBWeightingVariableTemplate() : base()
        {
            m_editors.Add(new SDBListView.SDBListViewHeader());
            m_editors.Add(new SDBListView.SDBListViewEditor());
            m_editors.Add(new SDBListView.SDBListViewEditor());
        }
        public static SDBWeightingVariableTemplate Get()
        {
            return m_template;
        }
    }

    public class SDBWeightingVariableWrapper : SDBListView.SDBListViewItemWrapper
    {
        public SDBWeightingVariableWrapper(
            SDBListView.SDBListView listView,
            IList data,
            SDBListView.SDBListViewItemTemplate template
            ) : base(listView, data, template)
        {}

        /// <summary>
        /// Column 0 gives the variable number, 1 its name, 2 its title; any other index returns
        /// null. The data must be an SDBVariable or the cast throws.
        /// </summary>
        public override object GetValue(int index)
        {
            switch (index)
            {
                case 0:
                    return ((SDBVariable) m_data).number;
                case 1:
                    return ((SDBVariable) m_data).name;
                case 2:
                    return ((SDBVariable) m_data).title;
            }
            return null;
        }
    }

    public class SDBWeightingVariableOccurenceTemplate : SDBListView.SDBListViewItemTemplate
    {
        private static SDBWeightingVariableOccurenceTemplate m_template =
            new SDBWeightingVariableOccurenceTemplate();

        public SDBWeightingVariableOccurenceTemplate() : base()
        {
            // Occurrence rows start with an empty header, then the occurrence key cell and an
            // editor.
            m_editors.Add(new SDBListView.SDBListViewEmptyHeader());
            m_editors.Add(new SDBListViewLabelOccurenceKey());
            m_editors.Add(new SDBListView.SDBListViewEditor());
        }
        public static SDBWeightingVariableOccurenceTemplate Get()
        {
            return m_template;
        }
    }

    public class SDBWeightingVariableOccurenceWrapper : SDBListView.SDBListViewItemWrapper
    {
        public SDBWeightingVariableOccurenceWrapper(
            SDBListView.SDBListView listView,
            IList data,
            SDBListView.SDBListViewItemTemplate template
            ) : base(listView, data, template)
        {}

        /// <summary>
        /// Column 0 returns a constant 0 under the empty header; columns 1 and 2 give the
        /// occurrence key and title, and other indexes return null.
        /// </summary>
        public override object GetValue(int index)
        {
            switch (index)
            {
                case 0:
                    return 0;
                case 1:
                    return ((SDBOccurence) m_data).key;
                case 2:
                    return ((SDBOccurence) m_data).title;
            }
            return null;
        }
    }

    public class SDBUniversVariableTemplate : SDBListView.SDBListViewItemTemplate
    {
        /// <summary>
        /// Same shared-instance pattern and column layout as the weighting-variable template, for
        /// universe variables.
        /// </summary>
        private static SDBUniversVariableTemplate m_template =
            new SDBUniversVariableTemplate();

        public SDBUniversVariableTemplate() : base()
        {
            m_editors.Add(new SDBListView.SDBListViewHeader());
            m_editors.Add(new SDBListView.SDBListViewEditor());
            m_editors.Add(new SDBListView.SDBListViewEditor());
        }
        public static SDBUniversVariableTemplate Get()
        {
            return m_template;
        }
    }

    public class SDBUniversVariableWrapper : SDBListView.SDBListViewItemWrapper
    {
        public SDBUniversVariableWrapper(
            SDBListView.SDBListView listView,
            IList data,
            SDBListView.SDBListViewItemTemplate template
            ) : base(listView, data, template)
        { }

        /// <summary>
        /// Same column mapping as the weighting-variable wrapper.
        /// </summary>
        public override object GetValue(int index)
        {
            switch (index)
            {
                case 0:
                    return ((SDBVariable) m_data).number;
                case 1:
                    return ((SDBVariable) m_data).name;
                case 2:
                    return ((SDBVariable) m_data).title;
            }
            return null;
        }
    }

    public class SDBUniversVariableOccurenceTemplate : SDBListView.SDBListViewItemTemplate
    {
        private static SDBUniversVariableOccurenceTemplate m_template =
            new SDBUniversVariableOccurenceTemplate();

        public SDBUniversVariableOccurenceTemplate() : base()
        {
            m_editors.Add(new SDBListView.SDBListViewEmptyHeader());
            m_editors.Add(new SDBListViewLabelOccurenceKey());
            m_editors.Add(new SDBListView.SDBListViewEditor());
        }
        public static SDBUniversVariableOccurenceTemplate Get()
        {
            return m_template;
        }
    }

    public class SDBUniversVariableOccurenceWrapper : SDBListView.SDBListViewItemWrapper
    {
        public SDBUniversVariableOccurenceWrapper(
            SDBListView.SDBListView listView,
            IList data,
            SDBListView.SDBListViewItemTemplate template
            ) : base(listView, data, template)
        { }

        /// <summary>
        /// Same mapping as the weighting occurrence wrapper, with 0 in the empty header column.
        /// </summary>
        public override object GetValue(int index)
        {
            switch (index)
            {
                case 0:
                    return 0;
                case 1:
                    return ((SDBOccurence) m_data).key;
                case 2:
                    return ((SDBOccurence) m_data).title;
            }
            return null;
        }
    }

    #endregion

    #region Request operator

    namespace Operators
    {
        /// <summary>
        /// Node of a universe expression tree: start and end locate its text in the expression, lo
        /// and ro are its operands. The base Check overloads return true, so a plain node never
        /// filters anything out.
        /// </summary>
        public class SDBOperator
        {
            protected    int            m_start;
            protected    int            m_end;

            protected    SDBOperator    m_lo;
            protected    SDBOperator    m_ro;

            protected EOPERATOR m_type;

            public EOPERATOR type {
                get { return m_type; }
                set { m_type = value; }
            }

            public int start {
                get { return m_start; }
                set { m_start = value; }
            }
            public int end {
                get { return m_end; }
                set { m_end = value; }
            }
            public SDBOperator lo {
                get { return m_lo; }
                set { m_lo = value; }
            }
            public SDBOperator ro {
                get { return m_ro; }
                set { m_ro = value; }
            }

            /// <summary>
            /// Only the span is kept here; subclasses read exp for their own text.
            /// </summary>
            public SDBOperator(
                int start,
                int end,
                string exp
            )
            {
                m_start = start;
                m_end = end;
            }

            public virtual bool Check()
            {
                return true;
            }

            public virtual bool Check(int occurence)
            {
                return true;
            }

            /// <summary>
            /// Reads the span, trims and uppercases it, and maps AND/ET, OR/OU and XOR/EX to
            /// operator nodes; "  et " gives an AND node. Any other text returns null. Operands are
            /// not attached here.
            /// </summary>
            public static SDBOperator GetInstance(
                int start,
                int end,
                string exp
                )
            {
                SDBOperator op = null;
                string operStr = exp.Substring(start, end - start).Trim().ToUpper();

                if (operStr.Equals("AND") || operStr.Equals("ET"))
                {
                    op = new SDBOperatorAND(start, end, exp);
                }
                else if (operStr.Equals("OR") || operStr.Equals("OU"))
                {
                    op = new SDBOperatorOR(start, end, exp);
                }
                else if (operStr.Equals("XOR") || operStr.Equals("EX"))
                {
                    op = new SDBOperatorXOR(start, end, exp);
                }

                return op;
            }
        }

        /// <summary>
        /// Leaf that names a variable. The name is the raw span, untrimmed, and the variable must
        /// be assigned before Check is called.
        /// </summary>
        public class SDBOperatorID : SDBOperator
        {
            string            m_vname;
            SDBVariable       m_variable;

            public string vname => m_vname;
            public SDBVariable variable {
                get { return m_variable; }
                set { m_variable = value; }
            }

            public SDBOperatorID(
                int start,
                int end,
                string exp
                ) : base (start, end, exp)
            {
                m_vname = exp.Substring(start, end - start);
                m_type = EOPERATOR.ID;
            }

            public override string ToString()
            {
                return string.Format("ID({0},{1},{2})", m_vname, m_start, m_end);
            }
            public override bool Check()
            {
                return !m_variable.NA;
            }
            /// <summary>
            /// For a variable with more than one occurrence, the occurrence number indexes its
            /// occurrences; otherwise the number is ignored and the variable itself is tested.
            /// </summary>
            public override bool Check(int occurence)
            {
                if (m_variable.dimension > 1)
                    return !((SDBVariable) m_variable.occurences[occurence]).NA;
                return !m_variable.NA;
            }
        }

        /// <summary>
        /// Both operands must be set. &amp;&amp; stops after a false left operand, so the right
        /// side is then not evaluated.
        /// </summary>
        public class SDBOperatorAND : SDBOperator
        {
            public SDBOperatorAND(
                int start,
                int end,
                string exp
                ) : base(start, end, exp)
            {
                m_type = EOPERATOR.AND;
            }
            public override string ToString()
            {
                return string.Format("AND({0},{1},{2},{3})",
                    (m_lo != null) ? m_lo.ToString() : "",
                    (m_ro != null) ? m_ro.ToString() : "",
                    m_start, m_end);
            }
            public override bool Check()
            {
                return lo.Check() && ro.Check();
            }
            public override bool Check(int occurence)
            {
                return lo.Check(occurence) && ro.Check(occurence);
            }
        }

        /// <summary>
        /// || stops after a true left operand, leaving the right side unevaluated.
        /// </summary>
        public class SDBOperatorOR : SDBOperator
        {
            public SDBOperatorOR(
                int start,
                int end,
                string exp
                ) : base(start, end, exp)
            {
                m_type = EOPERATOR.OR;
            }
            public override string ToString()
            {
                return string.Format("OR({0},{1},{2},{3})",
                    (m_lo != null) ? m_lo.ToString() : "",
                    (m_ro != null) ? m_ro.ToString() : "",
                    m_start, m_end);
            }
            public override bool Check()
            {
                return m_lo.Check() || m_ro.Check();
            }
            public override bool Check(int occurence)
            {
                return m_lo.Check(occurence) || m_ro.Check(occurence);
            }
        }

        /// <summary>
        /// Both operands are always evaluated. The result is true when exactly one side is true: l
        /// = true, r = false gives true, and both true gives false.
        /// </summary>
        public class SDBOperatorXOR : SDBOperator
        {
            public SDBOperatorXOR(
                int start,
                int end,
                string exp
                ) : base(start, end, exp)
            {
                m_type = EOPERATOR.XOR;
            }
            public override string ToString()
            {
                return string.Format("XOR({0},{1},{2},{3})",
                    (m_lo != null) ? m_lo.ToString() : "",
                    (m_ro != null) ? m_ro.ToString() : "",
                    m_start, m_end);
            }
            public override bool Check()
            {
                bool r;
                bool l = lo.Check();

                r = ro.Check();

                return ((l || r) && !(l && r));
            }
            public override bool Check(int occurence)
            {
                bool r;
                bool l = lo.Check(occurence);

                r = ro.Check(occurence);

                return ((l || r) && !(l && r));
            }
        }
    }

    #endregion
}
