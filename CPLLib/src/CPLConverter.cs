using System;

namespace CPLLib
{
    /// <summary>
    /// Classe permettant de convertir un expression en une autre.
    /// </summary>
    public class CPLConverter : CPLExpression
    {
        /// <summary>
        /// L'expression d'entrée de la convertion.
        /// </summary>
        private CPLExpression m_from;

        /// <summary>
        /// Le type de résultat de la convertion.
        /// </summary>
        private ECPLValueType m_to;

        /// <summary>
        /// La delegate pour la convertion.
        /// </summary>
        /// <seealso cref="CPLConvert.GetDelegate"/>
        private CPLConvert.TypeToType m_delegate;

        /// <summary>
        /// La valeur de résultat de la convertion.
        /// </summary>
        private CPLValue m_returnValue;

        /// <summary>
        /// Constructeur de l'objet <see cref="CPLConverter"/> à partir des
        /// paramètres passés en arguments de la fonction.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve la valeur
        /// <see cref="CPLConverter"/> créée.</param>
        /// <param name="to">Le type de résultat de la convertion.</param>
        /// <param name="from">L'expression d'entrée de la convertion.</param>
        public CPLConverter(CPLScript script, ECPLValueType to, CPLExpression from) :
            base(script, ECPLExpressionType.CONVERTER)
        {
            m_from = from;
            m_to = to;
            // The delegate is chosen once from the source's static value type; if the runtime type
            // of m_from's result differs, the wrong conversion runs.
            m_delegate = CPLConvert.GetDelegate(from.ValueType, to);

            // Build is called here so that m_returnValue exists before the first Execute.
            Build();
        }

        /// <summary>
        /// Effectue la configuration de l'objet pour préparer l'exécution de
        /// l'<see cref="CPLExpression">expression</see> de convertion.
        /// </summary>
        /// <see cref="CPLExpression.Build"/>
        public override CPLExpression Build()
        {
            // A null from the base Build means the expression could not be prepared, and the
            // conversion is then skipped as well.
            if (base.Build() != null)
            {
                // m_from is dereferenced before the null test that follows, so a null source
                // throws here rather than logging the read error.
                m_from.Build();
                if ((m_from == null) ||
                    (!m_from.IsReadAllowed))
                {
                    // The error is logged but Build carries on and still returns this.
                    m_script.LogError(ECPLParserError.OPERANDCANNOTBEREAD);
                }

                // Dimension comes from m_from, so the result vector is sized like the source, for
                // example a source of 5 gives 5 result slots.
                uint dim = Dimension;
                m_returnValue = CPLValue.NewValue(m_script, m_to);
                // Dimensions 0 and 1 keep the scalar value that NewValue created.
                if (dim > 1)
                {
                    m_returnValue.Dimension = dim;
                }
                return this;
            }
            return null;
        }

        /// <summary>
        /// Exécution de la convertion sans spécification de type, permet
        /// l'évaluation de la convertion par la delegate.
        /// </summary>
        /// <returns>La valeur sur laquelle à eu lieu la convertion et
        /// sur lequel la delegate est pointé si la dimension était à zéro,
        /// dans le cas contraire, la valeur de la convertion s'y trouvera.</returns>
        /// <seealso cref="CPLExpression.Execute()"/>
        public override CPLValue Execute()
        {
            uint dim = Dimension;
            if (dim > 1)
            {
                for (int i = 0; i < dim; i++)
                {
                    // Each occurrence is converted separately and copied into the preallocated
                    // slot i, so m_returnValue keeps its identity across runs.
                    CPLValue val = m_from.Execute(i);
                    m_returnValue[i].Set(m_delegate(val));
                }
            }
            else
            {
                CPLValue val = m_from.Execute();
                // Dimension zero means the source defers its value: rather than converting now,
                // the delegate is attached to it as a JIT converter and the source itself becomes
                // the result, replacing the buffer built in Build.
                if(val.Dimension == 0)
                {
                    val.JITConverter = m_delegate;
                    m_returnValue = val;
                }
                else if(val.Dimension == 1)
                {
                    m_returnValue = m_delegate(val);
                }
            }
            return m_returnValue;
        }

        /// <summary>
        /// Exécution de la convertion avec spécification de l'occurence actuelle.
        /// </summary>
        /// <param name="occurence">L'occurence sur laquelle doit se dérouler
        /// l'exécution.</param>
        /// <returns>La valeur sur laquelle à eu lieu la convertion et
        /// sur lequel la delegate est pointé si la dimension était à zéro,
        /// dans le cas contraire, la valeur de la comparaison s'y trouvera
        /// à l'occurence actuelle passée en paramètre.</returns>
        /// <seealso cref="CPLExpression.Execute(System.Int32)"/>
        public override CPLValue Execute(int occurence)
        {
            CPLValue val = m_from.Execute(occurence);

            // Same deferral as in Execute(): the delegate is attached to the source value and the
            // source is returned unchanged.
            if(Dimension == 0)
            {
                val.JITConverter = m_delegate;
                return val;
            }

            // Set copies the converted value into the slot, so the temporary from the delegate is
            // dropped and the slot object stays the same.
            m_returnValue[occurence].Set(m_delegate(val));
            return m_returnValue[occurence];
        }

        /// <summary>
        /// Obtention du type de la valeur de résultat de la convertion.
        /// </summary>
        /// <returns>Un élément de type <see cref="ECPLValueType"/> 
        /// correspondant au type de la valeur de résultat de l'évaluation de
        /// l'<see cref="CPLExpression">expression</see> de convertion.</returns>
        /// <seealso cref="CPLExpression.GetValueType"/>
        /// <seealso cref="ECPLValueType"/>
        public override ECPLValueType GetValueType()
        {
            // The declared result type is the requested target, whatever the delegate actually
            // returns.
            return m_to;
        }

        /// <summary>
        /// Obtention de la dimension de l'expression de convertion.
        /// </summary>
        /// <returns>Un entier non signé correspondant à la taille du vecteur
        /// de convertion ou zéro si l'<see cref="CPLExpression">expression</see>
        /// de convertion se contente de générer une delegate pour évaluation.</returns>
        /// <seealso cref="CPLExpression.GetDimension"/>
        public override uint GetDimension()
        {
            // Zero here means the source is evaluated lazily; see Execute.
            return m_from.Dimension;
        }
    }
}
