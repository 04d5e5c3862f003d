/*
 * Drives a real Form1 through its buttons and checks its labels and the emap.xml it writes from
 * fixture .mdb files. xUnit builds a new instance for each test, so each test gets its own shown
 * form and temp directory, and Dispose removes both. A test picks a database with Choose, whose
 * timer answers button2's file dialog, before it clicks button1.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace EmapConverter.Tests
{
    // One class, so the UI tests run one after another on one thread.
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps each test's directory apart from the others.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Form1 _form = new Form1();

        public Form1Tests()
        {
            Directory.CreateDirectory(_dir);
            // The form must be visible, because Choose takes the first visible form other than
            // this one as the dialog.
            _form.Show();
        }

        public void Dispose()
        {
            _form.Dispose();
            // The recursive delete also removes the copied fixtures and any emap.xml written
            // beside them.
            Directory.Delete(_dir, true);
        }

        // Answers the file dialog that button2 opens: the file name and Open, or Cancel when path is null.
        private void Choose(string path)
        {
            // The timer is started before the click, so its 100 ms ticks can find the dialog once
            // it shows.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f != _form);
                if (dialog == null) return;
                // Stopping first keeps a later tick from acting on the same dialog twice.
                timer.Stop();
                try
                {
                    if (path != null)
                        dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == (path == null ? "Cancel" : "Open")).PerformClick();
                }
                catch
                {
                    // Closing the dialog on any failure lets the click return, so the test fails
                    // at its asserts and does not hang.
                    dialog.Close();
                }
            };
            timer.Start();
            ((Button)_form.Controls["button2"]).PerformClick();
        }

        private string CopyFixture(string name)
        {
            string path = Path.Combine(_dir, name);
            // The relative name is read from the working directory, and File.Copy throws if the
            // target already exists.
            File.Copy(name, path);
            return path;
        }

        private XElement[] Rows(XDocument doc, string table)
        {
            // Only direct children of the root with this name are counted, one per row.
            return doc.Root.Elements(table).ToArray();
        }

        [Fact]
        public void StartShowsWindowWithNoDatabase()
        {
            Assert.Equal("Emap konverter", _form.Text);
            Assert.Equal("Vælg eksisterende database (*.mdb)", _form.Controls["button2"].Text);
            Assert.Equal("Ingen DB Valgt", _form.Controls["label1"].Text);
            Assert.Equal("Konverter data", _form.Controls["button1"].Text);
            Assert.False(_form.Controls["button1"].Enabled);
            Assert.Equal("", _form.Controls["textBox1"].Text);
            Assert.False(_form.Controls["textBox1"].Enabled);
        }

        [Fact]
        public void ChoosingDatabaseShowsPathAndEnablesConvert_CancelChangesNothing()
        {
            string mdb = CopyFixture("emap.mdb");
            // A cancelled dialog must leave the start state unchanged.
            Choose(null);
            Assert.Equal("Ingen DB Valgt", _form.Controls["label1"].Text);
            Assert.False(_form.Controls["button1"].Enabled);

            Choose(mdb);
            Assert.Equal(mdb, _form.Controls["label1"].Text);
            Assert.True(_form.Controls["button1"].Enabled);
        }

        [Fact]
        public void ConvertWritesAllFiveTablesIntoEmapXml_ReplacingOldFile()
        {
            string xml = Path.Combine(_dir, "emap.xml");
            // The stale text would not load as XML, so XDocument.Load only succeeds if the file
            // was replaced.
            File.WriteAllText(xml, "old");
            Choose(CopyFixture("emap.mdb"));
            ((Button)_form.Controls["button1"]).PerformClick();

            // The expected message ends with a trailing space.
            Assert.Equal("Filen " + xml + " er nu klar til import i EmapCore ", _form.Controls["textBox1"].Text);
            XDocument doc = XDocument.Load(xml);
            Assert.Equal(3, Rows(doc, "config").Length);
            Assert.Equal(4, Rows(doc, "data").Length);
            Assert.Equal(3, Rows(doc, "MidiOneTouch").Length);
            Assert.Equal(3, Rows(doc, "set_navne").Length);
            Assert.Equal(3, Rows(doc, "set_ops").Length);
            Assert.Equal("Dansk (æøå ÆØÅ)", (string)Rows(doc, "config")[2].Element("Vaerdi"));
            // The test expects this config row to have no Opdateret element.
            Assert.Null(Rows(doc, "config")[2].Element("Opdateret"));
            Assert.Equal("Æblerød", (string)Rows(doc, "set_navne")[0].Element("Navn"));
        }

        [Fact]
        public void ConvertWithEmptyDataTableKeepsOtherTablesUnderTheirNames()
        {
            Choose(CopyFixture("empty_data.mdb"));
            ((Button)_form.Controls["button1"]).PerformClick();

            XDocument doc = XDocument.Load(Path.Combine(_dir, "emap.xml"));
            // Distinct keeps the first-seen order, so this also checks the table order and that
            // the empty data table adds no elements.
            Assert.Equal(new[] { "config", "MidiOneTouch", "set_navne", "set_ops" }, doc.Root.Elements().Select(e => e.Name.LocalName).Distinct());
            Assert.Equal(3, Rows(doc, "config").Length);
            Assert.Equal("Scene 1", (string)Rows(doc, "MidiOneTouch")[0].Element("Label"));
            Assert.Equal(3, Rows(doc, "set_navne").Length);
            Assert.Equal(3, Rows(doc, "set_ops").Length);
        }
    }
}
