// Stand-in for the FileDb database engine, which is not served here: one table kept in its file
// (a DataTable written as XML), records numbered by an "ID" field, filters in DataTable's
// expression syntax.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace FileDbNs
{
    public class Record : Dictionary<string, object>
    {
    }

    public class Table : List<Record>
    {
    }

    public class FileDb
    {
        private const string IdField = "ID";

        private readonly string _fileName;
        private readonly DataTable _data = new DataTable("Record");

        public FileDb(string fileName, IDictionary<string, Type> fields)
        {
            _fileName = fileName;
            _data.Columns.Add(IdField, typeof(int));
            foreach (KeyValuePair<string, Type> field in fields)
            {
                _data.Columns.Add(field.Key, field.Value);
            }
            if (File.Exists(fileName))
            {
                _data.ReadXml(fileName);
            }
        }

        public int AddRecord(Record values)
        {
            DataRow row = _data.NewRow();
            row[IdField] = _data.Rows.Cast<DataRow>().Select(r => (int)r[IdField]).DefaultIfEmpty().Max() + 1;
            Fill(row, values);
            _data.Rows.Add(row);
            Write();
            return (int)row[IdField];
        }

        public void UpdateRecordById(int id, Record values)
        {
            foreach (DataRow row in RowsById(id))
            {
                Fill(row, values);
            }
            Write();
        }

        public void DeleteRecordById(int id)
        {
            foreach (DataRow row in RowsById(id))
            {
                _data.Rows.Remove(row);
            }
            Write();
        }

        public Record GetRecordById(int id)
        {
            return RowsById(id).Select(r => ToRecord(r, null)).FirstOrDefault();
        }

        public Table SelectRecords(string filter, string[] fields)
        {
            Table table = new Table();
            table.AddRange(_data.Select(filter).Select(r => ToRecord(r, fields)));
            return table;
        }

        private DataRow[] RowsById(int id)
        {
            return _data.Rows.Cast<DataRow>().Where(r => (int)r[IdField] == id).ToArray();
        }

        private void Fill(DataRow row, Record values)
        {
            foreach (KeyValuePair<string, object> value in values.Where(v => v.Key != IdField && _data.Columns.Contains(v.Key)))
            {
                row[value.Key] = value.Value ?? DBNull.Value;
            }
        }

        private Record ToRecord(DataRow row, string[] fields)
        {
            Record record = new Record();
            foreach (DataColumn column in _data.Columns)
            {
                if (fields == null || fields.Contains(column.ColumnName))
                {
                    record[column.ColumnName] = row.IsNull(column) ? null : row[column];
                }
            }
            return record;
        }

        private void Write()
        {
            _data.WriteXml(_fileName, XmlWriteMode.WriteSchema);
        }
    }
}
