using System.Collections;
using Sytaria.Models;
using Sytaria.Study;

namespace Sytaria.Requests
{
	/// <summary>
	/// Блоки запросов (участвуют в описании строки запросов).
	/// </summary>
	public class SDBRequestBlock
	{
		public SDBRequestBlock(int number, SDBRequestItem R1, SDBVariable V1, SDBRequestItem R2, SDBVariable V2)
		{
			// Created here so strings is never null and AddString can always append.
			m_strings = new System.Collections.ArrayList();
			m_number = number;
			m_R1 = R1;
			m_V1 = V1;
			m_R2 = R2;
			m_V2 = V2;

			// V2 decides the column count only when it has more than one column; otherwise V1's
			// count is used even if V2 is set, and with no V1 the block has one column.
			if (m_V2 != null && m_V2.dimension > 1) {
				m_dimension = m_V2.dimension;
			}
			else if (m_V1 != null) {
				m_dimension = m_V1.dimension;
			}
			else {
				m_dimension = 1;
			}

			m_NB = 0;
			m_DB = 1;
			// Without V1 the block keeps NB = 0 and DB = 1, even when V2 is given, since V2 alone
			// is not examined here.
			if (m_V1 != null) {
				if (m_V2 != null) {
					// два признака
					m_NB = (m_V1.level < m_V2.level) ? m_V2.level : m_V1.level;
					// DB takes the larger dimension of the two variables, so it can differ from
					// dimension: V1 = 3, V2 = 1 gives DB = 3 but dimension = 3 via V1; V1 = 2, V2
					// = 4 gives both 4.
					m_DB = (m_V1.dimension < m_V2.dimension) ? m_V2.dimension : m_V1.dimension;
				} else {
					// один признак
					m_NB = m_V1.level;
					m_DB = m_V1.dimension;
				}
			}
		} // SDBRequestBlock()

		/// <summary>
		/// Возвращает номер блока.
		/// </summary>
		public int number
		{
			get { return m_number; }
			set { m_number = value; }
		}

		/// <summary>
		/// Возвращает размерность блока, т.е. кол-во колонок в отчёте, который будет построен по этому запросу.
		/// </summary>
		public int dimension
		{
			get { return m_dimension; }
			set { m_dimension = value; }
		}

		/// <summary>
		/// Возвращает кол-во признаков уровней строк,
		/// </summary>
		public int NB
		{
			get { return m_NB; }
			set {m_NB = value;}
		}

		/// <summary>
		/// Возвращает кол-во признаков уровней колонок.
		/// </summary>
		public int DB
		{
			get { return m_DB; }
			set { m_DB = value; }
		}

		/// <summary>
		/// Возвращает выбранный элемент запроса для первого признака.
		/// </summary>
		public SDBRequestItem R1
		{
			get {return m_R1;}
		}

		/// <summary>
		/// Возвращает первый признак.
		/// </summary>
		public SDBVariable V1
		{
			get { return m_V1; }
		}

		/// <summary>
		/// Возвращает выбранный элемент запроса для второго признака.
		/// </summary>
		public SDBRequestItem R2
		{
			get { return m_R2; }
		}

		/// <summary>
		/// Возвращает второй признак.
		/// </summary>
		public SDBVariable V2
		{
			get { return m_V2; }
		}

		/// <summary>
		/// Возвращает строки.
		/// </summary>
		public System.Collections.ArrayList strings
		{ // get - strings
			get { return m_strings; }
		} // get - strings

		/// <summary>
		/// Возвращает или устанавливает порядковый номер блока.
		/// </summary>
		public int index
		{ // get - index
			get {return m_index;}
			set {m_index = value;}
		} // get - index

		/// <summary>
		/// Добавляет строку запросов.
		/// </summary>
		public SDBRequestString AddString(int E1, SDBModelItem M1, SDBModelItem M2, SDBVariable weight)
		{
			SDBRequestString S;
			// The new string gets this block as its owner and is appended, so strings keeps
			// insertion order and accepts duplicates.
			S = new SDBRequestString(this, E1, M1, M2, weight);
			m_strings.Add(S);
			return S;
		} // AddString()

		// поля
		private int m_number;
		private int m_dimension = 1;
		private int m_NB;
		private int m_DB;
		private System.Collections.ArrayList m_strings;
		private SDBRequestItem m_R1;
		private SDBVariable m_V1;
		private SDBRequestItem m_R2;
		private SDBVariable m_V2;
		private int m_index;
	} // SDBRequestBlock
} // Sytaria.Requests
