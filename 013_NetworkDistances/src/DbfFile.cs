/*
 * Reads a dBASE table fully into memory as rows of strings plus a column-name lookup, so callers
 * can fetch any cell by column name and row number. The constructor picks the loader by process
 * bitness: a 32-bit process reads through the Jet OLE DB provider, and a 64-bit one reads through
 * IODbfFile from HexSimDomain. Either loader sets the validity flag that IsValid reports, and a
 * load that fails leaves the flag false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using HexSimDomain; // interop stuff

namespace NetworkDistances
{
    class DbfFile
    {
        /// <summary>
        /// Maps each column name to the value GetColumnIndex returns. Load stores the descriptor
        /// position, and JetLoad stores the second field of the column's schema row. A repeated
        /// name makes Add throw, which the loaders' catch turns into an invalid load.
        /// </summary>
        private Dictionary<string, int> _columns;
        /// <summary>
        /// One list per record, with cells as text in column order.
        /// </summary>
        private List<List<string>> _data;

        private bool _valid;
        public DbfFile(string dbfFile)
        {
            _columns = new Dictionary<string, int>();
            _data = new List<List<string>>();

            // IntPtr.Size is 8 only in a 64-bit process, so the Jet 4.0 provider is used on the
            // other branch.
            if (IntPtr.Size != 8)
                JetLoad(dbfFile);
            else
                Load(dbfFile);
        }

        private void JetLoad(string dbfFile)
        {

            // Jet's dBASE driver takes the folder as its data source and treats each file in it as
            // a table.
            string connectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=dBASE IV;",
                Path.GetDirectoryName(dbfFile));
            // The table is named by the file's short name, and any ']' is doubled so it stays
            // inside the bracketed identifier.
            string sqlText = "SELECT * FROM [" + Interop.GetShortFileName(dbfFile).Replace("]", "]]") + "]";

            //// Build the table
            OleDbConnection connection = null;
            OleDbCommand command = null;
            try
            {
                connection = new OleDbConnection(connectionString);
                command = new OleDbCommand(sqlText, connection);
                connection.Open();
                OleDbDataReader reader = command.ExecuteReader();
                DataTable schema = reader.GetSchemaTable();

                foreach (DataRow dr in schema.Rows)
                {
                    string name = dr[0].ToString();
                    int size = (int)dr[1];
                    _columns.Add(name, size);
                }

                while (reader.Read())
                {
                    List<string> row = new List<string>();
                    for (int i = 0; i < _columns.Count; i++)
                    {
                        // Invariant culture writes numbers with a '.' decimal point, so the
                        // InvariantCulture parsing in DistanceMatrix reads them back.
                        row.Add(Convert.ToString(reader[i], System.Globalization.CultureInfo.InvariantCulture));
                    }
                    _data.Add(row);
                }
                reader.Close();
                connection.Close();

                _valid = true;
            }
            catch (Exception)
            {
                _valid = false;
            }
            finally
            {
                // Disposal runs whether or not reading failed, but the reader is closed only on
                // success.
                if (command != null)
                    command.Dispose();

                if (connection != null)
                    connection.Dispose();
            }
        }

        public void Load(String file)
        {

            try
            {
                IODbfFile dbf = new IODbfFile();
                dbf.OpenDbfFile(file, false);
                dbf.ReadHeader();

                // Just the attributes
                for (int i = 0; i < dbf.GetDescriptorCount(); i++)
                {
                    _columns.Add(dbf.GetDescriptor(i).GetName(), i);
                }

                // records
                int r = 0;
                // ReadRecord is called with increasing record numbers until it returns false.
                while (dbf.ReadRecord(r++))
                {
                    List<string> row = new List<string>();
                    for (int c = 0; c < dbf.GetColumns(); c++)
                    {
                        string col = dbf.GetColumn(c);
                        row.Add(col);
                    }
                    _data.Add(row);
                }
                dbf.CloseDbfFile();

                _valid = true;
            }
            catch (Exception)
            {
                _valid = false;
            }
        }

        public int RowCount
        {
            get { return _data.Count; }
        }

        public bool IsValid()
        {
            return _valid;
        }

        public int GetColumnIndex(string columnName)
        {
            if (!_columns.ContainsKey(columnName))
                return -1;

            return _columns[columnName];

        }

        public string GetData(string columnName, int row)
        {
            // An unknown column gives index -1, so the list indexer throws
            // ArgumentOutOfRangeException. Callers check GetColumnIndex first when a column is
            // optional.
            return _data[row][GetColumnIndex(columnName)];
        }

    }
}
