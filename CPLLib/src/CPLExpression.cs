using System;

namespace CPLLib
{
    /// <summary>
    /// Classe de base représentant l'objet de base de tout le conteneur pour
    /// l'interprétation du langage CPL.
    /// </summary>
    public class CPLExpression
    {
        /// <summary>
        /// Le type de l'objet.
        /// </summary>
        protected ECPLExpressionType m_type;

        /// <summary>
        /// Propriété permettant l'obtention du type de l'objet dérivé.
        /// </summary>
        /// <remarks>
        /// Cette propriété peut être utile lorsque les clients dans le
        /// conteneur ont besoin d'identifier une certaine expression.
        /// </remarks>
        /// <seealso cref="CPLExpression.m_type"/>
        /// <seealso cref="ECPLExpressionType"/>
        public ECPLExpressionType type
        {
            get { return m_type; }
        }

        /// <summary>
        /// Le type de valeur représenté par cette expression.
        /// </summary>
        public ECPLValueType ValueType
        {
            // Dispatches to the virtual GetValueType, so it reflects the derived class, and the
            // base returns NONE.
            get { return GetValueType(); }
        }

        /// <summary>
        /// La dimension de l'objet dérivé.
        /// </summary>
        public uint Dimension
        {
            // Goes through the virtual GetDimension, so every read can recompute, as CPLConverter
            // does from its source.
            get { return GetDimension(); }
            set { SetDimension(value); }
        }

        /// <summary>
        /// Permet de savoir si la lecture de la valeur est possible.
        /// </summary>
        public bool IsReadAllowed
        {
            get { return ReadAllowed(); }
        }

        /// <summary>
        /// Permet (ou pas) de savoir si la valeur sera en ecriture (ou non).
        /// </summary>
        public bool IsReadOnly
        {
            get { return GetReadOnly(); }
            set { SetReadOnly(value); }
        }

        /// <summary>
        /// L'encapsulateur du script où se trouve cette expression.
        /// </summary>
        /// <seealso cref="CPLScript"/>
        protected CPLScript m_script;

        /// <summary>
        /// Obtitionu du script où se trouve cette expression.
        /// </summary>
        public CPLScript script
        {
            get { return m_script; }
        }

        /// <summary>
        /// L'object parent dans l'arbre des expressions.
        /// </summary>
        protected CPLExpression m_parent;

        /// <summary>
        /// Permet de récupérer l'object parent dans l'arbre des expressions.
        /// </summary>
        public CPLExpression Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        #region Différentes constructions d'un expression
        /// <summary>
        /// Constructeur vide permettant la construction d'une expression
        /// basique.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve la nouvelle
        /// expression.</param>
        public CPLExpression(CPLScript script)
        {
            m_type = ECPLExpressionType.NONE;
            m_script = script;
        }

        /// <summary>
        /// Constructeur permettant la construction d'une expression avec le
        /// type passé en paramètre.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve la nouvelle
        /// expression.</param>
        /// <param name="type">Le type de l'expression.</param>
        public CPLExpression(CPLScript script, ECPLExpressionType type)
        {
            m_type = type;
            m_script = script;
        }
        #endregion

        #region Méthodes d'interprétation de l'expression.
        /// <summary>
        /// Permet d'analyser le contenu de l'expression se trouvant dans
        /// l'<see cref="CPLTokenizer">objet d'analyse de texte</see> reçu en paramètre.
        /// </summary>
        /// <remarks>
        /// Cette méthode peut être surchargée lorsque des spécificités doivent
        /// être prises en compte lors de l'analyse du texte à interpréter.
        /// </remarks>
        /// <param name="tokenizer">Contient le token contenant à l'expression à
        /// analyser et le reste des éléments à analyser.</param>
        /// <returns>Une nouvelle <see cref="CPLExpression">expression</see>
        /// construite à partir du texte de l'objet d'analyse.</returns>
        public virtual CPLExpression Parse(CPLTokenizer tokenizer)
        {
            return this;
        }

