/*
 * Loads the game's tables once, in Awake, into an in-memory SQLite database by running a SQL
 * script from StreamingAssets. It then answers queries as lists of rows keyed by column name. The
 * connection stays open until OnDestroy, because an in-memory database exists only while its
 * connection is open.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The game's tables, built in memory from StreamingAssets/GameData.sql.
/// </summary>
public class GameData : SingletonMonoBehaviour<GameData>
{
    private SqliteConnection _connection;

    protected override void Awake()
    {
        base.Awake();

        _connection = new SqliteConnection("Data Source=:memory:");
        _connection.Open();

        using (var command = _connection.CreateCommand())
        {
            command.CommandText = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "GameData.sql"));
            // ExecuteNonQuery runs every statement of the script in one call.
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// One Hashtable a row, from column name to value.
    /// </summary>
    public List<Hashtable> GetGameData(string sql)
    {
        List<Hashtable> rows = new List<Hashtable>();

        using (var command = _connection.CreateCommand())
        {
            command.CommandText = sql;
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    Hashtable row = new Hashtable();
                    for (int i = 0; i < reader.FieldCount; ++i)
                        row[reader.GetName(i)] = reader.GetValue(i);
                    rows.Add(row);
                }
            }
        }
        return rows;
    }

    protected override void OnDestroy()
    {
        _connection.Dispose();
        base.OnDestroy();
    }
}
