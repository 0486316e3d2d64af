using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Presentation;
using Sytaria.Presentation.Expressions;
using Xunit;

namespace Sytaria.Tests.Resources
{
    // The resources the code of Sytaria loads by name: the form resources its InitializeComponent reads,
    // the messages and the named string resources (fields map, logic operators, html templates).
    public class ResourceTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // InitializeComponent holds "ldtoken <its own type>" when it builds a (Component)ResourceManager(typeof(T)).
        static bool ReadsOwnResources(Type t)
        {
            MethodInfo m = t.GetMethod("InitializeComponent", Any, null, Type.EmptyTypes, null);
            byte[] il = m == null ? null : m.GetMethodBody().GetILAsByteArray();
            if (il == null) return false;
            byte[] token = BitConverter.GetBytes(t.MetadataToken);
            for (int i = 0; i + 4 < il.Length; i++)
                if (il[i] == 0xD0 && il[i + 1] == token[0] && il[i + 2] == token[1] && il[i + 3] == token[2] && il[i + 4] == token[3])
                    return true;
            return false;
        }

        [Fact]
        public void EveryFormAndControlBuildsFromItsResources()
        {
            Assembly sytaria = typeof(FMain).Assembly;
            List<Type> types = sytaria.GetTypes().Where(t => typeof(Control).IsAssignableFrom(t) && !t.IsAbstract && ReadsOwnResources(t)).ToList();
            Assert.True(types.Count > 30, "forms found: " + types.Count);
            List<string> failures = new List<string>();
            foreach (Type t in types)
            {
                try
                {
                    // Only InitializeComponent runs (the constructors want a study): the Windows Forms base
                    // constructor, then InitializeComponent of each class from the base down.
                    Control c = (Control)FormatterServices.GetUninitializedObject(t);
                    List<Type> chain = new List<Type>();
                    Type b = t;
                    for (; b.Assembly == sytaria; b = b.BaseType) chain.Insert(0, b);
                    b.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(c, null);
                    foreach (Type ct in chain)
                    {
                        MethodInfo init = ct.GetMethod("InitializeComponent", Any, null, Type.EmptyTypes, null);
                        if (init != null) init.Invoke(c, null);
                    }
                    c.CreateControl();
                    c.PerformLayout();
                    if (c is Form && (c.ClientSize.Width < 100 || c.ClientSize.Height < 50))
                        failures.Add(t.FullName + ": client size " + c.ClientSize);
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    failures.Add(t.FullName + ": " + e.GetType().Name + ": " + e.Message);
                }
            }
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        [Fact]
        public void MessagesFillInTheirValues()
        {
            Assert.Equal("Delete the variable Q1?", SDBMessages.GetMessage("Warning.DeleteVariableConfirmation", "Q1"));
            string duplicate = SDBMessages.GetMessage("SDBLabels.Error.DuplicateValue.Message", "LAB", "Yes", "3");
            Assert.Contains("LAB", duplicate);
            Assert.Contains("Yes", duplicate);
            Assert.Contains("3", duplicate);
            // an error of the study list: title and message looked up, values filled in
            SDBError error = new SDBError(1, "SDBLabels.Error.DuplicateValue.Title", "SDBLabels.Error.DuplicateValue.Message", new[] { "LAB", "No", "2" });
            Assert.StartsWith(SDBMessages.GetMessage("SDBLabels.Error.DuplicateValue.Title") + " ", error.ToString());
            Assert.Contains("\"No\"", error.ToString());
        }

        [Fact]
        public void NamedResourcesGiveWhatTheirReadersParse()
        {
            // header/footer fields: one per uid the factory knows
            Assert.Equal(16, SDBFieldsMap.instance.fields.Count);
            // logic operators: and, or, xor, except
            Assert.Equal(4, new SDBListViewComboBoxListLogicOperator().m_logicOper.Count);
            // html templates: the header takes the title
            StringWriter writer = new StringWriter();
            SDBHtmlGenerator.generator.Header(writer, "Table 1");
            SDBHtmlGenerator.generator.Footer(writer);
            Assert.Contains("<title>Table 1</title>", writer.ToString());
            Assert.Contains("</html>", writer.ToString());
        }
    }
}
