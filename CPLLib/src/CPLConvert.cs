using System;
using System.Linq;

namespace CPLLib
{
    /// <summary>
    /// Classe permettant de convertir une valeur d'un type vers un autre.
    /// </summary>
    public class CPLConvert
    {
        /// <summary>
        /// Objet représenant la valeur NA pour un type Simple.
        /// </summary>
        public static CPLNAConst NASimple = new CPLNAConst(ECPLValueType.SIMPLE);

        /// <summary>
        /// Objet représenant la valeur NA pour un type Multiple.
        /// </summary>
        public static CPLNAConst NAMultiple = new CPLNAConst(ECPLValueType.MULTIPLE);

        /// <summary>
        /// Objet représenant la valeur NA pour un type Text.
        /// </summary>
        public static CPLNAConst NAText = new CPLNAConst(ECPLValueType.TEXT);

        /// <summary>
        /// Objet représenant la valeur NA pour un type Quantity.
        /// </summary>
        public static CPLNAConst NAQuantity = new CPLNAConst(ECPLValueType.QUANTITY);

        /// <summary>
        /// Objet représenant la valeur NA pour un type Logical.
        /// </summary>
        public static CPLNAConst NALogical = new CPLNAConst(ECPLValueType.LOGICAL);

        /// <summary>
        /// Objet représenant la valeur NA pour un type None.
        /// </summary>
        public static CPLNAConst NANone = new CPLNAConst(ECPLValueType.NONE);

        #region Delegate

        /// <summary>
        /// Delegate liée aux méthodes permettant de convertir un objet
        /// <see cref="CPLValue"/> en un autre.
        /// </summary>
        /// <remarks>
        /// Dans l'<see cref="CPLConvert">utilitaire de convertion</see>, il y a
        /// des utilités pour la conversion d'un objet <see cref="CPLValue"/>
        /// vers un autre en fonction du type de ce dernier.
        /// </remarks>
        /// <param name="input">Un objet <see cref="CPLValue"/> dont la valeur
        /// doit être convertie vers une nouvelle valeur d'un autre type.</param>
        /// <returns>Un objet crée en fonction du type qui à été renseigné
        /// lors de la création de la delegate.</returns>
        public delegate CPLValue TypeToType(CPLValue input);

        /// <summary>
        /// Delegate liée à la méthode <see cref="ID"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType IDWrapper =
            new TypeToType(ID);

