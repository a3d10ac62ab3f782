// Stands in for SQLite for Unity's SQLiteDB and SQLiteQuery, written over Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
    internal SqliteConnection _connection;

    public void Open(string path)
    {
        _connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
        _connection.Open();
    }

    public void Close()
    {
        _connection.Close();
    }
}

/// <summary>
/// The query runs at the first Step(); the getters read the current row by column name, NULL giving
/// null or 0.
/// </summary>
public class SQLiteQuery
{
    readonly SqliteCommand _command;
    SqliteDataReader _reader;

    public SQLiteQuery(SQLiteDB db, string query)
    {
        _command = db._connection.CreateCommand();
        _command.CommandText = query;
    }

    public bool Step()
    {
        if (_reader == null)
        {
            _reader = _command.ExecuteReader();
        }

        return _reader.Read();
    }

    public string GetString(string column)
    {
        int index = _reader.GetOrdinal(column);
        return _reader.IsDBNull(index) ? null : _reader.GetString(index);
    }

    public int GetInteger(string column)
    {
        int index = _reader.GetOrdinal(column);
        return _reader.IsDBNull(index) ? 0 : _reader.GetInt32(index);
    }

    public double GetDouble(string column)
    {
        int index = _reader.GetOrdinal(column);
        return _reader.IsDBNull(index) ? 0 : _reader.GetDouble(index);
    }

    public void Release()
    {
        _reader?.Dispose();
        _command.Dispose();
    }
}
