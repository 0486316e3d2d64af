/*
 * Configures the script's file writer from exactly two arguments. Each argument is evaluated and
 * turned into its text form, and the list goes to the script's SetFileWriter; the call yields no
 * value and cannot be read.
 */
using System.Collections;

namespace CPLLib
{
    /// <summary>
    /// Handle FSETWRITER function
    /// </summary>
    public class CPLFSetWriter : CPLFunction
    {
        public CPLFSetWriter(CPLScript script) : base(script)
        {
        }

        public override CPLExpression Parse(CPLTokenizer tokenizer)
        {
            // base.Parse ends by calling Build, so a wrong argument count is logged there; this
            // method returns this whatever that call yields.
            base.Parse(tokenizer);
            return this;
        }

        public override CPLExpression Build()
        {
            CPLExpression result = base.Build();
            // Exactly two arguments are needed; one or three logs INVALIDPARAMETERS and returns
            // null.
            if (m_args.Count != 2)
            {
                m_script.LogError(ECPLParserError.INVALIDPARAMETERS);
                return null;
            }
            else
            {
                return result;
            }
        }

        public override CPLValue Execute()
        {
            ArrayList values = new ArrayList();
            foreach (CPLExpression arg in m_args)
                values.Add(arg.Execute().ValueAsString);
            m_script.SetFileWriter(values);
            // Null result: the function acts only through the script.
            return null;
        }

        public override CPLValue Execute(int occurence)
        {
            throw new System.NotImplementedException("CPLSetWriter::Execute(int occurence)");
        }

        protected override bool ReadAllowed()
        {
            return false;
        }
    }
}