        /// <summary>
        /// Delegate liée à la méthode <see cref="SimpleToMultiple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType SimpleToMultipleWrapper =
            new TypeToType(SimpleToMultiple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="SimpleToText"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType SimpleToTextWrapper =
            new TypeToType(SimpleToText);

        /// <summary>
        /// Delegate liée à la méthode <see cref="SimpleToQuantity"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType SimpleToQuantityWrapper =
            new TypeToType(SimpleToQuantity);

        /// <summary>
        /// Delegate liée à la méthode <see cref="SimpleToLogical"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType SimpleToLogicalWrapper =
            new TypeToType(SimpleToLogical);

        /// <summary>
        /// Delegate liée à la méthode <see cref="MultipleToSimple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType MultipleToSimpleWrapper =
            new TypeToType(MultipleToSimple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="MultipleToText"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType MultipleToTextWrapper =
            new TypeToType(MultipleToText);

        /// <summary>
        /// Delegate liée à la méthode <see cref="MultipleToQuantity"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType MultipleToQuantityWrapper =
            new TypeToType(MultipleToQuantity);

        /// <summary>
        /// Delegate liée à la méthode <see cref="MultipleToLogical"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType MultipleToLogicalWrapper =
            new TypeToType(MultipleToLogical);

        /// <summary>
        /// Delegate liée à la méthode <see cref="TextToSimple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType TextToSimpleWrapper =
            new TypeToType(TextToSimple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="TextToMultiple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType TextToMultipleWrapper =
            new TypeToType(TextToMultiple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="TextToQuantity"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType TextToQuantityWrapper =
            new TypeToType(TextToQuantity);

        /// <summary>
        /// Delegate liée à la méthode <see cref="TextToLogical"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType TextToLogicalWrapper =
            new TypeToType(TextToLogical);

        /// <summary>
        /// Delegate liée à la méthode <see cref="QuantityToSimple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType QuantityToSimpleWrapper =
            new TypeToType(QuantityToSimple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="QuantityToMultiple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType QuantityToMultipleWrapper =
            new TypeToType(QuantityToMultiple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="QuantityToText"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType QuantityToTextWrapper =
            new TypeToType(QuantityToText);

        /// <summary>
        /// Delegate liée à la méthode <see cref="QuantityToLogical"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType QuantityToLogicalWrapper =
            new TypeToType(QuantityToLogical);

        /// <summary>
        /// Delegate liée à la méthode <see cref="LogicalToSimple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType LogicalToSimpleWrapper =
            new TypeToType(LogicalToSimple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="LogicalToMultiple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType LogicalToMultipleWrapper =
            new TypeToType(LogicalToMultiple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="LogicalToText"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType LogicalToTextWrapper =
            new TypeToType(LogicalToText);

        /// <summary>
        /// Delegate liée à la méthode <see cref="LogicalToQuantity"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType LogicalToQuantityWrapper =
            new TypeToType(LogicalToQuantity);

        /// <summary>
        /// Delegate liée à la méthode <see cref="NoneToSimple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType NoneToSimpleWrapper =
            new TypeToType(NoneToSimple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="NoneToMultiple"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType NoneToMultipleWrapper =
            new TypeToType(NoneToMultiple);

        /// <summary>
        /// Delegate liée à la méthode <see cref="NoneToText"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType NoneToTextWrapper =
            new TypeToType(NoneToText);

        /// <summary>
        /// Delegate liée à la méthode <see cref="NoneToQuantity"/>.
        /// </summary>
        /// <seealso cref="TypeToType"/>
        public static TypeToType NoneToQuantityWrapper =
            new TypeToType(NoneToQuantity);

        /// <summary>
        /// Bound to NoneToLogical, so a NONE value asked for as Logical yields the shared Logical
        /// NA object.
        /// </summary>
        public static TypeToType NoneToLogicalWrapper =
            new TypeToType(NoneToLogical);

        #endregion

        #region Méthodes de convertion.

        /// <summary>
        /// Permet de convertir une valeur Simple en une valeur Simple.
        /// </summary>
        /// <param name="from">La valeur Simple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueSimple ToSimple(CPLValueSimple from)
        {
            CPLValueSimple v = new CPLValueSimple(from.script);
            v.Set(from);
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Multiple en une valeur Simple.
        /// </summary>
        /// <param name="from">La valeur Multiple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Multiple comporte plus d'un élément, le résultat ne
        /// contiendra que le premier. Si la liste du Multiple est vide, la
        /// valeur bascule à NA.
        /// </remarks>
        public static CPLValueSimple ToSimple(CPLValueMultiple from)
        {
            CPLValueSimple v = new CPLValueSimple(from.script);
            if (from.NA)
            {
                v.NA = true;
            }
            else
            {
                // Only the first element is kept, for example {4,7} gives 4; an empty set becomes
                // NA instead of failing.
                if (from.CurrentValue.Count > 0)
                {
                    v.CurrentValue.Clear();
                    v.CurrentValue.Add(from.CurrentValue[0]);
                }
                else
                {
                    v.NA = true;
                }
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une chaîne de caractères en une valeur Simple.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve la valeur
        /// Simple créée.</param>
        /// <param name="from">La chaîne de caractères que l'on souhaite
        /// convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la chaîne de caractères renseignée n'est pas un nombre entier, la
        /// valeur bascule à NA.
        /// </remarks>
        public static CPLValueSimple ToSimple(CPLScript script, string from)
        {
            CPLValueSimple v = new CPLValueSimple(script);
            try
            {
                v.CurrentValue.Clear();
                // Convert.ToInt32 on a null string gives 0, not NA; text that is not a whole
                // number or is out of Int32 range throws and becomes NA.
                v.CurrentValue.Add(Convert.ToInt32(from));
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Text en une valeur Simple.
        /// </summary>
        /// <param name="from">La valeur Text que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Text renseignée n'est pas un nombre entier, la
        /// valeur bascule à NA.
        /// </remarks>
        public static CPLValueSimple ToSimple(CPLValueText from)
        {
            CPLValueSimple v = new CPLValueSimple(from.script);
            try
            {
                if (from.NA || from.CurrentValue.Count == 0)
                {
                    v.NA = true;
                }
                else
                {
                    v.CurrentValue.Clear();
                    // Text such as "3.5" fails to parse and gives NA, not 3.
                    v.CurrentValue.Add(Convert.ToInt32(from.CurrentValue[0]));
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Quantity en une valeur Simple.
        /// </summary>
        /// <param name="from">La valeur Quantity que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Quantity renseignée n'est pas un nombre entier, la
        /// valeur bascule à NA.
        /// </remarks>
        public static CPLValueSimple ToSimple(CPLValueQuantity from)
        {
            CPLValueSimple v = new CPLValueSimple(from.script);
            try
            {
                // An empty Quantity that is not NA makes index 0 throw, and the catch turns that
                // into NA.
                v.CurrentValue.Clear();
                if (from.NA)
                {
                    v.NA = true;
                }
                else
                {
                    v.CurrentValue.Clear();
                    // Convert.ToInt32 on a double rounds to the nearest even value at .5, for
                    // example 2.5 gives 2 and 3.5 gives 4; out-of-range values throw and become
                    // NA.
                    v.CurrentValue.Add(Convert.ToInt32(from.CurrentValue[0]));
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Logical en une valeur Simple.
        /// </summary>
        /// <param name="from">La valeur Logical que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Logical renseignée n'est pas un nombre entier, la
        /// valeur bascule à NA.
        /// </remarks>
        public static CPLValueSimple ToSimple(CPLValueLogical from)
        {
            CPLValueSimple v = new CPLValueSimple(from.script);
            try
            {
                if (from.NA)
                {
                    v.NA = true;
                }
                else
                {
                    v.CurrentValue.Clear();
                    // A boolean converts to 1 or 0.
                    v.CurrentValue.Add(Convert.ToInt32(from.CurrentValue[0]));
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur CPLValue en Simple.
        /// </summary>
        /// <param name="from">La valeur CPLValue que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueSimple ToSimple(CPLValue from)
        {
            switch (from.ValueType)
            {
                case ECPLValueType.SIMPLE:
                    return ToSimple(from as CPLValueSimple);
                case ECPLValueType.MULTIPLE:
                    return ToSimple(from as CPLValueMultiple);
                case ECPLValueType.TEXT:
                    return ToSimple(from as CPLValueText);
                case ECPLValueType.QUANTITY:
                    return ToSimple(from as CPLValueQuantity);
                case ECPLValueType.LOGICAL:
                    return ToSimple(from as CPLValueLogical);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Permet de convertir une valeur Simple en une valeur Multiple.
        /// </summary>
        /// <param name="from">La valeur Simple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Simple est NA, on génère un Multiple dont la valeur est
        /// NA. Sinon la valeur est transférée dans la liste du Multiple créé.
        /// </remarks>
        public static CPLValueMultiple ToMultiple(CPLValueSimple from)
        {
            CPLValueMultiple v = new CPLValueMultiple(from.script);
            if (from.NA)
            {
                v.NA = true;
            }
            else
            {
                // NA is cleared before the copy because a freshly built Multiple may start as NA.
                v.NA = false;
                v.CurrentValue.Clear();
                // Only element 0 of the Simple is copied.
                v.CurrentValue.Add(from.CurrentValue[0]);
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Multiple en une valeur Multiple.
        /// </summary>
        /// <param name="from">La valeur Multiple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueMultiple ToMultiple(CPLValueMultiple from)
        {
            CPLValueMultiple v = new CPLValueMultiple(from.script);
            v.Set(from);
            return v;
        }

        /// <summary>
        /// Permet de convertir une chaîne de caractères en une valeur Multiple.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve la valeur
        /// Multiple créée.</param>
        /// <param name="from">La chaîne de caractères que l'on souhaite
        /// convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// La chaîne de caractères qui est passée en paramètre doit être composée
        /// ainsi : [x1] [C][x2] [C][x3] ... [C][xn] // [x1],[x2],[x3],...,[xn]
        /// où C représente la virgule pour caractère de séparation.
        /// </remarks>
        public static CPLValueMultiple ToMultiple(CPLScript script, string from)
        {
            CPLValueMultiple v = new CPLValueMultiple(script);
            try
            {
                // Each comma-separated item is read in order: "&" maps to -2, "-" maps to -1, and
                // a whole number is kept as it is. Anything else is skipped silently.
                string[] values = from.Split(new char[] { ',' });
                foreach (string value in values)
                {
                    // int.MinValue marks a skipped item, so an explicit "-2147483648" in the input
                    // is dropped as well.
                    int val = int.MinValue;
                    if (value.Equals("&"))
                    {
                        val = -2;
                    }
                    else if (value.Equals("-"))
                    {
                        val = -1;
                    }
                    else
                    {
                        try
                        {
                            // No trimming is done before parsing; Convert.ToInt32 accepts
                            // surrounding whitespace, so "1, 2" still parses both values.
                            val = Convert.ToInt32(value);
                        }
                        catch { }
                    }

                    if (val != int.MinValue)
                    {
                        v.CurrentValue.Add(val);
                    }
                }

                // If nothing parses, the value is NA rather than an empty set. Example: "3,&,x"
                // gives {3,-2} before ArrayToSet.
                if (v.CurrentValue.Count > 0)
                {
                    // ArrayToSet is called in place on the list; the returned value is not used.
                    CPLValueMultiple.ArrayToSet(v.CurrentValue);
                    v.NA = false;
                }
                else
                {
                    v.NA = true;
                }
            }
            catch
            {
                v.NA = true;
            }

            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Text en une valeur Multiple.
        /// </summary>
        /// <param name="from">La valeur Text que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// La chaîne de caractères qui est passée en paramètre doit être composée
        /// ainsi : [x1] [C][x2] [C][x3] ... [C][xn] // [x1],[x2],[x3],...,[xn]
        /// où C représente la virgule pour caractère de séparation.
        /// </remarks>
        public static CPLValueMultiple ToMultiple(CPLValueText from)
        {
            CPLValueMultiple v = new CPLValueMultiple(from.script);
            try
            {
                if (from.NA == true)
                {
                    v.NA = true;
                }
                else
                {
                    // The same parsing rules as the string overload; a non-NA Text with an empty
                    // list throws on index 0 and becomes NA.
                    string[] values = (from.CurrentValue[0] as string).Split(new char[] { ',' });
                    foreach (string value in values)
                    {
                        int val = int.MinValue;
                        if (value.Equals("&"))
                        {
                            val = -2;
                        }
                        else if (value.Equals("-"))
                        {
                            val = -1;
                        }
                        else
                        {
                            try
                            {
                                val = Convert.ToInt32(value);
                            }
                            catch { }
                        }

                        if (val != int.MinValue)
                        {
                            v.CurrentValue.Add(val);
                        }
                    }

                    if (v.CurrentValue.Count > 0)
                    {
                        CPLValueMultiple.ArrayToSet(v.CurrentValue);
                        v.NA = false;
                    }
                    else
                    {
                        v.NA = true;
                    }
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Quantity en une valeur Multiple.
        /// </summary>
        /// <param name="from">La valeur Quantity que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Quantity est NA, on génère un Multiple dont la valeur est
        /// NA. Sinon la valeur est transférée dans la liste du Multiple créé.
        /// </remarks>
        public static CPLValueMultiple ToMultiple(CPLValueQuantity from)
        {
            CPLValueMultiple v = new CPLValueMultiple(from.script);
            try
            {
                // NA and empty both give NA; the double is rounded as in ToSimple, for example 2.5
                // gives 2.
                if ((from.NA == false) && (from.CurrentValue.Count > 0))
                {
                    v.CurrentValue.Add(Convert.ToInt32(from.CurrentValue[0]));
                }
                else
                {
                    v.NA = true;
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Logical en une valeur Multiple.
        /// </summary>
        /// <param name="from">La valeur Logical que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Logical est NA, on génère un Multiple dont la valeur est
        /// NA. Sinon la valeur est transférée dans la liste du Multiple créé.
        /// </remarks>
        public static CPLValueMultiple ToMultiple(CPLValueLogical from)
        {
            CPLValueMultiple v = new CPLValueMultiple(from.script);
            try
            {
                if ((from.NA == false) && (from.CurrentValue.Count > 0))
                {
                    v.CurrentValue.Add(Convert.ToInt32(from.CurrentValue[0]));
                    v.NA = false;
                }
                else
                {
                    v.NA = true;
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur CPLValue en Multiple.
        /// </summary>
        /// <param name="from">La valeur CPLValue que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueMultiple ToMultiple(CPLValue from)
        {
            switch (from.ValueType)
            {
                case ECPLValueType.SIMPLE:
                    return ToMultiple(from as CPLValueSimple);
                case ECPLValueType.MULTIPLE:
                    return ToMultiple(from as CPLValueMultiple);
                case ECPLValueType.TEXT:
                    return ToMultiple(from as CPLValueText);
                case ECPLValueType.QUANTITY:
                    return ToMultiple(from as CPLValueQuantity);
                case ECPLValueType.LOGICAL:
                    return ToMultiple(from as CPLValueLogical);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Permet de convertir une valeur Simple en une valeur Text.
        /// </summary>
        /// <param name="from">La valeur Simple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueText ToText(CPLValueSimple from)
        {
            CPLValueText v = new CPLValueText(from.script);
            if (from.NA)
            {
                v.NA = true;
            }
            else
            {
                v.CurrentValue.Clear();
                v.CurrentValue.Add(from.CurrentValue[0].ToString());
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Multiple en une valeur Text.
        /// </summary>
        /// <param name="from">La valeur Multiple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Multiple est composée comme ceci : [x1],[x2],[x3],...,[xn]
        /// alors la chaîne résultante sera composée sous la forme : "[x1] [C][x2] [C][x3] ... [C][xn]"
        /// où C représente la virgule pour caractère de séparation.
        /// </remarks>
        public static CPLValueText ToText(CPLValueMultiple from)
        {
            CPLValueText v = new CPLValueText(from.script);
            if (from.NA)
            {
                v.NA = true;
            }
            else
            {
                if (from.CurrentValue.Count > 0)
                {
                    string val = "";
                    v.CurrentValue.Clear();
                    // Items are joined with a bare comma and no space, for example {1,2,3} gives
                    // "1,2,3", which ToMultiple reads back; -2 and -1 are written as numbers and
                    // not as "&" or "-".
                    foreach (int value in from.CurrentValue)
                    {
                        if (val.Length > 0)
                        {
                            val += ",";
                        }

                        val += value.ToString();
                    }
                    v.CurrentValue.Add(val);
                }
                else
                {
                    // An empty non-NA set gives an empty string, not NA.
                    v.CurrentValue.Clear();
                    v.CurrentValue.Add("");
                }

            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une chaîne de caractère en une valeur Text.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve la valeur
        /// Text créée.</param>
        /// <param name="from">La chaîne de caractères que l'on souhaite
        /// convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Aucune vérification n'a lieu lors de la convertion et la chaîne sera
        /// assimilée such quel dans la valeur Text.
        /// </remarks>
        public static CPLValueText ToText(CPLScript script, string from)
        {
            CPLValueText v = new CPLValueText(script);
            v.CurrentValue.Clear();
            // Stored unchecked and never marked NA, so a null string is stored as well.
            v.CurrentValue.Add(from);
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Text en une valeur Text.
        /// </summary>
        /// <param name="from">La valeur Text que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueText ToText(CPLValueText from)
        {
            CPLValueText v = new CPLValueText(from.script);
            v.Set(from);
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Quantity en une valeur Text.
        /// </summary>
        /// <param name="from">La valeur Quantity que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Dans la nouvelle chaîne de caractère résultante, le séparateur de
        /// nombre à virgule flottante sera forçé à un point. Cela permet ensuite
        /// de noter le texte résultant dans un fichier qui sera ouvert dans un
        /// autre SIG tel que MobileMapper.
        /// </remarks>
        public static CPLValueText ToText(CPLValueQuantity from)
        {
            CPLValueText v = new CPLValueText(from.script);
            try
            {
                if (from.NA == false)
                {
                    v.CurrentValue.Clear();
                    // The value's own ToString is used and every comma becomes a dot; with a
                    // culture using a comma decimal separator 1,5 becomes "1.5", and a group
                    // separator would be turned into a dot too.
                    v.CurrentValue.Add(from.CurrentValue[0].ToString().Replace(',', '.'));
                }
                else
                {
                    v.NA = true;
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Logical en une valeur Text.
        /// </summary>
        /// <param name="from">La valeur Logical que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur Logical est NA, la chaîne de caractère résultante sera
        /// également NA.
        /// </remarks>
        public static CPLValueText ToText(CPLValueLogical from)
        {
            CPLValueText v = new CPLValueText(from.script);
            v.CurrentValue.Clear();
            // A non-NA Logical is true (false is kept as NA), so it becomes a Text holding the
            // TRUE keyword.
            if (!from.NA)
            {
                v.CurrentValue.Add(CPLKeywords.ToString(ECPLKeyword.TRUE));
                v.NA = false;
            }
            else
            {
                v.CurrentValue.Add(false);
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur CPLValue en Text.
        /// </summary>
        /// <param name="from">La valeur CPLValue que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueText ToText(CPLValue from)
        {
            switch (from.ValueType)
            {
                case ECPLValueType.SIMPLE:
                    return ToText(from as CPLValueSimple);
                case ECPLValueType.MULTIPLE:
                    return ToText(from as CPLValueMultiple);
                case ECPLValueType.TEXT:
                    return ToText(from as CPLValueText);
                case ECPLValueType.QUANTITY:
                    return ToText(from as CPLValueQuantity);
                case ECPLValueType.LOGICAL:
                    return ToText(from as CPLValueLogical);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Permet de convertir une valeur Simple en une valeur Quantity.
        /// </summary>
        /// <param name="from">La valeur Simple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueQuantity ToQuantity(CPLValueSimple from)
        {
            CPLValueQuantity v = new CPLValueQuantity(from.script);
            if (from.NA)
            {
                v.NA = true;
            }
            else
            {
                v.CurrentValue.Clear();
                // CPLScript.CI is used so the result does not depend on the thread culture.
                v.CurrentValue.Add(Convert.ToDouble(from.CurrentValue[0], CPLScript.CI));
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Multiple en une valeur Quantity.
        /// </summary>
        /// <param name="from">La valeur Multiple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la liste de la valeur Multiple que l'on souhaite convertir contient
        /// plus d'un élément, le premier sera retenu pour la convertion en Quantity
        /// et la valeur restera NA si la liste du Multiple est vide.
        /// </remarks>
        public static CPLValueQuantity ToQuantity(CPLValueMultiple from)
        {
            CPLValueQuantity v = new CPLValueQuantity(from.script);
            if (from.NA)
            {
                v.NA = true;
            }
            else
            {
                if (from.CurrentValue.Count > 0)
                {
                    v.CurrentValue.Clear();
                    // The first element of the set is used, for example {4,7} gives 4.0.
                    v.CurrentValue.Add(Convert.ToDouble(from.CurrentValue[0], CPLScript.CI));
                }
                else
                {
                    v.NA = true;
                }
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une chaîne de caractère en une valeur Quantity.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve la valeur
        /// Quantity créée.</param>
        /// <param name="from">La chaîne de caractères que l'on souhaite
        /// convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// La valeur maintenue en mémoire dans l'objet Quantity résultant pour
        /// la valeur à NA.
        /// </remarks>
        public static CPLValueQuantity ToQuantity(CPLScript script, string from)
        {
            CPLValueQuantity v = new CPLValueQuantity(script);
            try
            {
                v.CurrentValue.Clear();
                // Parsed with CPLScript.CI, so the decimal separator is the one that culture uses;
                // a null string converts to 0 rather than failing.
                v.CurrentValue.Add(Convert.ToDouble(from, CPLScript.CI));
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Text en une valeur Quantity.
        /// </summary>
        /// <param name="from">La valeur Text que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// La méthode attend une chaîne de caractère comportant un nombre à virgule
        /// flottante dont le séparateur est un point.
        /// </remarks>
        public static CPLValueQuantity ToQuantity(CPLValueText from)
        {
            CPLValueQuantity v = new CPLValueQuantity(from.script);
            try
            {
                v.CurrentValue.Clear();
                if ((from.NA == false) && (from.CurrentValue.Count > 0))
                {
                    v.CurrentValue.Add(Convert.ToDouble(from.CurrentValue[0], CPLScript.CI));
                }
                else
                {
                    v.NA = true;
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Quantity en une valeur Quantity.
        /// </summary>
        /// <param name="from">La valeur Quantity que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueQuantity ToQuantity(CPLValueQuantity from)
        {
            CPLValueQuantity v = new CPLValueQuantity(from.script);
            v.Set(from);
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Logical en une valeur Quantity.
        /// </summary>
        /// <param name="from">La valeur Logical que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// La valeur renvoyée comportera 0 ou 1 selon que la valeur du Logical
        /// se trouvait à False ou True.
        /// </remarks>
        public static CPLValueQuantity ToQuantity(CPLValueLogical from)
        {
            CPLValueQuantity v = new CPLValueQuantity(from.script);
            try
            {
                if ((from.NA == false) && (from.CurrentValue.Count > 0))
                {
                    v.CurrentValue.Clear();
                    v.CurrentValue.Add(Convert.ToDouble(from.CurrentValue[0], CPLScript.CI));
                }
                else
                {
                    v.NA = true;
                }
            }
            catch
            {
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur CPLValue en Quantity.
        /// </summary>
        /// <param name="from">La valeur CPLValue que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueQuantity ToQuantity(CPLValue from)
        {
            switch (from.ValueType)
            {
                case ECPLValueType.SIMPLE:
                    return ToQuantity(from as CPLValueSimple);
                case ECPLValueType.MULTIPLE:
                    return ToQuantity(from as CPLValueMultiple);
                case ECPLValueType.TEXT:
                    return ToQuantity(from as CPLValueText);
                case ECPLValueType.QUANTITY:
                    return ToQuantity(from as CPLValueQuantity);
                case ECPLValueType.LOGICAL:
                    return ToQuantity(from as CPLValueLogical);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Permet de convertir une valeur Simple en une valeur Logical.
        /// </summary>
        /// <param name="from">La valeur Simple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Dès lors que la valeur Simple est inférieure ou égale à zéro, la
        /// résultante sera fausse. Sinon elle sera vraie.
        /// </remarks>
        public static CPLValueLogical ToLogical(CPLValueSimple from)
        {
            CPLValueLogical v = new CPLValueLogical(from.script);
            v.CurrentValue.Clear();
            // NA and values of zero or below both give false marked NA, so a Logical from a Simple
            // is never a non-NA false. Example: 3 gives true, 0 or -1 give false with NA set.
            if ((from.NA) || ((int)from.CurrentValue[0] <= 0))
            {
                v.CurrentValue.Add(false);
                v.NA = true;
            }
            else
            {
                v.CurrentValue.Add(true);
                v.NA = false;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Multiple en une valeur Logical.
        /// </summary>
        /// <param name="from">La valeur Multiple que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la liste du Multiple que l'on souhaite convertir est vide, la valeur
        /// de l'objet Logical résultante sera NA.
        /// </remarks>
        public static CPLValueLogical ToLogical(CPLValueMultiple from)
        {
            CPLValueLogical v = new CPLValueLogical(from.script);
            if (from.NA)
            {
                v.NA = true;
            }
            else
            {
                v.CurrentValue.Clear();
                // Only emptiness is tested: any non-empty set is true regardless of what it holds.
                if (from.CurrentValue.Count > 0)
                {
                    v.CurrentValue.Add(true);
                    v.NA = false;
                }
                else
                {
                    v.CurrentValue.Add(false);
                    v.NA = true;
                }

            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une chaîne de caractères en une valeur Logical.
        /// </summary>
        /// <param name="script">Le script dans lequel se trouve la valeur
        /// Logical créée.</param>
        /// <param name="from">La chaîne de caractères que l'on souhaite
        /// convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Si la valeur résultante est NA, la valeur de l'objet Logical résultant
        /// sera NA.
        /// </remarks>
        public static CPLValueLogical ToLogical(CPLScript script, string from)
        {
            CPLValueLogical v = new CPLValueLogical(script);
            v.CurrentValue.Clear();
            // Only text matching the TRUE keyword, ignoring case, gives true; any other text,
            // including a false keyword, gives false with NA. A null string throws here because it
            // is not caught.
            if (from.ToUpper().Equals(CPLKeywords.ToString(ECPLKeyword.TRUE).ToUpper()))
            {
                v.CurrentValue.Add(true);
                v.NA = false;
            }
            else
            {
                v.CurrentValue.Add(false);
                v.NA = true;
            }

            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Text en une valeur Logical.
        /// </summary>
        /// <param name="from">La valeur Text que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueLogical ToLogical(CPLValueText from)
        {
            CPLValueLogical v = new CPLValueLogical(from.script);
            v.CurrentValue.Clear();
            // The length check runs before the cast-and-compare; an empty list still throws on
            // index 0 here since no try surrounds it.
            if ((from.NA == false) && (((string)from.CurrentValue[0]).Length > 0) && 
                (((string)from.CurrentValue[0]).ToUpper().Equals(CPLKeywords.ToString(ECPLKeyword.TRUE).ToUpper())))
            {
                v.CurrentValue.Add(true);
                v.NA = false;
            }
            else
            {
                v.CurrentValue.Add(false);
                v.NA = true;
            }

            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Quantity en une valeur Logical.
        /// </summary>
        /// <param name="from">La valeur Quantity que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        /// <remarks>
        /// Une valeur Quantity à zéro correspond à la valeur fausse alors qu'
        /// une valeur Quantity à un nombre différent de zéro correspond à la
        /// valeur vraie. Ainsi, la résultante de cette convertion pourra être
        /// vraie ou fausse.
        /// </remarks>
        public static CPLValueLogical ToLogical(CPLValueQuantity from)
        {
            CPLValueLogical v = new CPLValueLogical(from.script);
            v.CurrentValue.Clear();
            // Quantity 0.0 becomes false with NA set, and any other number becomes true; NaN
            // compares unequal to zero and so becomes true.
            if (!from.NA && ((double)from.CurrentValue[0] != 0D))
            {
                v.CurrentValue.Add(true);
                v.NA = false;
            }
            else
            {
                v.CurrentValue.Add(false);
                v.NA = true;
            }
            return v;
        }

        /// <summary>
        /// Permet de convertir une valeur Logical en une valeur Logical.
        /// </summary>
        /// <param name="from">La valeur Logical que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueLogical ToLogical(CPLValueLogical from)
        {
            CPLValueLogical v = new CPLValueLogical(from.script);
            v.Set(from);
            return v;
        }


        /// <summary>
        /// Permet de convertir une valeur CPLValue en Logical.
        /// </summary>
        /// <param name="from">La valeur CPLValue que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur du résultat de la convertion.</returns>
        public static CPLValueLogical ToLogical(CPLValue from)
        {
            switch (from.ValueType)
            {
                case ECPLValueType.SIMPLE:
                    return ToLogical(from as CPLValueSimple);
                case ECPLValueType.MULTIPLE:
                    return ToLogical(from as CPLValueMultiple);
                case ECPLValueType.TEXT:
                    return ToLogical(from as CPLValueText);
                case ECPLValueType.QUANTITY:
                    return ToLogical(from as CPLValueQuantity);
                case ECPLValueType.LOGICAL:
                    return ToLogical(from as CPLValueLogical);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Convertir un Simple en un type qui nous est inconnu.
        /// </summary>
        /// <param name="type">Le type de valeur dans lequel effectuer la convertion.</param>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue ToType(ECPLValueType type, CPLValue from)
        {
            // Unknown target kinds give null; a NONE source reaches the per-type dispatch below
            // and also gives null.
            switch (type)
            {
                case ECPLValueType.SIMPLE:
                    return ToSimple(from);
                case ECPLValueType.MULTIPLE:
                    return ToMultiple(from);
                case ECPLValueType.TEXT:
                    return ToText(from);
                case ECPLValueType.QUANTITY:
                    return ToQuantity(from);
                case ECPLValueType.LOGICAL:
                    return ToLogical(from);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Convertir un Simple en Multiple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue SimpleToMultiple(CPLValue from)
        {
            return ToMultiple(from as CPLValueSimple);
        }

        /// <summary>
        /// Convertir un Simple en Text.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue SimpleToText(CPLValue from)
        {
            return ToText(from as CPLValueSimple);
        }

        /// <summary>
        /// Convertir un Simple en Quantity.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue SimpleToQuantity(CPLValue from)
        {
            return ToQuantity(from as CPLValueSimple);
        }

        /// <summary>
        /// Convertir un Simple en Logical.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue SimpleToLogical(CPLValue from)
        {
            return ToLogical(from as CPLValueSimple);
        }

        /// <summary>
        /// Convertir un Multiple en Simple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue MultipleToSimple(CPLValue from)
        {
            return ToSimple(from as CPLValueMultiple);
        }

        /// <summary>
        /// Convertir un Multiple en Text.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue MultipleToText(CPLValue from)
        {
            return ToText(from as CPLValueMultiple);
        }

        /// <summary>
        /// Convertir un Multiple en Quantity.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue MultipleToQuantity(CPLValue from)
        {
            return ToQuantity(from as CPLValueMultiple);
        }

        /// <summary>
        /// Convertir un Multiple en Logical.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue MultipleToLogical(CPLValue from)
        {
            return ToLogical(from as CPLValueMultiple);
        }

        /// <summary>
        /// Convertir un Text en Simple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue TextToSimple(CPLValue from)
        {
            return ToSimple(from as CPLValueText);
        }

        /// <summary>
        /// Convertir un Text en Multiple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue TextToMultiple(CPLValue from)
        {
            return ToMultiple(from as CPLValueText);
        }

        /// <summary>
        /// Convertir un Text en Quantity.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue TextToQuantity(CPLValue from)
        {
            return ToQuantity(from as CPLValueText);
        }

        /// <summary>
        /// Convertir un Text en Logical.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue TextToLogical(CPLValue from)
        {
            return ToLogical(from as CPLValueText);
        }

        /// <summary>
        /// Convertir un Quantity en Simple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue QuantityToSimple(CPLValue from)
        {
            return ToSimple(from as CPLValueQuantity);
        }

        /// <summary>
        /// Convertir un Quantity en Multiple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue QuantityToMultiple(CPLValue from)
        {
            return ToMultiple(from as CPLValueQuantity);
        }

        /// <summary>
        /// Convertir un Quantity en Text.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue QuantityToText(CPLValue from)
        {
            return ToText(from as CPLValueQuantity);
        }

        /// <summary>
        /// Convertir un Quantity en Logical.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue QuantityToLogical(CPLValue from)
        {
            return ToLogical(from as CPLValueQuantity);
        }

        /// <summary>
        /// Convertir un Logical en Simple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue LogicalToSimple(CPLValue from)
        {
            return ToSimple(from as CPLValueLogical);
        }

        /// <summary>
        /// Convertir un Logical en Multiple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue LogicalToMultiple(CPLValue from)
        {
            return ToMultiple(from as CPLValueLogical);
        }

        /// <summary>
        /// Convertir un Logical en Text.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue LogicalToText(CPLValue from)
        {
            return ToText(from as CPLValueLogical);
        }

        /// <summary>
        /// Convertir un Logical en Quantity.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue LogicalToQuantity(CPLValue from)
        {
            return ToQuantity(from as CPLValueLogical);
        }

        /// <summary>
        /// Convertir un NA en Simple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue NoneToSimple(CPLValue from)
        {
            // The same static instance is shared by every script, so setting anything on it is
            // visible everywhere.
            return NASimple;
        }

        /// <summary>
        /// Convertir un NA en Multiple.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue NoneToMultiple(CPLValue from)
        {
            return NAMultiple;
        }

        /// <summary>
        /// Convertir un NA en Text.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue NoneToText(CPLValue from)
        {
            return NAText;
        }

        /// <summary>
        /// Convertir un NA en Quantity.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue NoneToQuantity(CPLValue from)
        {
            return NAQuantity;
        }

        private static CPLValue NoneToLogical(CPLValue from)
        {
            return NALogical;
        }

        /// <summary>
        /// Convertir un X en X.
        /// </summary>
        /// <param name="from">La valeur que l'on souhaite convertir.</param>
        /// <returns>Une nouvelle valeur de résultat de la convertion.</returns>
        public static CPLValue ID(CPLValue from)
        {
            // No copy is made; ToSimple(CPLValueSimple) and the other same-kind overloads build a
            // fresh value through Set, but this path does not.
            return from;
        }

        /// <summary>
        /// Obtenir la delegate d'une convertion de from vers to.
        /// </summary>
        /// <param name="from">Le type de départ de la delegate.</param>
        /// <param name="to">Le type d'arrivée de la delegate.</param>
        /// <returns>La delegate de la convertion.</returns>
        public static TypeToType GetDelegate(ECPLValueType from, ECPLValueType to)
        {
            switch (from)
            {
                case ECPLValueType.SIMPLE:
                    switch (to)
                    {
                        case ECPLValueType.SIMPLE:
                            // Identity returns the same instance, so a caller writing into the
                            // result writes into the source value.
                            return CPLConvert.IDWrapper;
                        case ECPLValueType.MULTIPLE:
                            return CPLConvert.SimpleToMultipleWrapper;
                        case ECPLValueType.TEXT:
                            return CPLConvert.SimpleToTextWrapper;
                        case ECPLValueType.QUANTITY:
                            return CPLConvert.SimpleToQuantityWrapper;
                        case ECPLValueType.LOGICAL:
                            return CPLConvert.SimpleToLogicalWrapper;
                    }
                    break;
                case ECPLValueType.MULTIPLE:
                    switch (to)
                    {
                        case ECPLValueType.SIMPLE:
                            return CPLConvert.MultipleToSimpleWrapper;
                        case ECPLValueType.MULTIPLE:
                            return CPLConvert.IDWrapper;
                        case ECPLValueType.TEXT:
                            return CPLConvert.MultipleToTextWrapper;
                        case ECPLValueType.QUANTITY:
                            return CPLConvert.MultipleToQuantityWrapper;
                        case ECPLValueType.LOGICAL:
                            return CPLConvert.MultipleToLogicalWrapper;
                    }
                    break;
                case ECPLValueType.TEXT:
                    switch (to)
                    {
                        case ECPLValueType.SIMPLE:
                            return CPLConvert.TextToSimpleWrapper;
                        case ECPLValueType.MULTIPLE:
                            return CPLConvert.TextToMultipleWrapper;
                        case ECPLValueType.TEXT:
                            return CPLConvert.IDWrapper;
                        case ECPLValueType.QUANTITY:
                            return CPLConvert.TextToQuantityWrapper;
                        case ECPLValueType.LOGICAL:
                            return CPLConvert.TextToLogicalWrapper;
                    }
                    break;
                case ECPLValueType.QUANTITY:
                    switch (to)
                    {
                        case ECPLValueType.SIMPLE:
                            return CPLConvert.QuantityToSimpleWrapper;
                        case ECPLValueType.MULTIPLE:
                            return CPLConvert.QuantityToMultipleWrapper;
                        case ECPLValueType.TEXT:
                            return CPLConvert.QuantityToTextWrapper;
                        case ECPLValueType.QUANTITY:
                            return CPLConvert.IDWrapper;
                        case ECPLValueType.LOGICAL:
                            return CPLConvert.QuantityToLogicalWrapper;
                    }
                    break;
                case ECPLValueType.LOGICAL:
                    switch (to)
                    {
                        case ECPLValueType.SIMPLE:
                            return CPLConvert.LogicalToSimpleWrapper;
                        case ECPLValueType.MULTIPLE:
                            return CPLConvert.LogicalToMultipleWrapper;
                        case ECPLValueType.TEXT:
                            return CPLConvert.LogicalToTextWrapper;
                        case ECPLValueType.QUANTITY:
                            return CPLConvert.LogicalToQuantityWrapper;
                        case ECPLValueType.LOGICAL:
                            return CPLConvert.IDWrapper;
                    }
                    break;
                // NONE sources never look at the input: every target gets the shared static NA
                // object of that kind, so callers must not modify what they receive.
                case ECPLValueType.NONE:
                    switch (to)
                    {
                        case ECPLValueType.SIMPLE:
                            return CPLConvert.NoneToSimpleWrapper;
                        case ECPLValueType.MULTIPLE:
                            return CPLConvert.NoneToMultipleWrapper;
                        case ECPLValueType.TEXT:
                            return CPLConvert.NoneToTextWrapper;
                        case ECPLValueType.QUANTITY:
                            // NONE to QUANTITY returns the Quantity wrapper, so the caller
                            // receives NAQuantity.
                            return CPLConvert.NoneToQuantityWrapper;
                        case ECPLValueType.LOGICAL:
                            return CPLConvert.NoneToLogicalWrapper;
                    }
                    break;
            }

            // A source or target outside the handled kinds falls through to null; CPLConverter
            // stores that null and only fails when it invokes it during execution.
            return null;
        }

        /// <summary>
        /// Obtenir la valeur NA du type reçu en paramètre.
        /// </summary>
        /// <param name="type">Le type demandé.</param>
        /// <returns>Un objet de type <see cref="CPLValue"/> contenant la valeur NA.</returns>
        public static CPLValue DefautNA(ECPLValueType type)
        {
            // Returns the shared NA instances, not new objects.
            switch(type)
            {
                case ECPLValueType.SIMPLE:
                    return CPLConvert.NASimple;
                case ECPLValueType.MULTIPLE:
                    return CPLConvert.NAMultiple;
                case ECPLValueType.TEXT:
                    return CPLConvert.NAText;
                case ECPLValueType.QUANTITY:
                    return CPLConvert.NAQuantity;
                case ECPLValueType.LOGICAL:
                    return CPLConvert.NALogical;
                case ECPLValueType.NONE:
                    return CPLConvert.NANone;
                default:
                    return null;
            }
        }

        #endregion
    }
}