        /// <summary>
        /// Analyser le contenu reçu en paramètre pour en dériver une nouvelle
        /// <see cref="CPLExpression">expression</see> selon les besoins du
        /// script à interpréter.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve l'expression
        /// en cours d'analyse.</param>
        /// <param name="tokenizer">Contient le token contenant à l'expression à
        /// analyser et le reste des éléments à analyser.</param>
        /// <returns>Soit un nouvel objet <see cref="CPLExpression"/>, soit un
        /// objet <see cref="CPLValue"/>, cela dépendra du contenu du token.</returns>
        /// <seealso cref="CPLExpression.Parse"/>
        public static CPLExpression Dispatch(CPLScript script, CPLTokenizer tokenizer)
        {
            // A null from Next means the input is exhausted.
            CPLToken token;
            if ((token = tokenizer.Next()) != null)
            {
                switch(token.type)
                {
                    case ECPLTokenType.LBLOCK:
                        return new CPLBlock(script);
                    case ECPLTokenType.RBLOCK:
                    // The end of a block or an instruction closes the current expression, and
                    // returning null tells the caller to stop.
                    case ECPLTokenType.COMMA:
                        return null;
                    default:
                        // A keyword builds its expression through the factory, and the token is
                        // consumed.
                        if (CPLKeywords.IsKeyword(token.value))
                        {
                            return CPLExpressionFactory.NewExpression(script, token.value);
                        }
                        // Anything else is a value. The token is pushed back so CPLValueExpression
                        // can parse it from the start.
                        tokenizer.PushBack(token);
                        return new CPLValueExpression(script);
                }
            }
            return null;
        }
        #endregion

        #region Les différentes méthodes abstraites pour les expressions dérivées.

        /// <summary>
        /// Effectue la configuration de l'objet pour préparer l'exécution de 
        /// l'expression.
        /// </summary>
        /// <remarks>
        /// Cette méthode peut être surchargée pour des besoins spécifiques à
        /// un expression, cependant la fonction devrait toujours être appelée
        /// depuis l'expression qui la surcharge en utilisant la syntaxe
        /// suivante "base.Build();".
        /// </remarks>
        /// <returns>L'objet courant <see cref="CPLExpression"/>.</returns>
        public virtual CPLExpression Build()
        {
            // Overrides test this return value for null, so a base that returns null stops derived
            // preparation.
            return this;
        }

        /// <summary>
        /// Demander l'exécution de l'expression sur l'occurence en cours.
        /// </summary>
        /// <remarks>
        /// Typiquement, on rentrera dans cette fonction lorsque l'expression
        /// utilisée sera rattachée à une vecteur (variable, dimension).
        /// </remarks>
        /// <param name="occurence">L'occurence actuelle lors de l'exécution de
        /// la boucle de calcul associée à la variable vectorielle.</param>
        /// <returns>La valeur de l'expression qui sera utilisée pour calculer une
        /// valeur vectorielle.</returns>
        public virtual CPLValue Execute(int occurence)
        {
            // The base produces no value, so callers must handle null unless a derived class
            // overrides this.
            return null;
        }

        /// <summary>
        /// Demander l'exécution de l'expression.
        /// </summary>
        /// <returns>La valeur de l'expression qui sera utilisée pour remplir
        /// une <see cref="CPLVariable">variable</see>.</returns>
        public virtual CPLValue Execute()
        {
            return null;
        }

        /// <summary>
        /// Permet de récupérer le type de la valeur que l'expression fournira
        /// au terme de son exécution.
        /// </summary>
        /// <returns>Le type de la valeur de résultat de l'expression.</returns>
        /// <seealso cref="ECPLValueType"/>
        public virtual ECPLValueType GetValueType()
        {
            return ECPLValueType.NONE;
        }
        #endregion

        #region Les méthodes virtuelles
        protected virtual bool ReadAllowed()
        {
            // Readable by default; CPLConverter's Build checks this on its operand.
            return true;
        }

        protected virtual bool GetReadOnly()
        {
            // Read-only by default, and the setter below ignores the value, so only overrides can
            // make an expression writable.
            return true;
        }

        protected virtual void SetReadOnly(bool value)
        {
        }

        /// <summary>
        /// Permet de savoir si la valeur associée à cette expression est un
        /// vecteur ou non.
        /// </summary>
        /// <returns>La valeur 1 si la valeur n'est pas vectorielle, dans le cas
        /// contraire la dimension du vecteur est décrit comme ceci.</returns>
        public virtual uint GetDimension()
        {
            // The default is a scalar. Zero is used by derived expressions to mean a deferred
            // value, and numbers above 1 give the vector length.
            return 1;
        }

        /// <summary>
        /// Permet de forcer la dimension.
        /// </summary>
        /// <param name="value">La nouvelle dimension de l'expression.</param>
        public virtual void SetDimension(uint value)
        {
        }
        #endregion
    }
}
