/*
 * Lets the user pick an Access .mdb file and opens an OLE DB connection to it, then reads its
 * config, data, MidiOneTouch, set_navne and set_ops tables into one DataSet and writes it as
 * emap.xml beside the database. button2_Click sets the connection field declared in the designer
 * part, and GetData uses it, so exporting needs a chosen file first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace EmapConverter
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Stays null until a file is chosen; GetData writes its output into this path's folder.
        /// </summary>
        public string DbFullPath=null;

        private void Form1_Load(object sender, EventArgs e)
        {
            this.Text = "Emap konverter";
        }

        private void GetData()
        {
            DataSet ds = new DataSet();
            DataSet dsTemp = new DataSet();
            String strCmd;
            strCmd = "SELECT * FROM config";
            OleDbDataAdapter odda= new System.Data.OleDb.OleDbDataAdapter(strCmd, _oc);
            odda.Fill(dsTemp);
            dsTemp.Tables[0].TableName = "config";
            ds.Tables.Add(dsTemp.Tables[0].Clone());


             strCmd = "SELECT * FROM data";
            odda = new System.Data.OleDb.OleDbDataAdapter(strCmd, _oc);
            odda.Fill(dsTemp);
            // Fill without a table name fills a table called "Table", so renaming each result
            // makes the next query create a new table rather than add rows to the last one.
            dsTemp.Tables[dsTemp.Tables.Count -1].TableName = "data";
            strCmd = "SELECT * FROM MidiOneTouch";
            odda = new System.Data.OleDb.OleDbDataAdapter(strCmd, _oc);
            odda.Fill(dsTemp);
            dsTemp.Tables[dsTemp.Tables.Count - 1].TableName = "MidiOneTouch";
            
            
            strCmd = "SELECT * FROM set_navne";
            odda = new OleDbDataAdapter(strCmd, _oc);
            odda.Fill(dsTemp);
            dsTemp.Tables[dsTemp.Tables.Count - 1].TableName = "set_navne";
            strCmd = "SELECT * FROM set_ops";
            odda = new OleDbDataAdapter(strCmd, _oc);
            odda.Fill(dsTemp);
            dsTemp.Tables[dsTemp.Tables.Count - 1].TableName = "set_ops";

            
            string sPath = Path.GetDirectoryName(DbFullPath);
            // GetDirectoryName gives null for a root path, and then the tables are read but
            // nothing is written.
            if (sPath == null) return;
            string xmlpath = Path.Combine(sPath, "emap.xml");
            // Each row becomes an element named after its table name set above; an existing
            // emap.xml there is overwritten.
            dsTemp.WriteXml(xmlpath);
            textBox1.Text = "Filen " + xmlpath + " er nu klar til import i EmapCore ";

        }

        private void button1_Click(object sender, EventArgs e)
        {
            GetData();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Databse filer (*.mdb)|*.mdb";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                DbFullPath = openFileDialog1.FileName;
                label1.Text = DbFullPath;
                // The connection is opened once per chosen file and kept open for GetData; the
                // export button stays disabled until it succeeds.
                // The connection to an earlier file is released first.
                if (_oc != null) _oc.Dispose();
                _oc = new System.Data.OleDb.OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DbFullPath + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD;Jet OLEDB:SYSTEM Database=system.mdw");
                _oc.Open();
                button1.Enabled = true;
            }
        }

    }
}
