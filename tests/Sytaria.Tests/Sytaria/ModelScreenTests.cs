/*
 * Opens screens of the frequency, Rescut, table page model, rectification and models code and
 * checks their layout, column headings, closing and item heights, and how a model's rows are
 * renumbered on Duplicate. The forms' private controls are read through Field, which looks up an
 * instance field by name along the base type chain. Each test builds its own small study where the
 * form needs one.
 */
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Sytaria.FrequencyTable;
using Sytaria.Rescut;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // Screens of the models, frequency and Rescut parts as the program opens them.
    public class ModelScreenTests
    {
        /// <summary>
        /// GetField does not return private fields declared on base types, so each type up to
        /// object is asked in turn. Returns default when no type has the field; the cast throws if
        /// the field holds another type.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            for (System.Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            return default(T);
        }

        [Fact]
        public void FrequencyTableViewerHeadsItsValueAndCountColumns()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            // The study must pass Check; the errors joined with spaces are the failure message.
            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            SDBVariableFrequencyTable sex = new SDBVariableFrequencyTable(study.GetVariable("SEX"));
            // The table is computed before the viewer opens it.
            new SDBFrequencyTableBuilder(study, new ArrayList { sex }).Execute();
            using (FFrequencyTableViewer viewer = new FFrequencyTableViewer(new ArrayList { sex }))
            {
                viewer.Show(); // Load selects the first table and builds its columns
                ListView list = Field<ListView>(viewer, "listViewFrequencyTable");
                Assert.Equal(2, list.Columns.Count);
                Assert.Equal("Value", list.Columns[0].Text);
                Assert.Equal("Count", list.Columns[1].Text);
                viewer.Close();
            }
        }

        [Fact]
        public void RescutSimulationRequestKeepsItsButtonsInsideTheDialog()
        {
            // The constructor moves Run, OK and Cancel down by the form's height less 150.
            using (FNewUpdateRescutModelSimulationRequestDlgImpl dlg = new FNewUpdateRescutModelSimulationRequestDlgImpl())
            {
                // The targets list is the control the buttons must stay below.
                Control list = Field<Control>(dlg, "sdbListViewTargets");
                foreach (string name in new[] { "buttonRun", "buttonOK", "buttonCancel" })
                {
                    Button b = Field<Button>(dlg, name);
                    // Each button must end inside the client area and start below the targets
                    // list.
                    Assert.True(b.Bottom <= dlg.ClientSize.Height, name + " ends at " + b.Bottom + " in " + dlg.ClientSize);
                    Assert.True(b.Top >= list.Bottom, name + " at " + b.Top + " over the targets list ending at " + list.Bottom);
                }
            }
        }

        [Fact]
        public void RescutBuildingRequestClosesOnTheFirstOk()
        {
            // Under Mono the OK button's close comes before its Click handler has validated.
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBRescutModelBuildingRequest request = new SDBRescutModelBuildingRequest(study);
            using (FNewUpdateRescutModelBuildingRequestDlgImpl dlg = new FNewUpdateRescutModelBuildingRequestDlgImpl(request))
            {
                // After 5 s it cancels the dialog, so a dialog that stays open ends with Cancel
                // and fails the assert instead of hanging.
                Timer giveUp = new Timer { Interval = 5000 };
                giveUp.Tick += (s, e) => { giveUp.Stop(); dlg.DialogResult = DialogResult.Cancel; };
                // OK is clicked once the dialog is shown, and the same Shown handler starts the 5
                // s limit.
                dlg.Shown += (s, e) => { giveUp.Start(); Field<Button>(dlg, "buttonOK").PerformClick(); };
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                giveUp.Dispose();
            }
        }

        [Fact]
        public void TablePageModelsAndRectificationListsDrawTheirItems()
        {
            // Under Mono a list whose item height is below the one it gives that font draws its items blank.
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            foreach (Form form in new Form[] { new Sytaria.Misc.FTablePageModelsManager(), new Sytaria.Rectification.FNewRectificationRequest(new Sytaria.Rectification.SDBRectificationRequest(study)) })
                using (form)
                    foreach (FieldInfo f in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                    {
                        // Fields that are not list controls are skipped.
                        ListControl list = f.GetValue(form) as ListControl;
                        if (list == null) continue;
                        // Each ListControl here must be a ComboBox or a ListBox; any other type
                        // fails the cast.
                        int itemHeight = list is ComboBox ? ((ComboBox)list).ItemHeight : ((ListBox)list).ItemHeight;
                        // A new control of the same kind with the same font gives the height that
                        // font needs; for example items of 13 px with a font needing 15 px fail.
                        int fontItemHeight = list is ComboBox ? new ComboBox { Font = list.Font }.ItemHeight : new ListBox { Font = list.Font }.ItemHeight;
                        Assert.True(itemHeight >= fontItemHeight, f.Name + ": items " + itemHeight + " px, " + fontItemHeight + " px for its font");
                    }
        }

        [Fact]
        public void DuplicatingAModelRowKeepsTheBasesOfTheRowsBelowOnTheirRows()
        {
            // Rows: 1 total, 2 total, 3 detail based on row 2; row 1 is duplicated as the models
            // editor's Duplicate does it.
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            Sytaria.Models.SDBModel model = new Sytaria.Models.SDBModel(study, 1, "Model");
            for (int i = 0; i < 3; i++)
                model.Items.Add(new Sytaria.Models.SDBModelItem(model));
            Sytaria.Models.SDBModelItem detail = (Sytaria.Models.SDBModelItem)model.Items[2];
            // Row 3 is a D item based on row 2.
            detail.option = Sytaria.Models.EModelItemOption.D;
            detail.lbase = 2;
            using (Form form = new Form())
            {
                Sytaria.Models.SDBListViewModelItems list = new Sytaria.Models.SDBListViewModelItems();
                form.Controls.Add(list);
                form.Show();
                list.model = model;
                list.Items[0].Selected = true;
                // Duplicating row 1 adds a row below it, so every row under it moves down one.
                list.Duplicate();
                form.Close();
            }
            Assert.Equal(4, model.Items.Count);
            Assert.Equal(4, detail.number);
            // The detail moves to row 4, and its base follows row 2 to row 3.
            Assert.Equal(3, detail.lbase);
        }
    }
}
