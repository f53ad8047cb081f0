using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using LanraTro.Config;
using LanraTroWeb.Forms;
using Mailmerge4Act.Merge;
using Mailmerge4Act.Plugin;
using Mailmerge4Act.Plugin.Forms;
using MimeKit;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The template editor ("Create / Edit LanraTro Templates"): open, merge field, save, save as, paste HTML, close.</summary>
    public class TemplateEditorTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(TestEnv.Root, Guid.NewGuid().ToString("N"))).FullName;
        readonly string template;

        public TemplateEditorTests()
        {
            TestEnv.Init();
            template = Path.Combine(dir, "Welcome.doc");
            File.WriteAllText(template, @"{\rtf1\ansi Dear }");
        }

        public void Dispose() => Dialogs.Answer(DialogResult.Yes, () => Application.OpenForms.OfType<TemplateEditorForm>().ToList().ForEach(f => f.Close()));

        /// <summary>Answers a file dialog (a form under Mono) as a person does: types the file name and clicks Open / Save.</summary>
        static Func<Form, DialogResult> Choose(string file) => f =>
        {
            var dialog = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            T Field<T>(string name) => (T)typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".recently-used")); // Mono corrupts it once full
            Field<ComboBox>("fileNameComboBox").Text = file;
            Field<Button>("openSaveButton").PerformClick();
            return DialogResult.OK;
        };

        TemplateEditorForm Show(Action show)
        {
            Dialogs.Answer(Choose(template), () => { show(); Application.DoEvents(); });
            return Application.OpenForms.OfType<TemplateEditorForm>().Last();
        }

        TemplateEditorForm Open()
        {
            var form = Show(() => new TemplateEditorForm(dir)
                { TablesAndFields = new Dictionary<string, List<string>> { ["Contact"] = new List<string> { "First Name", "Company" } } }.Show());
            Click(form, "Open", Choose(template));
            return form;
        }

        static RichEditControl Editor(Form form) => form.Controls.OfType<RichEditControl>().Single();

        static void InsertField(Form form, string field)
        {
            Editor(form).SelectionStart = Editor(form).TextLength;
            var fields = Application.OpenForms.OfType<InsertMergeFieldForm>().Last();
            var tree = fields.Controls.OfType<TreeView>().Single();
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>()).Single(n => n.Text == field);
            fields.Controls.OfType<Button>().Single().PerformClick();
        }

        static List<string> Click(TemplateEditorForm form, string caption, Func<Form, DialogResult> answer)
        {
            IEnumerable<ToolStripItem> All(ToolStripItemCollection items) => items.Cast<ToolStripItem>()
                .SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? All(m.DropDownItems) : new ToolStripItem[0]));
            return Dialogs.Answer(answer, () => All(form.Ribbon.Items).Single(i => i.Text == caption).PerformClick());
        }

        static string Text(string file)
        {
            var reader = new RichEditControl();
            reader.LoadDocumentTemplate(file, DocumentFormat.Doc);
            return reader.Text;
        }

        [Fact]
        public void OpenedTemplateWithInsertedFieldIsSavedAs()
        {
            var form = Open();
            InsertField(form, "First Name");
            var saved = Path.Combine(dir, "Copy.doc");

            Click(form, "Save As", Choose(saved));

            Assert.Equal("Dear «Contact.First Name»", Text(saved).Trim());
            Assert.Equal("Dear", Text(template).Trim());
        }

        [Fact]
        public void SaveWritesOverTheOpenedFileWithoutAskingAndCloseThenAsksNothing()
        {
            var form = Open();
            InsertField(form, "Company");

            Assert.Empty(Click(form, "Save", f => DialogResult.Cancel));
            Assert.Equal("Dear «Contact.Company»", Text(template).Trim());
            Assert.Empty(Dialogs.Answer(DialogResult.No, form.Close));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void PastedHtmlBecomesTheDocumentAndSaveAsksWhereToKeepIt()
        {
            var form = Open();

            Click(form, "Paste HTML", f => { ((HTMLInputForm)f).tbHTML.Text = "<p>Hello <b>World</b></p>"; return DialogResult.OK; });

            Assert.Equal("Hello World", Editor(form).Text.Trim());

            var saved = Path.Combine(dir, "Pasted.doc");
            Click(form, "Save", Choose(saved));
            Assert.Equal("Hello World", Text(saved).Trim());
        }

        [Fact]
        public void ClosingModifiedDocumentAsksAndStaysOpenOnNo()
        {
            var form = Open();
            InsertField(form, "First Name");

            var seen = Dialogs.Answer(DialogResult.No, form.Close);
            Assert.Equal("Northwind - Email Manager: Are you sure you want to close without saving", seen.Single());
            Assert.False(form.IsDisposed);
            Dialogs.Answer(DialogResult.Yes, form.Close);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void TemplateFromThePluginCommandIsWhatTheWizardsMergeFills()
        {
            var db = TestEnv.CopyOfSampleDatabase();
            var config = new ConfigurationItem { DefaultTemplateFolder = dir };
            TestEnv.ConnectToSampleDatabase(config, db);
            new ConfigurationManager().SaveConfig(config);
            var plugin = new OptinManager.ActPlugin.ActPlugin();
            plugin.OnActLogon();
            var form = Show(plugin.Commands["Create / Edit LanraTro Templates"]);
            InsertField(form, "First Name");
            Click(form, "Save", f => DialogResult.Cancel);

            var merge = new MailMergeHelper(ApiType.ActApi, plugin.Api, null);
            var betty = plugin.Api.GetContacts(0).First(c => c.FirstName == "Betty");
            var table = merge.CreateMergeTable(plugin.Api.GetContactByID(plugin.Api.CurrentUserID), betty, null, new Dictionary<string, string>());
            var merged = merge.PerformMailMergeWithFormat(template, table, DocumentFormat.Mht, "Merged_Email_{0}.mht", dir);

            Assert.Contains("Dear Betty", MimeMessage.Load(merged).HtmlBody);
        }
    }
}
