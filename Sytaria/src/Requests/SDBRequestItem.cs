/*
 * Models one entry in a request's line, column or page list: a variable reference, a model
 * template number, a percent-base line, an optional dynamic expression, a labels filter and nested
 * children. Load and ToXML round-trip it as a requestitem element. The parent is stored as its
 * zero-based position and resolved through the request on load, so a parent must already be
 * reachable when its child loads. Check validates the item against the study, fills vVariable and
 * vTemplate, and appends numbered SDBError entries to study.errors. The SDBCollection base edits
 * it through indexed values, and StartTransaction and Rollback restore variable, expand and
 * template.
 */
namespace Sytaria.Requests
{

using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Models;
using Sytaria.Misc;
using Sytaria.Study;

    public class SDBRequestItem: Sytaria.Utils.SDBCollection
    {
        /// <summary>
        /// Selects the request list (line, column or page) in which the item is numbered and
        /// checked. Children created by AddChild() or InsertChild(index) copy it.
        /// </summary>
        private ESDBRequestItemType m_type;

        /// <summary>
        /// When true, m_expression drives the item: Check uses CheckDynamic, and ToXML, Load and
        /// Clone handle the expression only in that case.
        /// </summary>
        private bool m_dynamic;

        /// <summary>
        /// The owning request. number, Load, RemoveChild and Check reach its lists and its study
        /// through it.
        /// </summary>
        private SDBRequest m_request;

        private string m_variable;

        private bool m_expand;

        /// <summary>
        /// The line number of another item in the same list, used as the percent base. CheckStatic
        /// treats 0 or less as no base.
        /// </summary>
        private int m_lbase;

        /// <summary>
        /// The model number passed to study.GetModel. CheckStatic resets it to 0 when no model
        /// matches.
        /// </summary>
        private int m_template;

        private bool m_pageBreak;

        private SDBRequestItemExpression m_expression;

        private SDBRequestItem m_parent;

        private int m_riIndex;

        /// <summary>
        /// Filled by Load when a filter element is read, and by CheckStatic. Otherwise null.
        /// </summary>
        private Sytaria.Study.SDBVariable m_vVariable;

        /// <summary>
        /// Filled by CheckDynamic, and by CheckStatic when the variable resolves. Null until then.
        /// </summary>
        private Sytaria.Models.SDBModel m_vTemplate;

        public SDBRequestItemFilter labelsFilter
        {
            get
            {
                return(m_labelsFilter);
            }
        }

        public int lbase
        {
            get
            {
                return(m_lbase);
            }
            set
            {
                m_lbase = value;
            }
        }

        public bool pageBreak
        {
            get
            {
                return(m_pageBreak);
            }
            set
            {
                m_pageBreak = value;
            }
        }

        public ESDBRequestItemType type
        {
            get
            {
                return(m_type);
            }
            set
            {
                m_type = value;
            }
        }

        public SDBRequestItemExpression expression
        {
            get
            {
                return(m_expression);
            }
            set
            {
                m_expression = value;
            }
        }

        public bool dynamic
        {
            get
            {
                return(m_dynamic);
            }
            set
            {
                m_dynamic = value;
            }
        }

        public int riIndex
        {
            get
            {
                return(m_riIndex);
            }
            set
            {
                m_riIndex = value;
            }
        }

        /// <summary>
        /// The 1-based position among siblings. A top-level item is found in the request list for
        /// its type, and every type other than LINE and COLUMN uses the page list. A nested item is
        /// found in its parent's children. For example, the third top-level column item has IndexOf
        /// 2 and number 3; an item in no list gets 0.
        /// </summary>
        public int number
        {
            get
            {
                if(this.parent == null)
                {
                    if(type == ESDBRequestItemType.LINE)
                    {
                        return(m_request.lineRequestItems.IndexOf(this) + 1);
                    }
                    else if(type == ESDBRequestItemType.COLUMN)
                    {
                        return(m_request.columnRequestItems.IndexOf(this) + 1);
                    }
                    else
                    {
                        return(m_request.pageRequestItems.IndexOf(this) + 1);
                    }
                }
                else
                {
                    return(parent.children.IndexOf(this) + 1);
                }
            }
        }

        public string variable
        {
            get
            {
                return(m_variable);
            }
            set
            {
                m_variable = value;
            }
        }

        public Sytaria.Study.SDBVariable vVariable
        {
            get
            {
                return(m_vVariable);
            }
        }

