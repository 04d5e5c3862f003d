// Stand-in for Microsoft's Jet OLE DB provider, which exists only on Windows (Mono's OleDb throws
// NotImplementedException). It reads the .mdb with Debian's mdbtools (mdb-export) and has only the
// members that Form1 calls. The password and system.mdw in the connection string are not checked.
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly string DataSource;

        public OleDbConnection(string connectionString)
        {
            DataSource = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        public void Open()
        {
            if (!File.Exists(DataSource)) throw new FileNotFoundException("Could not find file '" + DataSource + "'.", DataSource);
        }

        // mdb-export opens the file only while a Fill runs, so nothing is held open here.
        public void Dispose()
        {
        }
    }

    public class OleDbDataAdapter
    {
        private readonly string _table;
        private readonly OleDbConnection _connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _table = Regex.Match(selectCommandText, @"FROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            _connection = selectConnection;
        }

        // Fills the DataSet's table "Table", adding it when there is none, with every row of the table
        // named after FROM; all columns are strings and an empty unquoted field is DBNull.
        public int Fill(DataSet dataSet)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mdb-export", "\"" + _connection.DataSource + "\" \"" + _table + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            string csv;
            using (Process p = Process.Start(psi))
            {
                csv = p.StandardOutput.ReadToEnd();
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(error.Trim());
            }
            List<List<object>> rows = Parse(csv);
            DataTable table = dataSet.Tables["Table"] ?? dataSet.Tables.Add("Table");
            foreach (string name in rows[0])
                if (!table.Columns.Contains(name)) table.Columns.Add(name);
            for (int i = 1; i < rows.Count; i++)
            {
                DataRow row = table.NewRow();
                for (int j = 0; j < rows[0].Count; j++) row[(string)rows[0][j]] = rows[i][j];
                table.Rows.Add(row);
            }
            return rows.Count - 1;
        }

        // mdb-export's CSV: quoted fields may hold commas, doubled quotes and line breaks.
        private static List<List<object>> Parse(string csv)
        {
            if (!csv.EndsWith("\n")) csv += "\n";
            List<List<object>> rows = new List<List<object>>();
            List<object> row = new List<object>();
            StringBuilder field = new StringBuilder();
            bool quoted = false, inQuotes = false;
            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];
                if (inQuotes)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < csv.Length && csv[i + 1] == '"') field.Append(csv[++i]);
                    else inQuotes = false;
                }
                else if (c == '"') inQuotes = quoted = true;
                else if (c == ',' || c == '\n')
                {
                    row.Add(quoted || field.Length > 0 ? (object)field.ToString() : DBNull.Value);
                    field.Clear();
                    quoted = false;
                    if (c == '\n')
                    {
                        rows.Add(row);
                        row = new List<object>();
                    }
                }
                else if (c != '\r') field.Append(c);
            }
            return rows;
        }
    }
}
