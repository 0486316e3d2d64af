/*
 * Builds a tree of data lines by level, where each node holds one SDBVariableData per study
 * variable. The root dumps every variable. A child starts from its parent's array and, after a
 * reset, dumps again only the variables of its own level or of level 0. Children are looked up by
 * id and created when missing. RestoreVariables pushes a node's saved values back into the study.
 */
using Sytaria.Utils;
using System.Collections;
using System.Collections.Generic;

namespace Sytaria.Study
{
    public class SDBLevelsTreeNode
	{

        #region Variable Declaration

        protected SDBStudy	m_study;
		protected int		m_level;
		protected string	m_id;
		protected bool	    m_autoId;
        protected SDBLevelsTreeNode m_parent;
		protected ArrayList	m_children = new ArrayList();
		protected Hashtable	m_childrenHT = new Hashtable();
		/// <summary>
		/// One entry per study variable, in study.variables order; both constructors rely on that
		/// order.
		/// </summary>
		protected SDBVariableData[] m_variables;
		protected bool		m_empty = true;
		protected bool		m_filtred;
		protected int		m_indexNF;

		public SDBStudy study
		{
			get { return m_study; }
		}

		public int level
		{
			get { return m_level; }
		}

		public string id
		{
			get { return m_id; }
			set
			{
                m_id = value;
                m_empty = false;
			}
		}

		public bool autoId
		{
			get { return m_autoId; }
            set { m_autoId = value; }
		}

        public int IndexNF
        {
            get { return m_indexNF; }
            set { m_indexNF = value; }
        }

		public SDBLevelsTreeNode parent
		{
			get { return m_parent; }
		}

		public ArrayList children
		{
			get { return m_children; }
		}

		public Hashtable childrenHT
		{
			get { return m_childrenHT; }
		}

		public SDBVariableData[] variables
		{
			get { return m_variables; }
		}

		public bool empty
		{
			get { return m_empty; }
			set { m_empty = value; }
		}

		public bool filtred
		{
			get { return m_filtred; }
			set { m_filtred = value; }
		}

		#endregion

		#region Root level variables' default values

        /// <summary>
        /// With preserve false each variable is reset before it is dumped; true keeps the current
        /// values.
        /// </summary>
        public SDBLevelsTreeNode(SDBStudy study, bool preserve=false)
		{
			m_parent	= null;
			m_id		= null;
			m_study 	= study;
			m_level 	= 1;
			m_variables = new SDBVariableData[study.variables.Count];
			int			j		= 0;
			bool		reset	= !preserve;
			foreach (SDBVariable varZ in study.variables)
			{
				if (reset) varZ.Reset();
				m_variables[j++] = varZ.Dump();
			}
		}

		#endregion

		#region Non root nodes' variables' default values

		/// <param name="id">Identifier of the node</param>
		/// <param name="level">Level of the node means that the id was used balanced to the left for the level</param>
		public SDBLevelsTreeNode(SDBLevelsTreeNode parent, string id, int level)
		{
			m_parent	= parent;
			m_id		= id;
			m_study 	= parent.study;
			m_level 	= level;
			m_variables = new SDBVariableData[parent.variables.Length];
			// CopyTo copies references, so the entries for other levels share the parent's data
			// objects.
			parent.variables.CopyTo(m_variables, 0);
			int	i = 0;
			foreach (SDBVariable var in m_study.variables)
			{
                if (var.level == m_level || var.level == 0)
                {
                    var.Reset();
                    m_variables[i] = var.Dump();
                }
				i++;
			}
		}

		#endregion

        /// <summary>
        /// Puts the current child count between two separator characters, so a node with 2 children
        /// gives the count 2 wrapped that way.
        /// </summary>
        private string GetUniqueID(SDBLevelsTreeNode node)
        {
            return separator + m_children.Count.ToString() + separator; 
        }

        public SDBLevelsTreeNode AddChild(int level)
        {
            SDBLevelsTreeNode node = AddChild(GetUniqueID(this), level);
            node.autoId = true;
            return node;
        }

        /// <summary>
        /// An existing id returns the existing child unchanged, whatever level is passed.
        /// </summary>
        public SDBLevelsTreeNode AddChild(string id, int level)
		{
			SDBLevelsTreeNode node = (SDBLevelsTreeNode) m_childrenHT[id];
			if (node == null)
			{
				node = new SDBLevelsTreeNode(this, id, level);
				m_childrenHT.Add(id, node);
				m_children.Add(node);
			}
			return node;
		}

		/// <summary>
		/// ids[0] is taken as this node's own id and skipped. Each later id is found or created one
		/// level deeper, so [A, B, C] reaches C under B under this node. A list of one id or none
		/// returns this node.
		/// </summary>
		public SDBLevelsTreeNode AddChild(List<string> ids)
		{
			SDBLevelsTreeNode child = this;
			for (int i=1; i<ids.Count; i++)
			{
				string id = ids[i];
				if (!child.childrenHT.ContainsKey(id))
				{
					child = child.AddChild(id, child.level + 1);
				}
				else
				{
					child = child.childrenHT[id] as SDBLevelsTreeNode;
				}
			}
			return child;
		}

		private void ClearChildren()
		{
			m_childrenHT.Clear();
			m_children.Clear();
		}

		private void ResetVariables()
		{
			foreach (SDBVariableData data in m_variables)
			{
				if (data != null)
					data.NA = true;
			}
		}

		public void Reset()
		{
			ClearChildren();
			ResetVariables();
			m_empty = true;
		}

		/// <summary>
		/// ancestorLevel must be at least the root's level 1, because the root has no parent. This
		/// node is returned when ancestorLevel is not below its level.
		/// </summary>
		public SDBLevelsTreeNode GetAncestor(int ancestorLevel)
		{
			SDBLevelsTreeNode	node = this;
			while (node.level > ancestorLevel)
			{
				node = node.parent;
			}
			return node;
		}

		/// <summary>
		/// The study's reset for the level runs first, and then this node's saved data for its own
		/// level and level 0 is restored.
		/// </summary>
		public void RestoreVariables()
		{
			m_study.NQ			= level;
            m_study.currentLine = IndexNF;
			m_study.ResetVariables(level);
			foreach (SDBVariableData data in m_variables)
			{
                if (data.variable.level == level || data.variable.level == 0)
                {
                    data.Restore();
                }
			}
		}
        private static char separator = 'ÿ';
    }
}