        public Sytaria.Models.SDBModel vTemplate
        {
            get
            {
                return(m_vTemplate);
            }
        }

        public bool expand
        {
            get
            {
                return(m_expand);
            }
            set
            {
                m_expand = value;
            }
        }

        public int template
        {
            get
            {
                return(m_template);
            }
            set
            {
                m_template = value;
            }
        }

        public SDBRequest request
        {
            get
            {
                return(m_request);
            }
        }

        public ArrayList children
        {
            get
            {
                return(m_children);
            }
        }

        public SDBRequestItem parent
        {
            get
            {
                return(m_parent);
            }
            set
            {
                m_parent = value;
            }
        }

        /// <summary>
        /// Nested items in display order. ToXML writes them inside this element, and Clone copies
        /// them recursively.
        /// </summary>
        ArrayList m_children = new ArrayList();
        SDBRequestItemFilter m_labelsFilter = new SDBRequestItemFilter();

        /// <summary>
        /// A new item has no variable, template 0, no percent base and no expression, and it is not
        /// dynamic.
        /// </summary>
        public SDBRequestItem(SDBRequest request, ESDBRequestItemType type)
        {
            m_request = request;
            m_type = type;
            m_pageBreak = false;
            m_expand = false;
        }

        public SDBRequestItem(XmlNode xmlRequestItem, SDBRequest request)
        {
            // The request must be set before Load, which resolves the parent and the variable
            // through it.
            m_request = request;
            Load(xmlRequestItem);
        }

        protected override int GetCount()
        {
            // The base sees indexes 0 to 4: number, variable, expand, template and lbase. GetValue
            // and SetValue also answer index 5 with pageBreak.
            return(5);
        }

        protected override object GetValue( int index )
        {
            switch(index)
            {
                case 0:
                {
                    // Computed on each read. SetValue has no case 0, so the number cannot be
                    // edited.
                    return(number);
                }

                case 1:
                {
                    return(m_variable);
                }

                case 2:
                {
                    return(m_expand);
                }

                case 3:
                {
                    return(m_template);
                }

                case 4:
                {
                    return(m_lbase);
                }

                case 5:
                {
                    return(m_pageBreak);
                }

                default:
                {
                    // Unknown indexes read as an empty string.
                    return("");
                }
            }
        }

