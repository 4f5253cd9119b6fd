/*
 * Stores rows in memory as named-column dictionaries, with column names set first and each row's
 * values matched to them by position.
 */
using System;
using System.Collections.Generic;

public class DataTable
{
    public DataTable()
    {
        Columns = new List<string>();
        Rows = new List<DataRow>();
    }

    /// <summary>
    /// A list of column names
    /// </summary>
    public List<string> Columns { get; set; }

    /// <summary>
    /// A list of rows. Each row has a list of values
    /// </summary>
    public List<DataRow> Rows { get; set; }

    public DataRow this[int row]
    {
        // Rows is a plain list, so an index below 0 or past the last row throws.
        get { return Rows[row]; }
    }

    /// <summary>
    /// Adds a row to the table.
    /// </summary>
    /// <param name="values"></param>
    public void AddRow(object[] values)
    {
        // A value count that differs from the column count throws. If Columns holds a name twice,
        // the later value overwrites the earlier one in the row.
        if (values.Length != this.Columns.Count)
        {
            throw new IndexOutOfRangeException("The number of values in the row must match the number of column");
        }
        DataRow dictionary = new DataRow();
        for (int i = 0; i < values.Length; i++)
        {
            dictionary[this.Columns[i]] = values[i];
        }
        Rows.Add(dictionary);
    }
}
