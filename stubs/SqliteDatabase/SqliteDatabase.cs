// Stand-in for the game's SQLite wrapper (SqliteDatabase), which is outside code that can't be had
// here. It hands on to the NuGet package Microsoft.Data.Sqlite. Only what the game calls: the
// constructor opens the named file in Application.streamingAssetsPath; ExecuteQuery returns the
// game's own DataTable, INTEGER as int, REAL as double, TEXT as string and NULL as null; a failing
// statement throws the game's SqliteException with SQLite's message.
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
    readonly string connectionString;

    public SqliteDatabase(string dbName)
    {
        string path = Path.Combine(Application.streamingAssetsPath, dbName);
        if (!File.Exists(path)) throw new SqliteException("Database file not found: " + path);
        connectionString = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadOnly }.ToString();
    }

    public DataTable ExecuteQuery(string query)
    {
        try
        {
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    using (var reader = command.ExecuteReader())
                    {
                        var table = new DataTable();
                        for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i));
                        while (reader.Read())
                        {
                            var values = new object[reader.FieldCount];
                            for (int i = 0; i < reader.FieldCount; i++) values[i] = Value(reader, i);
                            table.AddRow(values);
                        }
                        return table;
                    }
                }
            }
        }
        catch (Microsoft.Data.Sqlite.SqliteException e)
        {
            throw new SqliteException(e.Message);
        }
    }

    static object Value(SqliteDataReader reader, int i)
    {
        if (reader.IsDBNull(i)) return null;
        object v = reader.GetValue(i);
        if (v is long l) return (int)l;
        return v;
    }
}