        protected override void SetValue(int index, object value)
        {
            // A failed cast or conversion is logged and leaves the field unchanged. A null value
            // at index 1 throws on ToString and is caught the same way.
            try
            {
                switch(index)
                {
                    case 1:
                    {
                        m_variable = value.ToString();
                        break;
                    }

                    case 2:
                    {
                        m_expand = (Boolean)value;
                        break;
                    }

                    case 3:
                    {
                        // Convert.ToInt32 accepts numeric strings such as "12" and maps null to 0.
                        // A string like "1.5" throws FormatException, which is logged.
                        m_template = Convert.ToInt32(value);
                        break;
                    }

                    case 4:
                    {
                        m_lbase = Convert.ToInt32(value);
                        break;
                    }

                    case 5:
                    {
                        m_pageBreak = (Boolean)value;
                        break;
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Error(e.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Requests\\SDBRequestItem.cs", "SetValue", 214);
            }
        }

        public SDBRequestItem AddChild(SDBRequestItem child)
        {
            // The child keeps its own request and type; only the parent link is set here.
            m_children.Add(child);
            child.parent = this;

            return(child);
        }

        public SDBRequestItem AddChild()
        {
            // A new child takes this item's request and type, so it stays in the same kind of
            // list.
            SDBRequestItem child = new SDBRequestItem(m_request, this.type);
            m_children.Add(child);
            child.parent = this;

            return(child);
        }

        public SDBRequestItem InsertChild(int index)
        {
            SDBRequestItem child = new SDBRequestItem(m_request, this.type);

            return(InsertChild(index, child));
        }

        public SDBRequestItem InsertChild(int index, SDBRequestItem requestItem)
        {
            requestItem.parent = this;

            // An index at or past the end appends: with three children, index 7 makes the item the
            // fourth. A negative index throws from ArrayList.Insert.
            if(index < children.Count)
            {
                m_children.Insert(index, requestItem);
            }
            else
            {
                m_children.Add(requestItem);
            }

            return(requestItem);
        }

        public bool RemoveChild(SDBRequestItem requestItem)
        {
            int requestItemLine = requestItem.request.GetRequestItemLine(requestItem.parent) + m_children.IndexOf(requestItem) + 1;

            children.Remove(requestItem);
            requestItem.parent = null;
            request.UpdateBasesOnRemove(requestItemLine, m_request.GetList(m_type));

            return(true);
        }

        public SDBRequestItem Clone(SDBRequest request)
        {
            // The clone is built for the given request, which may differ from this one. vVariable,
            // vTemplate and riIndex are not copied, so vVariable and vTemplate stay null until
            // Check runs on the clone.
            SDBRequestItem clone = new SDBRequestItem(request, this.m_type);
            clone.m_variable = this.m_variable;
            clone.m_expand = this.m_expand;
            clone.m_template = this.m_template;
            // The top clone keeps the original's parent. Each nested clone is repointed to its new
            // parent by AddChild below.
            clone.m_parent = this.m_parent;
            clone.m_dynamic = m_dynamic;
            clone.m_pageBreak = m_pageBreak;
            clone.m_lbase = m_lbase;
            clone.m_labelsFilter = m_labelsFilter.Clone();

            if(m_dynamic)
            {
                // The expression is cloned only for dynamic items, so a non-dynamic copy has none.
                clone.expression = m_expression.Clone();
            }

            foreach(SDBRequestItem child in m_children)
            {
                clone.AddChild(child.Clone(request));
            }

            return(clone);
        }

        /// <summary>
        /// The snapshot taken by StartTransaction. Only variable, expand and template are saved, so
        /// Rollback leaves lbase, pageBreak and dynamic as they are.
        /// </summary>
        String m_copyVariable;

        Boolean m_copyExpand;

        int m_copyTemplate;

        public override void StartTransaction()
        {
            this.m_copyVariable     = this.m_variable;
            this.m_copyExpand       = this.m_expand;
            this.m_copyTemplate     = this.m_template;

            // Children are committed, which only clears their flag; they are not snapshotted. The
            // Rollback below restores a child only if that child started its own transaction
            // afterwards.
            foreach(SDBRequestItem child in this.m_children)
            {
                child.Commit();
            }

            inTransaction = true;
        }

        public override void Commit()
        {
            inTransaction = false;
        }

        public override void Rollback()
        {
            if(inTransaction)
            {
                this.m_variable     = m_copyVariable;
                this.m_expand       = m_copyExpand;

                this.m_template     = m_copyTemplate;

                foreach(SDBRequestItem child in this.m_children)
                {
                    child.Rollback();
                }
            }

            // The flag is cleared on every path, so a second Rollback changes nothing.
            inTransaction = false;
        }

        public bool ToXML(XmlWriter xmlWriter)
        {
            try
            {
                xmlWriter.WriteStartElement("requestitem");
                // The type is written as its short value, which Load casts back through short.
                xmlWriter.WriteAttributeString("type", ((short)this.m_type).ToString());

                if(parent != null)
                {
                    // Stored zero-based: a parent that is second among its siblings has number 2
                    // and is written as 1. Top-level items write -1.
                    xmlWriter.WriteAttributeString("parentindex", (parent.number - 1).ToString());
                }
                else
                {
                    xmlWriter.WriteAttributeString("parentindex", "-1");
                }

                xmlWriter.WriteAttributeString("variable", m_variable);
                xmlWriter.WriteAttributeString("expand", m_expand? "1":"0");
                xmlWriter.WriteAttributeString("template", m_template.ToString());
                xmlWriter.WriteAttributeString("lbase", m_lbase.ToString());
                xmlWriter.WriteAttributeString("pagebreak", m_pageBreak? "1" : "0");
                xmlWriter.WriteAttributeString("dynamic", m_dynamic? "1" : "0");

                // Load reads the expression element only when dynamic is set, so writing and
                // reading agree.
                if(m_dynamic)
                {
                    m_expression.ToXML(xmlWriter);
                }

                m_labelsFilter.ToXML(xmlWriter);
                foreach(SDBRequestItem requestItem in children)
                {
                    requestItem.ToXML(xmlWriter);
                }

                xmlWriter.WriteEndElement();
                return(true);
            }
            catch(Exception e)
            {
                Logger.Error(e.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Requests\\SDBRequestItem.cs", "ToXML", 354);
                return(false);
            }
        }

        public void Load(XmlNode xmlRequestItem)
        {
            m_type           = (ESDBRequestItemType)((short)SDBXmlReader.GetInt(xmlRequestItem, "type"));

            m_variable       = SDBXmlReader.GetString(xmlRequestItem, "variable");
            m_expand         = SDBXmlReader.GetBool(xmlRequestItem, "expand");
            m_template       = SDBXmlReader.GetInt(xmlRequestItem, "template");
            m_lbase          = SDBXmlReader.GetInt(xmlRequestItem, "lbase");
            m_pageBreak      = SDBXmlReader.GetBool(xmlRequestItem, "pagebreak");
            m_dynamic        = SDBXmlReader.GetBool(xmlRequestItem, "dynamic");

            // A non-negative index is resolved with the request's GetItem for this type. When that
            // returns null, the item is left top-level.
            int parentIndex = SDBXmlReader.GetInt(xmlRequestItem, "parentindex");
            if(parentIndex >= 0)
            {
                m_parent = m_request.GetItem(m_type, parentIndex);

                if(m_parent != null)
                {
                    // AddChild reassigns the same parent and appends this item, so the parent's
                    // children follow load order.
                    m_parent.AddChild(this);
                }
            }
            else
            {
                m_parent = null;
            }

            // Only expression and filter elements are read here; any other child element is
            // skipped.
            for(int i = 0; i < xmlRequestItem.ChildNodes.Count; i++)
            {
                XmlNode xmlChild = xmlRequestItem.ChildNodes[i];
                switch(xmlChild.Name)
                {
                    case "expression":
                    {
                        // The dynamic attribute was read above, so an expression element on a
                        // non-dynamic item is ignored.
                        if(m_dynamic)
                        {
                            m_expression = new SDBRequestItemExpression();
                            m_expression.Load(xmlChild);
                        }
                        break;
                    }

                    case "filter":
                    {
                        // The filter needs the variable's labels. When the variable or its labels
                        // are unknown, the filter keeps its default content. This lookup uses
                        // GetVariable, while CheckStatic uses GetVariableByKey.
                        m_vVariable = m_request.study.GetVariable(m_variable);
                        if(m_vVariable != null)
                        {
                            SDBLabels labels = m_request.study.GetLabels(m_vVariable.labels);
                            if(labels != null)
                            {
                                m_labelsFilter.Load(labels, xmlChild);
                            }
                        }

                        break;
                    }
                }
            }
        }

        public void Swap(SDBRequestItem vi, SDBRequestItem vj)
        {
            // Both positions are found before any write. An item that is not a child gives -1, and
            // the assignment throws ArgumentOutOfRangeException.
            int i = m_children.IndexOf(vi);
            int j = m_children.IndexOf(vj);

            m_children[i] = vj;
            m_children[j] = vi;
        }

        public void Check()
        {
            if(m_dynamic)
            {
                CheckDynamic();
            }
            else
            {
                CheckStatic();
            }

            // The labels filter is checked for static and dynamic items alike.
            m_labelsFilter.Check();
        }

        private void CheckDynamic()
        {
            Sytaria.Study.SDBStudy study = m_request.study;

            // A dynamic item needs a template that exists and has at most one item, so templates
            // with zero or one items pass.
            m_vTemplate = study.GetModel(m_template);
            if( m_vTemplate == null ||
                m_vTemplate.Items.Count > 1)
            {
                // Errors are numbered Count + 1, so entries in study.errors are numbered 1, 2, 3
                // in the order they are added.
                study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.InvalidRequestItemTemplate"));
            }

            // m_expression must be non-null here; Load or SetExpression creates it for dynamic
            // items. Parse runs before Check.
            m_expression.Parse(study.errors, this);
            m_expression.Check(this, study.errors);
        }

        private void CheckStatic()
        {
            Sytaria.Study.SDBStudy study = m_request.study;

            string variable = "";
            int dimension = -1;
            int index = -1;

            // Splits the reference into a variable key, a dimension and an occurrence index, all
            // used by the checks below.
            Sytaria.Study.SDBVariable.ParseArraySyntax(m_variable, ref variable, ref dimension, ref index);

            Sytaria.Study.SDBVariable v = study.GetVariableByKey(variable);
            if(v != null)
            {
                // A positive index on a multi-dimension variable picks one occurrence. The index
                // is 1-based in the reference and 0-based in GetOccurence, so index 3 reads
                // occurrence 2.
                if(v.dimension > 1 && index > 0)
                {
                    m_vVariable = v.GetOccurence(index-1);
                }
                else
                {
                    m_vVariable = v;
                }
            }
            else
            {
                m_vVariable = null;
            }

            // A missing variable is only logged here. Whether it counts as a study error depends
            // on the type checks below.
            if(m_vVariable == null)
            {
                Logger.Error("Variable is null", "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Requests\\SDBRequestItem.cs", "CheckStatic", 475);
            }

            // Line items and page items may leave the variable empty (a new request has two empty
            // page items). A nested line item is valid only if the first page item names a
            // variable, so the page list must not be empty.
            if(type == ESDBRequestItemType.LINE)
            {
                // A named but unknown variable is an error; an empty name passes.
                if(v == null && m_variable != null && m_variable.Length > 0)
                {
                    study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.InvalidRequestItemVariable"));
                }
                else if(v != null && parent != null)
                {
                    String pageVar = m_request.pageRequestItems.Count > 0 ? ((SDBRequestItem)m_request.pageRequestItems[0]).variable : null;
                    if(pageVar == null || pageVar.Equals(""))
                    {
                        study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.InvalidRequestItemVariable"));
                    }
                }
            }
            else if((v == null || m_vVariable == null) && !(type == ESDBRequestItemType.PAGE && String.IsNullOrEmpty(m_variable)))
            {
                // Column items always need a variable that resolves, including the occurrence.
                // Page items pass when their name is empty and otherwise follow the same rule.
                study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.InvalidRequestItemVariable"));
            }

            if(v != null)
            {
                // May be null; only the weights check below reads it.
                SDBLabels labels = study.GetLabels(v.labels);

                m_vTemplate = study.GetModel(m_template);
                if(m_vTemplate == null)
                {
                    // An unknown template is reset to 0, and the option checks are skipped.
                    m_template = 0;
                }
                else
                {
                    // Option D requires the variable to name a labels set.
                    if(m_vTemplate.options[EModelItemOption.D] != null)
                    {
                        if(v.labels == null || v.labels.Length == 0)
                        {
                            study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.DRequiresLabels"));
                        }
                    }

                    // These options accept SIMPLE and NUMERIC variables. MULTIPLE and TEXT
                    // variables need labels with coefficients, BASE is always rejected, and any
                    // other type passes.
                    if( m_vTemplate.options.ContainsKey(EModelItemOption.C) ||
                        m_vTemplate.options.ContainsKey(EModelItemOption.M) ||
                        m_vTemplate.options.ContainsKey(EModelItemOption.Mi) ||
                        m_vTemplate.options.ContainsKey(EModelItemOption.Ma) ||
                        m_vTemplate.options.ContainsKey(EModelItemOption.Md))
                    {
                        if( v.type != EVariableType.SIMPLE &&
                            v.type != EVariableType.NUMERIC)
                        {
                            if( v.type == EVariableType.MULTIPLE ||
                                v.type == EVariableType.TEXT)
                            {
                                if(labels == null || !labels.coefficients)
                                {
                                    study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.CNTMMiMaMTRequireWeights"));
                                }
                            }
                            else if(v.type == EVariableType.BASE)
                            {
                                study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.CMMiMaNotApplicableOnBase"));
                            }
                        }
                    }

                    if(m_vTemplate.options.ContainsKey(EModelItemOption.NB))
                    {
                        // NB applies only to MULTIPLE variables.
                        if(v.type != EVariableType.MULTIPLE)
                        {
                            study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.NBRequiresMultiple"));
                        }
                    }

                    if(m_vTemplate.options.ContainsKey(EModelItemOption.LO))
                    {
                        // LO needs a whole-array reference, so a dimension of 1 or less, or a
                        // positive index, is an error. A reference with dimension 3 and index 0
                        // passes; with index 2 it fails.
                        if(dimension <= 1 || (dimension > 1 && index > 0))
                        {
                            study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.LORequiresDimension"));
                        }
                    }
                }

                // An unexpanded whole-array reference is a dimension item. The first one checked
                // becomes the request's dimension, and later ones are compared with it.
                if(index < 1 && v.dimension > 1 && !expand)
                {
                    if(m_request.dimension == null)
                    {
                        m_request.dimension = this;
                    }
                    else
                    {
                        string dimVariable = "";
                        int dimDimension = 0;
                        int dimIndex = 0;
                        SDBVariable.ParseArraySyntax(m_request.dimension.variable, ref dimVariable, ref dimDimension, ref dimIndex);

                        SDBVariable vDim = study.GetVariable(dimVariable);
                        if(vDim != null)
                        {
                            // A dimension item in a different list from the existing one is an
                            // error unless AllowMultipleDimensions is set.
                            if(m_request.dimension.type != m_type && !m_request.AllowMultipleDimensions)
                            {
                                study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.InvalidDimension"));
                            }
                            else
                            {
                                if(vDim.dimension != v.dimension)
                                {
                                    // Differing sizes clear AllowMultipleDimensions for the
                                    // request. The item then fails when the lists differ or the
                                    // parent is an array of another size. Example: X of size 5 is
                                    // the line dimension, and this column item Y has size 3 while
                                    // the flag is set. The first test passes, 5 differs from 3,
                                    // the flag is cleared, and the differing lists raise
                                    // InvalidDimension.
                                    m_request.AllowMultipleDimensions = false;

                                    SDBVariable vParent = null;
                                    if(parent != null)
                                    {
                                        vParent = study.GetVariable(parent.variable);
                                    }

                                    if(m_request.dimension.type != m_type ||
                                        (vParent != null && vParent.dimension > 1 && vParent.dimension != v.dimension))
                                    {
                                        study.errors.Add(new SDBError(study.errors.Count + 1, 0, 0, this, "Study.Errors.InvalidDimension"));
                                    }
                                }
                            }
                        }
                    }
                }

                if(m_lbase > 0)
                {
                    // lbase names a line in this item's own list. The base item must exist and
                    // have a valid template. It must also share this item's parent or, for a
                    // nested item, be a top-level item whose variable has dimension 1.
                    SDBRequestItem reqItem = m_request.GetRequestItemByLine(
                        m_type,
                        m_lbase);

                    SDBModel reqTemplate = null;
                    if(reqItem != null)
                    {
                        reqTemplate = v.study.GetModel(reqItem.template);
                    }

                    SDBVariable vReqItem = reqItem != null ? study.GetVariable(reqItem.variable) : null;
                    if(reqItem == null || reqTemplate == null ||
                        !(reqItem.parent == parent ||
                                (reqItem.parent == null && parent != null && vReqItem != null && vReqItem.dimension == 1)))
                    {
                        study.AddError(0, 0, this, "Study.Errors.InvalidPercentBase");
                        // Returning here reports one InvalidPercentBase error and skips the
                        // template comparison, which needs reqTemplate.
                        return;
                    }

                    if(m_vTemplate != null)
                    {
                        foreach(SDBModelItem vmi in m_vTemplate.Items)
                        {
                            // Each model item with lbase k refers to item k of the base template,
                            // counting from 1. That item must be one of A, C, NT, N or NB.
                            if(vmi.lbase > 0)
                            {
                                if(vmi.lbase - 1 < reqTemplate.Items.Count)
                                {
                                    SDBModelItem reqModelItem = (SDBModelItem)reqTemplate.Items[vmi.lbase - 1];
                                    if( reqModelItem.option != EModelItemOption.A &&
                                        reqModelItem.option != EModelItemOption.C &&
                                        reqModelItem.option != EModelItemOption.NT &&
                                        reqModelItem.option != EModelItemOption.N &&
                                        reqModelItem.option != EModelItemOption.NB)
                                    {
                                        study.AddError(0, 0, this, "Study.Errors.PercentBaseTemplateMismatch", new string[] { reqModelItem.option.ToString(), vmi.lbase.ToString()});
                                    }
                                }
                                else
                                {
                                    // A k past the end is reported with an empty option. For
                                    // example, lbase 3 against a two-item base template gives 2 <
                                    // 2, which is false, so it lands here.
                                    study.AddError(0, 0, this, "Study.Errors.PercentBaseTemplateMismatch", new string[] { "", vmi.lbase.ToString()});
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SetExpression(string title, string expression)
        {
            // The expression is created on demand. m_dynamic is not changed here, so ToXML writes
            // the expression only if the item is already dynamic.
            if(m_expression == null)
            {
                m_expression = new SDBRequestItemExpression();
            }

            m_expression.title = title;
            m_expression.expression = expression;
        }

        public bool IsFiltred(SDBLabel label)
        {
            // Filtering is looked up by the label's number, not by the label object.
            return(m_labelsFilter.IsFiltred(label.number));
        }
    }
}
