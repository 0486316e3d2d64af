/*
 * Turns a formula string into a tree of operator nodes and evaluates that tree against a
 * four-dimensional cube of doubles. Parsing runs through SetExpression or the Parse overloads. The
 * scanner walks the text, AddOperator regroups nodes using the enum order as precedence, and
 * newOperator turns each operand into a function, a cell reference or a constant. Cell references
 * are kept in m_references in the order they are created, and each cell's position in that list is
 * the slot of the indexes array it reads when evaluated. Check validates those references against
 * the owning request, LinkAbsoluteReferences remaps fixed references, and GetValue evaluates the
 * root recursively, giving NaN where data or arithmetic fails.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Text;
using System.Windows.Forms;

using Sytaria.Utils;
using Sytaria.Models;
using Sytaria.Misc;
using Sytaria.Presentation.TableCells;

namespace Sytaria.Requests
{
	public class SDBRequestItemExpression
	{
		/// <summary>
		/// AddOperator compares these values numerically, so the declaration order is the binding
		/// order: PLUS &lt; MINUS &lt; MULTIPLY &lt; DIVIDE, and a higher value binds tighter.
		/// Reordering the members changes how formulas group. RBRACKET is assigned to a bracket or
		/// function node once its closing parenthesis has been read.
		/// </summary>
		public enum EOperatorType : short { NONE, FUNCTION, LBRACKET, CONSTANTE, PLUS, MINUS, MULTIPLY, DIVIDE, RBRACKET };

		/// <summary>
		/// A tree node with ordered children and a parent link. The base class itself, with type
		/// NONE, serves as the untyped root that Parse starts from before any operator has been
		/// read.
		/// </summary>
		public class SDBOperator
		{
			protected EOperatorType m_type;
			public EOperatorType type
			{
				get
				{
					return m_type;
				}
				set
				{
					m_type = value;
				}
			}

			/// <summary>
			/// Operand order matters for Minus, Divide and POW, which treat their first and later
			/// children differently.
			/// </summary>
			protected ArrayList m_children = new ArrayList();
			public ArrayList children
			{
				get
				{
					return m_children;
				}
			}

			/// <summary>
			/// Set only by the constructor. AddOperator follows this link upward to find where a
			/// lower-precedence operator should be inserted.
			/// </summary>
			protected SDBOperator m_parent;
			public SDBOperator parent
			{
				get
				{
					return m_parent;
				}
			}

			public SDBOperator(SDBOperator parent)
			{
				m_type = EOperatorType.NONE;
				m_parent = parent;
			}

			/// <summary>
			/// Passes the first child's value through, or gives NaN when there are no children. The
			/// NONE root and plain function nodes without their own GetValue are evaluated this
			/// way.
			/// </summary>
			public virtual double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				if (children.Count > 0)
				{
					return ((SDBOperator) children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
				}
				else
				{
					return double.NaN;
				}
			}

			public override string ToString()
			{
				// Builds no text. It sends each child's text to the error log and returns an empty
				// string.
				foreach (SDBOperator oOperator in this.m_children)
					Logger.Error(oOperator.ToString());

				return "";
			}

			/// <summary>
			/// Builds nodes for the four arithmetic types and returns null for any other type.
			/// AddOperator only passes PLUS, MINUS, MULTIPLY or DIVIDE.
			/// </summary>
			public static SDBOperator GetOperator(EOperatorType type, SDBOperator parent)
			{
				switch(type)
				{
					case EOperatorType.PLUS:
						return new SDBOperatorPlus(parent);
					case EOperatorType.MINUS:
						return new SDBOperatorMinus(parent);
					case EOperatorType.MULTIPLY:
						return new SDBOperatorMultiply(parent);
					case EOperatorType.DIVIDE:
						return new SDBOperatorDivide(parent);
				}
				return null;
			}
		}

		/// <summary>
		/// Node for a parenthesised group with no function name before it. After the recursive
		/// Parse returns, its child is the sub-root built for the text between the parentheses.
		/// </summary>
		private class SDBOperatorBrackets:SDBOperator
		{
			public SDBOperatorBrackets(SDBOperator parent):base(parent)
			{
				m_type = EOperatorType.LBRACKET;
			}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				if (children.Count > 0)
				{
					return ((SDBOperator) children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
				}
				else
				{
					return base.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
				}
			}

			public override string ToString()
			{
				// Braces rather than parentheses mark a group in the text form.
				string val="{";
				foreach(SDBOperator o in m_children)
				{
					val += o.ToString();
				}

				return val+"}";
			}


		}

		private class SDBOperatorPlus:SDBOperator
		{
			public SDBOperatorPlus(SDBOperator parent):base(parent)
			{
				m_type = EOperatorType.PLUS;
			}

			/// <summary>
			/// N-ary sum. "a+b+c" becomes one PLUS node with three children, because AddOperator
			/// appends to an existing node of the same type.
			/// </summary>
			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				if (children.Count > 0)
				{
					double val = 0;

					foreach(SDBOperator o in children)
					{
						val += o.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
					}

					return val;
				}
				else
				{
					return base.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
				}
			}

			public override string ToString()
			{
				bool first = true;
				string val="";
				foreach(SDBOperator o in m_children)
				{
					if (first)
						first = false;
					else
						val += "+";
					val += o.ToString();
                }

                return val;
            }
		}

		private class SDBOperatorMinus:SDBOperator
		{
			public SDBOperatorMinus(SDBOperator parent):base(parent)
			{
				m_type = EOperatorType.MINUS;
			}

			/// <summary>
			/// The first child minus each later child, so "10-3-2" gives 10-3-2 = 5 from a single
			/// MINUS node.
			/// </summary>
			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				if(m_children.Count > 0)
				{
					double val = 0;
					bool first = true;

					foreach(SDBOperator o in m_children)
					{
						if (first)
						{
							val = o.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
							first = false;
						}
						else
						{
							val -= o.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
						}
					}

					return val;
				}
				else
				{
					return base.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
				}
			}

			public override string ToString()
			{
				bool first = true;
				string val="";
				foreach(SDBOperator o in m_children)
				{
					if (first)
						first = false;
					else
						val += "-";
					val += o.ToString();
				}

				return val;
			}
		}

		private class SDBOperatorMultiply:SDBOperator
		{
			public SDBOperatorMultiply(SDBOperator parent):base(parent)
			{
				m_type = EOperatorType.MULTIPLY;
			}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				if(m_children.Count > 0)
				{
					// The product starts from 1, so each child multiplies in turn. For example, 2,
					// 3 and 4 give 24.
					double val = 1;

					foreach(SDBOperator o in m_children)
					{
						val *= o.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
					}

					return val;
				}
				else
				{
					return base.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
				}
			}

			public override string ToString()
			{
				bool first = true;
				string val="";
				foreach(SDBOperator o in m_children)
				{
					if (first)
						first = false;
					else
						val += "*";
					val += o.ToString();
				}

				return val;
			}

		}

		private class SDBOperatorDivide:SDBOperator
		{
			public SDBOperatorDivide(SDBOperator parent):base(parent)
			{
				m_type = EOperatorType.DIVIDE;
			}

			/// <summary>
			/// The first child divided by each later child in order, so "12/3/2" gives 2. A zero or
			/// NaN divisor makes the whole result NaN rather than infinity. A NaN first operand
			/// propagates through the division.
			/// </summary>
			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				if(m_children.Count > 0)
				{
					double val = double.NaN;
					bool first = true;
					double value;

					foreach(SDBOperator o in m_children)
					{
						if (first)
						{
							// On the first pass o is m_children[0], so this reads the same node
							// the loop variable refers to.
							val = ((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
							first = false;
						}
						else
						{
							value = o.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);

							if (!(double.IsNaN(value) || value == 0))
								val /= value;
							else
								return double.NaN;
						}
					}

					return val;
				}
				else
				{
					return base.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
				}
			}

			public override string ToString()
			{
				bool first = true;
				string val="";
				foreach(SDBOperator o in m_children)
				{
					if (first)
						first = false;
					else
						val += "/";
					val += o.ToString();
				}

				return val;
			}

		}

		private class SDBOperatorConstante:SDBOperator
		{
			private double m_value;

			public SDBOperatorConstante(SDBOperator parent, string value):base(parent)
			{
				m_type = EOperatorType.CONSTANTE;
				try
				{
					m_value = Convert.ToDouble(value);
				}
				catch(Exception)
				{
					m_value = double.NaN;
				}
			}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				return m_value;
			}
			
			public override string ToString()
			{
				string val="";
				foreach(string s in m_children)
				{
					val += s;
				}
				return val;
			}
		}

		/// <summary>
		/// Carries the function name for the bracketed text form. Subclasses supply the evaluation,
		/// and the argument nodes are added as children by Parse.
		/// </summary>
		private class SDBOperatorFunction:SDBOperator
		{
			private string m_name = "";

			public SDBOperatorFunction(SDBOperator parent, string name):base(parent)
			{
				m_name = name;
				m_type = EOperatorType.FUNCTION;
			}

			public override string ToString()
			{
				string val=m_name+"[";
				foreach(SDBOperator o in m_children)
				{
					val += o.ToString();
				}

				return val+"]";
			}

		}

		private class SDBOperatorABS:SDBOperatorFunction
		{
			public SDBOperatorABS(SDBOperator parent):base(parent, "ABS"){}

			/// <summary>
			/// Absolute value of the first child. NaN when the function has no argument.
			/// </summary>
			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						value = Math.Abs(((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field));
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}

		private class SDBOperatorPOW:SDBOperatorFunction
		{
			public SDBOperatorPOW(SDBOperator parent):base(parent, "POW"){}

			/// <summary>
			/// Needs two children. For "POW(2,3)", Parse adds the argument after the comma ("3") to
			/// the node first, and then adds the sub-root holding "2" when the parenthesis closes.
			/// That makes children[1] the base and children[0] the exponent, so Math.Pow(2, 3)
			/// gives 8.
			/// </summary>
			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 1 )
				{
					try
					{
						value = Math.Pow(((SDBOperator)m_children[1]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field),
							((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field));
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}

		private class SDBOperatorSQRT:SDBOperatorFunction
		{
			public SDBOperatorSQRT(SDBOperator parent):base(parent, "SQRT"){}

			/// <summary>
			/// Math.Sqrt of a negative argument gives NaN rather than throwing.
			/// </summary>
			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						value = Math.Sqrt(((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field));
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}

		private class SDBOperatorROUND:SDBOperatorFunction
		{
			public SDBOperatorROUND(SDBOperator parent):base(parent, "ROUND"){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						// Math.Round without a mode rounds midpoints to the even neighbour, so 2.5
						// gives 2 and 3.5 gives 4.
						value = Math.Round(((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field));
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}


		private class SDBOperatorTRUNC:SDBOperatorFunction
		{
			public SDBOperatorTRUNC(SDBOperator parent):base(parent, "TRUNC"){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						// Math.Floor rounds toward negative infinity: 2.7 gives 2 but -2.5 gives
						// -3.
						value = Math.Floor(((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field));

					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}

		/// <summary>
		/// One generator is shared by every expression instance and every RANDOM node.
		/// </summary>
		private static Random m_randomGenerator = new Random();

		private class SDBOperatorRANDOM:SDBOperatorFunction
		{
			public SDBOperatorRANDOM(SDBOperator parent):base(parent, "RANDOM"){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				// Ignores any arguments and returns a value in [0, 1), new on each evaluation.
				return m_randomGenerator.NextDouble();
			}

		}

		private class SDBOperatorEXP:SDBOperatorFunction
		{
			public SDBOperatorEXP(SDBOperator parent):base(parent, "EXP"){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						value = Math.Exp(((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field));
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}

		private class SDBOperatorLOG:SDBOperatorFunction
		{
			public SDBOperatorLOG(SDBOperator parent):base(parent, "LOG"){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						// Natural logarithm. Math.Log gives NaN for negative input and negative
						// infinity for zero.
						value = Math.Log(((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field));
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}

		private class SDBOperatorISP:SDBOperatorFunction
		{
			public SDBOperatorISP(SDBOperator parent):base(parent, "ISP"){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						// 1 when the argument is zero or positive, otherwise 0. A NaN argument
						// compares false and so gives 0.
						value = ((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field)>=0?1:0;
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}

		private class SDBOperatorISZ:SDBOperatorFunction
		{
			public SDBOperatorISZ(SDBOperator parent):base(parent, "ISZ"){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						// Exact equality with zero, so a tiny rounding residue such as 1e-17 gives
						// 0.
						value = ((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field)==0?1:0;
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}

		private class SDBOperatorISSP:SDBOperatorFunction
		{
			public SDBOperatorISSP(SDBOperator parent):base(parent, "ISSP"){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				double value;
				if(children.Count > 0)
				{
					try
					{
						// Strictly positive gives 1, while zero and NaN give 0.
						value = ((SDBOperator)m_children[0]).GetValue(indexes, cube, pIndex, vIndex, hIndex, field)>0?1:0;
					}
					catch(Exception)
					{
						value = double.NaN;
					}
				}
				else
				{
					return double.NaN;
				}
				return value;
			}
		}


		/// <summary>
		/// Reference to another line's value. Subclasses decide which cube axis the referenced
		/// position indexes.
		/// </summary>
		private class SDBOperatorCell:SDBOperator
		{
			/// <summary>
			/// Position of this cell in m_references when it was created, and therefore the slot of
			/// the indexes array it reads at evaluation.
			/// </summary>
			protected int m_index = 0;
			/// <summary>
			/// The number written after "L", for example 3 in "L3". Check resolves it against the
			/// request, and GetReference returns it.
			/// </summary>
			protected int m_refIndex = 0;
			protected bool m_absolute = false;
			/// <summary>
			/// For fixed references this holds a zero-based ordinal until LinkAbsoluteReferences
			/// replaces it with the matching cell index.
			/// </summary>
			protected int m_absoluteIndex = 0;
			protected bool m_built = false;
			public int refIndex
			{
				get
				{
					return m_refIndex;
				}
				set
				{
					m_refIndex = value;
				}
			}
			public bool absolute
			{
				get
				{
					return m_absolute;
				}
			}
			public int absoluteIndex
			{
				get
				{
					return m_absoluteIndex;
				}
				set
				{
					m_absoluteIndex = value;
				}
			}
			public bool built
			{
				get
				{
					return m_built;
				}
				set
				{
					m_built = value;
				}
			}

			private string m_code = "";
			
			public SDBOperatorCell(SDBOperator parent, string code, int index):base(parent)
			{
				m_code = code;
				m_index = index;
			}
			
			public override string ToString()
			{
				// The text form prefixes the reference code with "$$".
				string val = "$$"+m_code;
				foreach(SDBOperator o in m_children)
				{
					val += o.ToString();
				}
				return val;
			}
		}

		private class SDBOperatorHCell:SDBOperatorCell
		{
			public SDBOperatorHCell(SDBOperator parent, string code, int index):base(parent, code, index){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				try
				{
					// Reads along the third cube axis at the slot given by indexes. Any index out
					// of range yields NaN.
					return cube[pIndex, vIndex, indexes[m_index],field];
				}
				catch(Exception)
				{
					return double.NaN;
				}
			}

		}

		private class SDBOperatorVCell:SDBOperatorCell
		{
			public SDBOperatorVCell(SDBOperator parent, string code, int index):base(parent, code, index){}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				try
				{
					// The vertical variant: the referenced position moves along the second cube
					// axis, while the current hIndex is kept.
					return cube[pIndex, indexes[m_index], hIndex, field];
				}
				catch(Exception)
				{
					return double.NaN;
				}
			}

		}

		private class SDBOperatorAHCell:SDBOperatorCell
		{
			public SDBOperatorAHCell(SDBOperator parent, string code, int index, int columnIndex):base(parent, code, index)
			{
				// The bracketed number is one-based, so "L3[2]" stores 1.
				m_absoluteIndex = columnIndex-1;
				m_absolute = true;
			}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				try
				{
					// The fixed index replaces vIndex, while the referenced position still comes
					// from indexes.
					return cube[pIndex, m_absoluteIndex, indexes[m_index],field];
				}
				catch(Exception)
				{
					return double.NaN;
				}
			}

		}

		private class SDBOperatorAVCell:SDBOperatorCell
		{
			public SDBOperatorAVCell(SDBOperator parent, string code, int index, int lineIndex):base(parent, code, index)
			{
				m_absoluteIndex = lineIndex-1;
				m_absolute = true;
			}

			public override double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
			{
				try
				{
					// The fixed index replaces hIndex, while the referenced position comes from
					// indexes on the second axis.
					return cube[pIndex, indexes[m_index], m_absoluteIndex, field];
				}
				catch(Exception)
				{
					return double.NaN;
				}
			}

		}

		/// <summary>
		/// Stays null until the first parse, and GetValue returns NaN in that case.
		/// </summary>
		private SDBOperator m_root = null;
		private string m_title = "";
		public string title
		{
			get
			{
				return m_title;
			}
			set
			{
				m_title = value;
			}
		}
		
		private string m_expression = "";
		public string expression
		{
			get
			{
				return m_expression;
			}
			set
			{
				// Assigning a formula reparses it at once, whereas Load only stores the text.
				SetExpression(value);
			}
		}

		/// <summary>
		/// Chooses the horizontal (true) or vertical (false) cell classes. It stays true for
		/// SetExpression and the static Parse, and is set from the request item's type by
		/// Parse(errors, requestItem).
		/// </summary>
		private bool m_isStub = true;
		/// <summary>
		/// Cell nodes in creation order. A caller must supply one indexes slot per entry, in this
		/// order.
		/// </summary>
		private ArrayList m_references = new ArrayList();
		public ArrayList references
		{
			get
			{
				return m_references;
			}
		}

		public SDBRequestItemExpression()
		{
		}

		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("expression");
			xmlWriter.WriteAttributeString("title",
				m_title);
			// The formula goes out as CDATA, so operators and brackets need no escaping.
			xmlWriter.WriteCData(m_expression);
			xmlWriter.WriteEndElement();
		}

		public void Load(XmlNode xmlExpression)
		{
			m_title = SDBXmlReader.GetString(xmlExpression, "title");
			// InnerText includes CDATA content. The tree is not rebuilt here, so GetValue keeps
			// the previous tree until a Parse call.
			m_expression = xmlExpression.InnerText;
		}

		public void SetExpression(string expression)
		{
			m_expression = expression;
			ArrayList errors = new ArrayList();
			Stack stack = new Stack();
			// Fresh NONE root. Parse may replace it through the ref parameter once the first
			// operator is seen.
			m_root = new SDBOperator(null);
			// With no request item, any errors recorded here carry a null item.
			this.Parse(stack, expression, 0, ref m_root, m_root, null, errors);
			if (errors.Count > 0)
			{
				MessageBox.Show("Parsing error");
			}
		}

		/// <summary>
		/// Relative reference factory. The orientation comes from m_isStub.
		/// </summary>
		private SDBOperatorCell newOperatorCell(SDBOperator parent, string buffer, int index)
		{
			if(m_isStub)
				return new SDBOperatorHCell(parent, buffer, index);
			else
				return new SDBOperatorVCell(parent, buffer, index);
		}
		private SDBOperatorCell newOperatorACell(SDBOperator parent, string buffer, int index, int fixedIndex)
		{
			if(m_isStub)
				return new SDBOperatorAHCell(parent, buffer, index, fixedIndex);
			else
				return new SDBOperatorAVCell(parent, buffer, index, fixedIndex);
		}
		

		private SDBOperator newOperator(SDBOperator parent, string buffer, SDBRequestItem requestItem, ArrayList errors)
		{
				
			// Trimming and upper-casing let "abs" and " l3 " match the function and reference
			// forms.
			buffer = buffer.Trim().ToUpper();
			if (buffer.Equals("ABS")) return new SDBOperatorABS(parent);
			if (buffer.Equals("POW")) return new SDBOperatorPOW(parent);
			if (buffer.Equals("SQRT")) return new SDBOperatorSQRT(parent);
			if (buffer.Equals("ROUND")) return new SDBOperatorROUND(parent);
			if (buffer.Equals("TRUNC")) return new SDBOperatorTRUNC(parent);
			if (buffer.Equals("RANDOM")) return new SDBOperatorRANDOM(parent);
			if (buffer.Equals("EXP")) return new SDBOperatorEXP(parent);
			if (buffer.Equals("LOG")) return new SDBOperatorLOG(parent);
			if (buffer.Equals("ISP")) return new SDBOperatorISP(parent);
			if (buffer.Equals("ISZ")) return new SDBOperatorISZ(parent);
			if (buffer.Equals("ISSP")) return new SDBOperatorISSP(parent);
			// Requires "L" followed by a digit, so "LOG" is matched above and a lone "L" falls
			// through to a NaN constant.
			if (buffer.Length > 1)
			{
				if (buffer[0]=='L' && buffer[1]>='0' && buffer[1]<='9')
				{
					SDBOperator val;
					int index;
					try
					{
						index = buffer.IndexOf("[");
						if(index==-1)
						{
							// The current count becomes the new cell's slot, so the first
							// reference gets 0 and the second gets 1.
							SDBOperatorCell c = newOperatorCell(parent, buffer, m_references.Count);
							m_references.Add(c);
							
							c.refIndex = Convert.ToInt32(buffer.Substring(1));

							val = c;

						}
						else
						{
							//recherche de la fin de l'index entre crochets.
							int second = buffer.IndexOf("]");
							// For "L3[2]", '[' is at 2 and ']' is at 4, so fixedIndex is 2 and the
							// refIndex below is 3.
							int fixedIndex = Convert.ToInt32(buffer.Substring(index+1, second-index-1));
							
							SDBOperatorCell c = newOperatorACell(parent, buffer, m_references.Count, fixedIndex);

							m_references.Add(c);
							
							c.refIndex = Convert.ToInt32(buffer.Substring(1, index-1));
							
							val = c;
						}
					}
					catch (Exception)
					{
						// A malformed reference such as "L3[" is recorded as a syntax error and
						// replaced by a constant, which evaluates to NaN.
						errors.Add(new SDBError(
							errors.Count+1, 
							0, 
							0, 
							requestItem, 
							"Study.Errors.RequestItemExpressionSyntaxError", 
							new string[] { buffer }));
						return new SDBOperatorConstante(parent, buffer);
					}

					return val;
				}
			}
			return new SDBOperatorConstante(parent, buffer);
		}

		/// <summary>
		/// Inserts an arithmetic node for the operator found at position last. The text between
		/// from and last becomes an operand. Four cases follow: no operator yet at this level, the
		/// same type as lastOp, lower precedence than lastOp, or higher precedence than lastOp. It
		/// returns the node that later operands attach to.
		/// </summary>
		private SDBOperator AddOperator(EOperatorType type, string expression, int from, int last, ref SDBOperator rootOp, SDBOperator lastOp, SDBRequestItem requestItem, ArrayList errors)
		{
			// First operator at this bracket level. The NONE root is replaced by a real operator
			// node, which the caller sees through ref.
			if (rootOp.type == EOperatorType.NONE)
			{
				SDBOperator newRootOp = rootOp;

				rootOp = SDBOperator.GetOperator(type, null);
				if(last>from) 
				{
					rootOp.children.Add(
						newOperator(rootOp, expression.Substring(from, last - from), requestItem, errors));
					from = last+1;
				}
				// Nodes already attached to the old root, such as the bracket in "(a)+b", move
				// under the new operator after any text operand.
				if (newRootOp.children.Count>0)
				{
					foreach(SDBOperator o in newRootOp.children)
					{
						rootOp.children.Add(o);
					}
				}
				return rootOp;
			}
			else if (lastOp.type == type)
			{
				// Same operator again: the operand is appended, giving one n-ary node.
				if(last>from) 
				{
					lastOp.children.Add(
						newOperator(lastOp, expression.Substring(from, last - from), requestItem, errors));
					from = last+1;
					// The root is moved to lastOp when it is empty or binds at least as tightly as
					// lastOp.
					if (rootOp == null || 
						rootOp.type == EOperatorType.NONE || 
						rootOp.type >= lastOp.type)
						rootOp = lastOp;
				}
				return lastOp;
			}
			else if (lastOp.type > type)
			{
				// Lower precedence than lastOp. Climb past ancestors that bind at least as
				// tightly. For "a+b*c-d" at '-', this climbs from MULTIPLY to PLUS and stops
				// there, since PLUS binds looser than MINUS.
				SDBOperator lcur = lastOp.parent;
				while (lcur!=null)
				{
					if (lcur.type>=type)
					{
						lcur = lcur.parent;
						continue;
					}
					else
						break;
				}
				SDBOperator val = SDBOperator.GetOperator(type, lcur);
				if (lcur!=null)
				{
					// The ancestor's last child, the tighter subtree, moves under the new node,
					// which takes its place. In the example this gives PLUS(a, MINUS(MULTIPLY(b,
					// ...), ...)).
					SDBOperator child = (SDBOperator) lcur.children[lcur.children.Count-1];
					val.children.Add(child);
					lcur.children[lcur.children.Count-1] = val;
				}
				else
				{
					// No looser ancestor exists, so the whole current tree becomes the new node's
					// first operand and the new node becomes the root.
					val.children.Add(rootOp);
					rootOp = val;
				}
				if(last>from) 
				{
					// The pending operand ("c" in the example) belongs to the tighter node it
					// follows, not to the new operator.
					lastOp.children.Add(
						newOperator(lastOp, expression.Substring(from, last - from), requestItem, errors));
					from = last+1;
				}
				return val;
			}
			else if (lastOp.type < type)
			{
				// Higher precedence than lastOp: the new node nests under lastOp.
				SDBOperator val = SDBOperator.GetOperator(type, lastOp);
				// With more than one child, lastOp's last child is the left operand of the tighter
				// operator. In "a+(b)*c" the bracket moves out of PLUS into MULTIPLY.
				if (lastOp.children.Count>1)
				{
					int last_index = lastOp.children.Count-1;
					val.children.Add(lastOp.children[last_index]);
					lastOp.children.RemoveAt(last_index);
				}
				lastOp.children.Add(val);
				if(last>from) 
				{
					val.children.Add(
						newOperator(val, expression.Substring(from, last - from), requestItem, errors));
					from = last+1;
				}
				return val;
			}
			return null;
		}

		/// <summary>
		/// Recursive descent over the text from position from. It returns the position where
		/// scanning stopped, which for a closing parenthesis is the ')' itself. Each operator
		/// recurses for the rest of the text, so the call depth grows with the number of operators.
		/// </summary>
		private int Parse(Stack stack, string expression, int from, ref SDBOperator rootOp, SDBOperator lastOp, SDBRequestItem requestItem, ArrayList errors)
		{
			int length = expression.Length;

			while (from < length && expression[from] == ' ') from++;
			int i = from;
			while (i < length)
			{
				// Characters come from m_expression, so every caller first sets it to the same
				// string it passes as expression.
				switch(m_expression[i])
				{
					case '(' :
						if (lastOp == null)
						{
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
							return i+1;
						}
						SDBOperator newRootOp = new SDBOperator(null);
						SDBOperator newLastOp;
						// Text before '(' names a function, as in "ABS(x)". Otherwise the
						// parenthesis opens a plain group.
						if(i>from)
						{
							newLastOp = newOperator(lastOp, expression.Substring(from, i-from), requestItem, errors);
							lastOp.children.Add(newLastOp);
							// The open node is pushed so that ')' and ',' can find it.
							stack.Push(newLastOp);
							// The inner text gets its own NONE root. The returned index points at
							// the matching ')'.
							i = Parse(stack, expression, i+1, ref newRootOp, newRootOp, requestItem, errors);
							newLastOp.children.Add(newRootOp);
							// Parsing resumes after ')' at the outer level with the unchanged root
							// and lastOp.
							return Parse(stack, expression, i+1, ref rootOp, lastOp, requestItem, errors);
						}
						else
						{
							newLastOp = new SDBOperatorBrackets(lastOp);
							lastOp.children.Add(newLastOp);
							stack.Push(newLastOp);
							i = Parse(stack, expression, i+1, ref newRootOp, newRootOp, requestItem, errors);
							newLastOp.children.Add(newRootOp);
							return Parse(stack, expression, i+1, ref rootOp, lastOp, requestItem, errors);
						}
					case ')' :
						if (lastOp == null)
						{
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
							return i+1;
						}
						// Any operand before ')' closes the innermost argument or group.
						if(i>from)
						{
							lastOp.children.Add(
								newOperator(lastOp, expression.Substring(from, i - from), requestItem, errors));
						}
						if (stack.Count == 0)
						{					
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
							return i+1;
						}
						lastOp = (SDBOperator) stack.Pop();
						// Retypes the innermost open node as RBRACKET, so it no longer counts as
						// an open FUNCTION.
						lastOp.type = EOperatorType.RBRACKET;
						// Returns the position of ')' so that the '(' handler resumes one
						// character later.
						return i;
					case '*' :
					{
						if (lastOp == null)
						{
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
							return i+1;
						}
						// The operand before '*' and the tree shape are handled by AddOperator.
						// The rest of the text is then parsed with the returned node as lastOp.
						// The same pattern follows for '+', '-' and '/'.
						SDBOperator opMult = AddOperator(
							EOperatorType.MULTIPLY, expression, from, i, ref rootOp, lastOp, requestItem, errors);
						return Parse(stack, expression, i+1, ref rootOp, opMult, requestItem, errors);
					}
					case '+' :
					{
						if (lastOp == null)
						{
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
							return i+1;
						}
						SDBOperator opPlus = AddOperator(
							EOperatorType.PLUS, expression, from, i, ref rootOp, lastOp, requestItem, errors);
						return Parse(stack, expression, i+1, ref rootOp, opPlus, requestItem, errors);
					}
					case '-' :
					{
						if (lastOp == null)
						{
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
							return i+1;
						}
						SDBOperator opMinus = AddOperator(
							EOperatorType.MINUS, expression, from, i, ref rootOp, lastOp, requestItem, errors);
						return Parse(stack, expression, i+1, ref rootOp, opMinus, requestItem, errors);
					}
					case '/':
					{
						if (lastOp == null)
						{
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
							return i+1;
						}
						SDBOperator opDivide = AddOperator(
							EOperatorType.DIVIDE, expression, from, i, ref rootOp, lastOp, requestItem, errors);
						return Parse(stack, expression, i+1, ref rootOp, opDivide, requestItem, errors);
					}
					case ',' :
						if (lastOp == null)
						{
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
							return i+1;
						}
						if(i>from) 
						{
							lastOp.children.Add(
								newOperator(lastOp, expression.Substring(from, i - from), requestItem, errors));
						}
						// The next argument starts after the comma, and the loop continues from
						// there instead of returning.
						i = from = i+1;
						if (stack.Count == 0)
						{					
							errors.Add(new SDBError(
								errors.Count+1, 
								0, 
								0, 
								requestItem, 
								"Study.Errors.RequestItemExpressionSyntaxError", 
								new string[] { i.ToString() }));
						}
						else
						{
							// A comma is only valid directly inside a function call. Later
							// arguments then attach to the function node itself.
							newLastOp = (SDBOperator) stack.Peek();
							if (newLastOp.type!=EOperatorType.FUNCTION)
							{
								errors.Add(new SDBError(
									errors.Count+1, 
									0, 
									0, 
									requestItem, 
									"Study.Errors.RequestItemExpressionSyntaxError", 
									new string[] { i.ToString() }));
							}
							else
							{
								lastOp = newLastOp;
							}
						}
						break;
					default:
						i++;
						break;
				}
			}
			// The trailing operand after the last operator, or the whole text when there is no
			// operator, becomes a child of lastOp.
			if (lastOp!=null && i > from) 
			{
				lastOp.children.Add(newOperator(lastOp, expression.Substring(from, i - from), requestItem, errors));
			}
			return i;
		}

		/// <summary>
		/// Rebuilds the tree and the reference list from the stored formula. The orientation is
		/// taken from the item's type, and errors go to the caller's list with the item attached.
		/// </summary>
		public void Parse(ArrayList errors, SDBRequestItem requestItem)
		{
			m_isStub = requestItem.type==ESDBRequestItemType.LINE;

			Stack stack = new Stack();
			m_root = new SDBOperator(null);
			// Clearing the list keeps each cell's slot starting from 0 on every reparse.
			m_references.Clear();
			this.Parse(stack, expression, 0, ref m_root, m_root, requestItem, errors);
		}

		/// <summary>
		/// Parses into a temporary instance and returns only its root. A parse error also shows a
		/// message box.
		/// </summary>
		public static SDBOperator Parse(string expression, ArrayList errors)
		{
			SDBRequestItemExpression ex = new SDBRequestItemExpression();
			ex.m_expression = expression;
			SDBOperator rootOp = new SDBOperator(null);
			ex.Parse(new Stack(), expression, 0, ref rootOp, rootOp, null, errors);
			if (errors.Count > 0)
			{
				MessageBox.Show("Parsing error");
			}
			return rootOp;
		}

		/// <summary>
		/// Evaluates the whole tree for one target position. indexes must have one slot per entry
		/// in references.
		/// </summary>
		public double GetValue(int[] indexes, double[,,,] cube, int pIndex, int vIndex, int hIndex, int field)
		{
			if(m_root!=null)
			{
				return m_root.GetValue(indexes, cube, pIndex, vIndex, hIndex, field);
			}
			else
			{
				return double.NaN;
			}
		}

		public SDBRequestItemExpression Clone()
		{
			// MemberwiseClone is shallow, so the copy shares m_root and the m_references list with
			// this instance.
			return (SDBRequestItemExpression) this.MemberwiseClone();
		}

		/// <summary>
		/// Gives the line number of the reference at that slot, or 0 when the slot does not exist.
		/// </summary>
		public int GetReference(int index)
		{
			try
			{
				return ((SDBOperatorCell) m_references[index]).refIndex;
			}
			catch(Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Counts only cells flagged final. A fixed reference whose ordinal is 2 takes the
		/// cellIndex of the third final cell, and a reference with no match keeps its ordinal.
		/// </summary>
		public void LinkAbsoluteReferences(ArrayList allCells)
		{
			foreach(SDBOperatorCell cell in m_references)
			{
				if(cell.absolute)
				{
					int index = 0;

					foreach(SDBTableCellData data in allCells)
					{
						if(data.final)
						{
							if(cell.absoluteIndex == index)
							{
								cell.absoluteIndex = data.cellIndex;
								break;
							}
							index++;
						}
					}
				}
			}
		}

		/// <summary>
		/// For each reference, the target line must exist, differ from this item, share its parent,
		/// not be dynamic, and have a template with exactly one model item whose option is neither
		/// D nor LO.
		/// </summary>
		public void Check(SDBRequestItem requestItem, ArrayList errors)
		{
			foreach(SDBOperatorCell cell in m_references)
			{
				SDBRequestItem refRequestItem = requestItem.request.GetRequestItemByLine(requestItem.type, cell.refIndex);
				if(refRequestItem == null || 
					refRequestItem == requestItem ||
					refRequestItem.parent != requestItem.parent ||
					refRequestItem.dynamic)
				{
					errors.Add(new SDBError(errors.Count+1, 0, 0, requestItem, "Study.Errors.RequestItemExpressionInvalidReference", new string [] {cell.refIndex.ToString()}));
					// The first invalid reference or template ends the check, so later references
					// are not examined.
					return;
				}
				if(refRequestItem.vTemplate == null || refRequestItem.vTemplate.Items.Count != 1)
				{
					errors.Add(new SDBError(errors.Count+1, 0, 0, requestItem, "Study.Errors.RequestItemExpressionInvalidReferenceTemplate", new string [] {cell.refIndex.ToString()}));
					return;
				}
				EModelItemOption option = (refRequestItem.vTemplate.Items[0] as SDBModelItem).option;
				// An option error is recorded, but checking continues with the next reference.
				if(option == EModelItemOption.D || option == EModelItemOption.LO)
				{
					errors.Add(new SDBError(errors.Count+1, 0, 0, requestItem, "Study.Errors.RequestItemExpressionInvalidReferencedModelItemOption", new string [] {cell.refIndex.ToString()}));
				}
			}
		}
	}
}
