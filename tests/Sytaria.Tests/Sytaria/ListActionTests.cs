/*
 * Runs list and dialog actions of the study screens and checks what they leave in the study, each
 * test on a study of its own built by SmallStudy in a new folder. OnUi runs the body on its own
 * STA thread and passes back what it threw. Answer opens a modal dialog while a WinForms timer on
 * that same thread takes scripted steps, one per tick and only once the step before has returned
 * true. Dialogs and message boxes are found through Application.OpenForms, controls through the
 * recursive Find, and protected On… methods are called through Raise as window messages would call
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Export;
using Sytaria.FrequencyTable;
using Sytaria.Models;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // Actions in the study's lists and their dialogs, done as a user does them in Cotab: the
    // dialogs run modal and are answered step by step, as the user would answer them.
    public class ListActionTests
    {
        [Fact]
        public void NewModelWithATakenNumberStaysOpenUntilAFreeOneIsGiven()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            // Written on the UI thread and read only after OnUi has joined that thread, so the
            // asserts see the final values.
            bool stayedOpen = false;
            DialogResult result = DialogResult.None;
            OnUi(() =>
            {
                FNewModelDlg dlg = new FNewModelDlg(study);
                TextBox number = Find<TextBox>(dlg, "textBoxModelNumber");
                // Step one waits for the dialog, enters the taken number 001 and clicks OK. Step
                // two is retried on each tick until the refusal's message box can be closed. Step
                // three records that the dialog is still visible, enters 002 and clicks OK again,
                // which ends Display with OK.
                result = Answer(dlg.Display,
                    () => dlg.Visible && Click(dlg, (Button)dlg.AcceptButton, () => number.Text = "001"),
                    () => CloseMessageBox(),
                    () => Click(dlg, (Button)dlg.AcceptButton, () => { stayedOpen = dlg.Visible; number.Text = "002"; }));
            });
            Assert.True(stayedOpen);
            Assert.Equal(DialogResult.OK, result);
            Assert.NotNull(study.GetModel(2));
        }

        [Fact]
        public void OptionChosenInTheModelItemListIsKeptAndSaved()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            OnUi(() => WithModelItems(study, items =>
            {
                // Insert gives a T item; its Option list is opened, Down Down gives D, Enter takes it.
                items.AddItem();
                // Column 1 is the Option column, whose editor opens the drop-down list found just
                // below.
                items.SetSelectedColumn(1);
                items.OpenEditor();
                // The list is a sibling of the items list, not a child, so it is looked for among
                // the parent's controls; Single fails unless exactly one is visible.
                ListBox options = items.Parent.Controls.OfType<SDBListViewComboBoxList>().Single(l => l.Visible);
                // Moving the index by 2 stands for the two Down presses.
                options.SelectedIndex += 2;
                // Row 1 is the item just added, after the study's one item at row 0; Enter makes
                // the editor commit the chosen option.
                items.GetEditor(1, 1).ProcessKey(Keys.Enter);
            }));
            Assert.True(study.Save());
            // Loading a fresh study from the saved file shows the option reached the file, not
            // only the object in memory.
            SDBStudy saved = new SDBStudy();
            Assert.True(saved.Load(SDBStudy.FileName(dir, 1)));
            Assert.Equal(EModelItemOption.D, ((SDBModelItem)saved.GetModel(1).Items[1]).option);
        }

        [Fact]
        public void StudyImportOnAListThatDoesNotImportDoesNothing()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            OnUi(() => WithModelItems(study, items =>
            {
                items.Import();
                // The model list still holds only its one item.
                Assert.Equal(1, items.Items.Count);
            }));
        }

        [Fact]
        public void DoubleClickBelowTheFilterChoicesTakesTheLastOne()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            List<string> shown = null;
            OnUi(() =>
            {
                using (FFrequencyTable form = new FFrequencyTable(study))
                {
                    form.Show();
                    Application.DoEvents();
                    SDBListViewVariableChooser list = Find<SDBListViewVariableChooser>(form, null);
                    list.ColumnClicked(1); // the names' first letters: A, R, S
                    ListBox choices = list.Controls.OfType<ListBox>().Single(l => l.Visible);
                    // The mouse goes down 2 px above the bottom of the choices list, below its
                    // last entry, so the click hits no item.
                    Raise(choices, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, choices.ClientSize.Height - 2, 0));
                    Raise(choices, "OnDoubleClick", EventArgs.Empty);
                    // Each row's Tag is a wrapper whose data is the SDBVariable shown on that row.
                    shown = list.Items.Cast<ListViewItem>().Select(i => ((SDBVariable)((SDBListViewItemWrapper)i.Tag).data).name).ToList();
                }
            });
            // Only SEX is left, so the filter took S, the last of the three choices.
            Assert.Equal(new[] { "SEX" }, shown);
        }

        [Fact]
        public void ReplaceChangesTheTitleOfAVariable()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            OnUi(() => WithVariables(study, list =>
            {
                // The column is found by its header text, so a change in column order does not
                // move it.
                int title = list.Columns.Cast<ColumnHeader>().First(c => c.Text == "Title").Index;
                // Exactly one match of REGION, as part of a title, must be found before Replace
                // can act on it.
                Assert.Equal(1, list.FindMatches(false, "REGION", title, "", global::SDBListView.SDBListView.MATCH_PART));
                Assert.True(list.Replace(title, "Area"));
            }));
            // Checked on the study's variable, so the change went past the list into the model.
            Assert.Equal("Area", study.GetVariable("REGION").title);
        }

        // The variables' menu, opened on empty space or on a read-only variable, still offers Link
        // and References when opened next on an ordinary variable.
        [Fact]
        public void VariablesMenuOffersLinkAndReferencesAfterEmptySpaceOrReadOnly()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            // The read-only variable is the case that comes between the two popups of REGION.
            study.GetVariable("SEX").IsReadOnly = true;
            bool link = false, references = false;
            OnUi(() => WithVariables(study, list =>
            {
                // Clears the selection, selects the named variable's row (none for empty space),
                // sets the column, and raises OnPopup as a right click would.
                Action<int, string> popup = (column, name) =>
                {
                    list.SelectedIndices.Clear();
                    if (name != null)
                        list.Items[list.FindObject(study.GetVariable(name))].Selected = true;
                    list.selectedColumn = column;
                    Raise(list.ContextMenu, "OnPopup", EventArgs.Empty);
                };
                // Column -1 with nothing selected stands for empty space.
                popup(-1, null);
                popup(0, "REGION");
                // Index 11 is Link; the indices are positions, so items added to the menu shift
                // them.
                link = list.ContextMenu.MenuItems[11].Visible;
                popup(0, "SEX");
                popup(0, "REGION");
                // Index 17 is References, read after the menu was built for read-only SEX.
                references = list.ContextMenu.MenuItems[17].Visible;
            }));
            Assert.True(link);
            Assert.True(references);
        }

        [Fact]
        public void NewFormatCanGetItsFirstLabelAfterAnotherFormatWasEdited()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            // CITY is given no label set, so clicking its Format cell opens the chooser first.
            SmallStudy.Input(study, "CITY", EVariableType.SIMPLE, "F = (5)");
            bool canAdd = false;
            OnUi(() => WithVariables(study, list =>
            {
                // SEX's format edited with its Label column selected, then left.
                ClickFormat(list, "SEX", () => FormatsDialog(f => { Find<global::SDBListView.SDBListView>(f, null).selectedColumn = 2; return true; }));
                // CITY's chooser names a new set CITYF; its formats dialog then builds its menu,
                // and index 4 must be offered.
                ClickFormat(list, "CITY", () => NewFormat("CITYF"), () => FormatsDialog(f =>
                {
                    ContextMenu menu = Find<global::SDBListView.SDBListView>(f, null).ContextMenu;
                    Raise(menu, "OnPopup", EventArgs.Empty);
                    canAdd = menu.MenuItems[4].Visible; // Labels add
                    return true;
                }));
            }));
            Assert.True(canAdd);
        }

        [Fact]
        public void CancelledNewFormatIsNoLongerNamedByItsVariable()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SmallStudy.Input(study, "CITY", EVariableType.SIMPLE, "F = (5)");
            OnUi(() => WithVariables(study, list =>
                ClickFormat(list, "CITY", () => NewFormat("CITYF"), () => FormatsDialog(f => true))));
            // Cancelling the new set's dialog leaves neither the set nor its name on the variable.
            Assert.Null(study.GetLabels("CITYF"));
            Assert.Equal("", study.GetVariable("CITY").labels);
        }

        [Fact]
        public void LabelSetOfAnotherStudyIsImportedForAVariableWithoutOne()
        {
            string otherDir = SmallStudy.NewFolder();
            SDBStudy other = SmallStudy.Build(otherDir);
            SmallStudy.Input(other, "AREA", EVariableType.SIMPLE, "F = (4)");
            SmallStudy.Labels(other, "AREA", "1", "North", "2", "South", "3", "East");
            // The other study is saved in its own folder so the import dialog can load it from
            // there.
            Assert.True(other.Save());
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SmallStudy.Input(study, "CITY", EVariableType.SIMPLE, "F = (5)");
            // Steps: the chooser's radio for another study's set, then the import dialog with AREA
            // ticked, then Cancel in the formats dialog.
            OnUi(() => WithVariables(study, list => ClickFormat(list, "CITY",
                () => Chooser(c => c.Controls.OfType<RadioButton>().Single(r => r.Text == "Label set of another study").Checked = true),
                () => ImportLabels(otherDir, "AREA"),
                () => FormatsDialog(f => true))));
            // Cancel in the labels dialog keeps the imported set, as for an existing one.
            Assert.Equal("AREA", study.GetVariable("CITY").labels);
            // The labels come over in their order in the other study.
            Assert.Equal(new[] { "North", "South", "East" }, study.GetLabels("AREA").Cast<SDBLabel>().Select(l => l.label));
        }

        // Rename to a key or a name the study already has is refused; closing the dialog then with
        // its close box leaves no choice made.
        [Fact]
        public void RenameRefusedThenClosedIsNoRename()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            // Both start as RENAME, so the ADD asserts show that the dialogs reset the choice.
            FImportOverrideDlg.EAction labels = FImportOverrideDlg.EAction.RENAME, variable = labels;
            OnUi(() =>
            {
                FLabelsImportOverrideDlg labelsDlg = new FLabelsImportOverrideDlg(study, "SEX");
                RefuseRenameThenClose(labelsDlg);
                labels = labelsDlg.action;
                FVariableImportOrLinkOverrideDlg variableDlg = new FVariableImportOrLinkOverrideDlg(study.GetVariable("SEX"), "Import");
                RefuseRenameThenClose(variableDlg);
                variable = variableDlg.action;
            });
            Assert.Equal(FImportOverrideDlg.EAction.ADD, labels);
            Assert.Equal(FImportOverrideDlg.EAction.ADD, variable);
        }

        /// <summary>
        /// Opens the dialog modally; once visible it picks rename of the imported item and clicks
        /// OK. The refusal's message box is closed, then Close shuts the dialog as the close box
        /// does.
        /// </summary>
        static void RefuseRenameThenClose(Form dlg)
        {
            Answer(dlg.ShowDialog,
                () => dlg.Visible && Click(dlg, Find<Button>(dlg, "buttonOK"), () => Find<RadioButton>(dlg, "radioButtonRenameImported").Checked = true),
                () => CloseMessageBox(),
                () => { dlg.Close(); return true; });
        }

        [Fact]
        public void PastedLabelKeepsItsNumberAndDeletingItRemovesItsOwnLabel()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            int pastedNumber = 0;
            string[] left = null;
            OnUi(() => WithVariables(study, list => ClickFormat(list, "SEX", () => FormatsDialog(f =>
            {
                SDBListViewFormats labels = Find<SDBListViewFormats>(f, null);
                // Adds a third row to SEX's two labels, so row 2 exists to paste onto.
                labels.AddItem();
                labels.SelectedIndices.Clear();
                labels.Items[0].Selected = true;
                // Row 0 is copied with only it selected, then the selection moves to row 2 for the
                // paste.
                labels.Copy();
                labels.Items[0].Selected = false;
                labels.Items[2].Selected = true;
                labels.Paste();
                // The pasted label is read through the row's wrapper; the test expects number 3.
                SDBLabel pasted = (SDBLabel)labels.GetWrapper(2).data;
                pastedNumber = pasted.number;
                // DeleteItems acts on the selection, the pasted row, and must leave only SEX's own
                // labels 1 and 2 in the study.
                labels.DeleteItems();
                left = study.GetLabels("SEX").Cast<SDBLabel>().Select(l => l.number + " " + l.label).ToArray();
                return true;
            }))));
            Assert.Equal(3, pastedNumber);
            Assert.Equal(new[] { "1 Male", "2 Female" }, left);
        }

        [Fact]
        public void VariablesChosenThroughTheExportRequestVariableButtonAreAdded()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBExportRequest request = new SDBExportRequest(study);
            OnUi(() =>
            {
                using (FNewExportRequest form = new FNewExportRequest(request))
                {
                    form.Show();
                    Application.DoEvents();
                    Sytaria.Export.SDBListViewExportRequestVariables list = Find<Sytaria.Export.SDBListViewExportRequestVariables>(form, null);
                    // Insert adds row 0, whose Variable cell is clicked next.
                    list.Insert();
                    int x = 0, w = 0;
                    list.GetColumnSize(1, ref x, ref w);
                    System.Drawing.Rectangle row = list.GetItemRect(0);
                    // Mouse up 3 px inside the right end of column 1, halfway down row 0, which
                    // opens the variable chooser modally.
                    Answer(() => Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x + w - 3, row.Y + row.Height / 2, 0)),
                        () =>
                        {
                            // Returns false until the chooser shows, so the step is retried on the
                            // next tick.
                            FVariableChooser chooser = Application.OpenForms.OfType<FVariableChooser>().FirstOrDefault(c => c.Visible);
                            if (chooser == null)
                                return false;
                            ListView variables = Find<SDBListViewVariableChooser>(chooser, null);
                            // Items 0 and 2 of the chooser give SEX and REGION, in that order, as
                            // the final assert expects.
                            variables.Items[0].Selected = true;
                            variables.Items[2].Selected = true;
                            ((Button)chooser.AcceptButton).PerformClick();
                            return true;
                        });
                }
            });
            Assert.Equal(new[] { "SEX", "REGION" }, request.variables.Cast<SDBExportRequestVariable>().Select(v => v.name).ToArray());
        }

        // External tables: New adds a link; Cancel asks "Quit without saving the changes?". No keeps
        // the dialog open, Yes closes it; neither puts the new link into the study.
        [Fact]
        public void ExternalTablesCancelAsksFirstAndLeavesTheStudysLinks()
        {
            SDBImportLink link;
            SDBStudy study = StudyWithALink(out link);

            bool stayedOpen = false;
            OnUi(() =>
            {
                // The study is passed by ref; Assert.Same below checks that the study's first link
                // is still the original object.
                FExternalTablesDlg dlg = new FExternalTablesDlg(ref study);
                Button cancel = (Button)dlg.CancelButton;
                // Steps: New, then Cancel; No keeps the dialog; visibility is recorded and Cancel
                // clicked again; Yes closes it.
                Answer(dlg.ShowDialog,
                    () => dlg.Visible && Click(dlg, cancel, () => Find<Button>(dlg, "buttonNew").PerformClick()),
                    () => AnswerMessageBox("No"),
                    () => Click(dlg, cancel, () => stayedOpen = dlg.Visible),
                    () => AnswerMessageBox("Yes"));
            });
            Assert.True(stayedOpen);
            Assert.Single(study.ImportLinks);
            Assert.Same(link, study.ImportLinks[0]);
        }

        // Suppress on a link just made with New, which has no keys yet, answered Yes: the new link
        // goes, the study's own link stays.
        [Fact]
        public void ExternalTablesSuppressOfANewLinkRemovesOnlyIt()
        {
            SDBImportLink link;
            SDBStudy study = StudyWithALink(out link);

            int shown = 0;
            // An empty handler, so an exception from a click is dropped instead of showing the
            // thread exception dialog.
            ThreadExceptionEventHandler thrown = (sender, e) => { };
            OnUi(() =>
            {
                Application.ThreadException += thrown; // a click that throws leaves no modal report open
                FExternalTablesDlg dlg = new FExternalTablesDlg(ref study);
                // Steps: New, then Suppress on that new link; Yes confirms; the link count of the
                // combo box is recorded before OK.
                Answer(dlg.ShowDialog,
                    () => dlg.Visible && Click(dlg, Find<Button>(dlg, "buttonSuppress"), () => Find<Button>(dlg, "buttonNew").PerformClick()),
                    () => AnswerMessageBox("Yes"),
                    () => Click(dlg, (Button)dlg.AcceptButton, () => shown = Find<ComboBox>(dlg, "comboBoxImportLink").Items.Count),
                    // Only when OK refuses a link left without keys: close its message and leave as Cancel does.
                    () => CloseMessageBox() && Click(dlg, Find<Button>(dlg, "buttonCancel"), () => Find<Button>(dlg, "buttonCancel").Enabled = true),
                    () => CloseMessageBox());
            });
            Application.ThreadException -= thrown;
            // Only the study's own link is left in the combo box once the new one has been
            // suppressed.
            Assert.Equal(1, shown);
            Assert.Single(study.ImportLinks);
            Assert.Equal(link.File, ((SDBImportLink)study.ImportLinks[0]).File);
        }

        // New, then Suppress of that new link (Yes), then the study's CSV link picked in the list:
        // its keys editor can be used.
        [Fact]
        public void ExternalTablesCsvLinkPickedAfterANewLinkShowsItsKeysEditor()
        {
            SDBImportLink link;
            SDBStudy study = StudyWithALink(out link);
            // A second link, number 1, on the same file but with a CSV key on ID; LastLinkNumber
            // follows at 2.
            SDBImportLink csv = new SDBImportLink(study, 1);
            csv.File = link.File;
            csv.ExternalKeys.Add(new SDBExternalCsvKey(1, "ID"));
            study.ImportLinks.Add(csv);
            study.LastLinkNumber = 2;

            bool editable = false;
            OnUi(() =>
            {
                FExternalTablesDlg dlg = new FExternalTablesDlg(ref study);
                Control editor = Find<Control>(dlg, "sdbExternalCsvKeysEditor");
                Answer(dlg.ShowDialog,
                    () => dlg.Visible && Click(dlg, Find<Button>(dlg, "buttonSuppress"), () => Find<Button>(dlg, "buttonNew").PerformClick()),
                    () => AnswerMessageBox("Yes"),
                    () => Click(dlg, (Button)dlg.AcceptButton, () =>
                    {
                        // After the new link's suppression, index 1 of the combo box is the CSV
                        // link.
                        Find<ComboBox>(dlg, "comboBoxImportLink").SelectedIndex = 1;
                        // The keys editor counts as usable only when it is both enabled and
                        // visible.
                        editable = editor.Enabled && editor.Visible;
                    }));
            });
            Assert.True(editable);
        }

        // The small study with an ID variable and one standard link keyed on it.
        static SDBStudy StudyWithALink(out SDBImportLink link)
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            // The TEXT variable ID on columns 1 to 3 is what the link's key names.
            SmallStudy.Input(study, "ID", EVariableType.TEXT, "F = (1-3)");
            string file = System.IO.Path.Combine(dir, "ext.asc");
            // One data line, so the link's file exists on disk.
            System.IO.File.WriteAllText(file, "125X\n");
            link = new SDBImportLink(study, 0);
            link.File = file;
            link.ExternalKeys.Add(new SDBExternalStdKey(1, 3, "ID"));
            study.ImportLinks.Add(link);
            // The one link is number 0, so LastLinkNumber is 1.
            study.LastLinkNumber = 1;
            return study;
        }

        // Runs the body on a UI thread of its own and gives back what it threw.
        internal static void OnUi(Action body)
        {
            // Exceptions on the UI thread would not fail the test, so the body's exception is kept
            // and asserted on the test thread.
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            // A background thread, so a dialog that never closes cannot keep the process alive
            // once Join has timed out.
            ui.IsBackground = true;
            // WinForms needs an STA thread for its forms, modal loops and clipboard.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Waits at most 60 s for the body, and with it all its modal dialogs, to end.
            Assert.True(ui.Join(60000), "the dialog did not close");
            Assert.True(failure == null, Convert.ToString(failure));
        }

        // Runs the action (a modal dialog) while a timer takes the steps in turn, each when it
        // returns true.
        static T Answer<T>(Func<T> action, params Func<bool>[] steps)
        {
            int next = 0;
            // A WinForms timer ticks on this thread through whatever message loop is running,
            // including the loop of the modal dialog that action opens.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 150;
            timer.Tick += delegate
            {
                // A step that returns false is tried again 150 ms later; once every step has run,
                // the ticks do nothing.
                if (next < steps.Length && steps[next]())
                    next++;
            };
            timer.Start();
            // The timer is disposed when the action returns or throws; steps not yet taken are
            // dropped.
            try { return action(); }
            finally { timer.Dispose(); }
        }

        internal static void Answer(Action action, params Func<bool>[] steps)
        {
            // Wraps a void action so it can use the generic Answer; the 0 is discarded.
            Answer(() => { action(); return 0; }, steps);
        }

        // Clicks the button after the given changes, once the timer's tick is over (the click may
        // show a modal message).
        static bool Click(Form form, Button button, Action before)
        {
            before();
            // The click is queued with BeginInvoke and runs after this tick handler returns, so a
            // modal box it opens does not run inside the tick.
            form.BeginInvoke((MethodInvoker)button.PerformClick);
            // Returns true so Answer moves on to the next step.
            return true;
        }

        internal static bool CloseMessageBox()
        {
            return AnswerMessageBox(null);
        }

        // Answers the open message box with the button of that text (null: its first button).
        static bool AnswerMessageBox(string text)
        {
            // Only a message box that is a visible managed Form in OpenForms is found; while there
            // is none the result is false and the step is retried.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
            // With null text the box's first button is taken; otherwise the button whose text is
            // equal to it.
            Button button = box?.Controls.OfType<Button>().FirstOrDefault(b => text == null || b.Text == text);
            button?.PerformClick();
            return button != null;
        }

        static void WithModelItems(SDBStudy study, Action<SDBListViewModelItems> act)
        {
            // A plain 900×500 form hosts the editor, so its lists get handles and a layout.
            using (Form form = new Form())
            {
                SDBModelsEditor editor = new SDBModelsEditor();
                editor.Dock = DockStyle.Fill;
                form.ClientSize = new System.Drawing.Size(900, 500);
                form.Controls.Add(editor);
                form.Show();
                // Loads the study's models with model 1 as the current one; DoEvents then lets the
                // layout finish before the list is found.
                editor.LoadModels(study, study.GetModel(1));
                Application.DoEvents();
                SDBListViewModelItems items = Find<SDBListViewModelItems>(editor, null);
                items.model = study.GetModel(1);
                act(items);
            }
        }

        static void WithVariables(SDBStudy study, Action<SDBListViewVariables> act)
        {
            using (Form form = new Form())
            {
                SDBVariablesEditor editor = new SDBVariablesEditor();
                editor.Dock = DockStyle.Fill;
                form.ClientSize = new System.Drawing.Size(900, 500);
                form.Controls.Add(editor);
                form.Show();
                // As the workbook does for a study without levels.
                editor.HideLevels();
                // The study is set before Reload, which fills the list from it.
                editor.study = study;
                editor.Reload();
                Application.DoEvents();
                act(Find<SDBListViewVariables>(editor, null));
            }
        }

        // A click on the button of the variable's Format cell, the dialogs it opens answered.
        static void ClickFormat(SDBListViewVariables list, string name, params Func<bool>[] steps)
        {
            // Row and column are both looked up from the study and the header text rather than
            // fixed positions.
            int line = list.FindObject(list.study.GetVariable(name));
            int column = list.Columns.Cast<ColumnHeader>().First(c => c.Text == "Format").Index;
            int x = 0, w = 0;
            list.GetColumnSize(column, ref x, ref w);
            System.Drawing.Rectangle row = list.GetItemRect(line);
            // The cell editor is clicked 3 px inside the right end of the Format column, on row
            // line's top; its dialogs are answered by the steps.
            Answer(() => list.GetEditor(line, column).Click(x, w, x + w - 3, row.Y, line, column, list.GetWrapper(line)), steps);
        }

        // The chooser of a variable without format: a new label set of that name.
        static bool NewFormat(string name)
        {
            // The name goes into the chooser's first TextBox before OK.
            return Chooser(c => Find<TextBox>(c, null).Text = name);
        }

        // The chooser of a variable without format: the given choice, then OK.
        static bool Chooser(Action<FChooseVariableFormat> choose)
        {
            FChooseVariableFormat chooser = Application.OpenForms.OfType<FChooseVariableFormat>().FirstOrDefault(f => f.Visible);
            // False until the chooser is visible; the choice is made just before OK is clicked.
            return chooser != null && Click(chooser, (Button)chooser.AcceptButton, () => choose(chooser));
        }

        // The label set import: the study of the folder, the set of that name ticked, then OK.
        static bool ImportLabels(string folder, string name)
        {
            FImportLabelsDlg dlg = Application.OpenForms.OfType<FImportLabelsDlg>().FirstOrDefault(f => f.Visible);
            if (dlg == null)
                return false;
            SDBDirectoryStudiesList studies = Find<SDBDirectoryStudiesList>(dlg, null);
            // The folder's studies are loaded and the first is selected, which fills the label
            // sets list.
            studies.Load(folder);
            studies.Items[0].Selected = true;
            ListView sets = Find<ListView>(dlg, "listViewItems");
            // The set is matched on its second column; Single fails unless exactly one row has
            // that name.
            return Click(dlg, (Button)dlg.AcceptButton, () => sets.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == name).Checked = true);
        }

        // The formats dialog: the given act, then Cancel.
        static bool FormatsDialog(Func<Form, bool> act)
        {
            FFormatsDlg dlg = Application.OpenForms.OfType<FFormatsDlg>().FirstOrDefault(f => f.Visible);
            // False while the dialog is not shown or the act asks to wait, so the step is retried.
            if (dlg == null || !act(dlg))
                return false;
            ((Button)dlg.CancelButton).PerformClick();
            return true;
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            // Depth first, in Controls order: a control is checked before its children, and the
            // first match is returned.
            foreach (Control c in root.Controls)
            {
                // A null name matches any name; null is returned when nothing matches.
                if (c is T && (name == null || c.Name == name))
                    return (T)c;
                T inner = Find<T>(c, name);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        // Raises a protected event method, as the window's own message would.
        static bool Raise(object target, string method, EventArgs args)
        {
            MethodInfo m = null;
            // Walks up from the runtime type; DeclaredOnly with the exact runtime type of args
            // finds the nearest declaration taking that argument type.
            for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly, null, new[] { args.GetType() }, null);
            // If no type declares the method, m is still null when Invoke is called.
            m.Invoke(target, new object[] { args });
            return true;
        }
    }
}
