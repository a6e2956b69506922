// Stand-in for the SimpleSQL plug-in: SimpleSQLManager hands its statements on to sqlite-net-pcl. The
// database file is the setting DatabaseFile (the DINO_DB environment variable, else dino.db); where the
// file is missing it is made from the project's SQL script, Resources/dino.sql.
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
    public class SimpleSQLManager : MonoBehaviour
    {
        public static string DatabaseFile = System.Environment.GetEnvironmentVariable("DINO_DB") ?? "dino.db";

        static SQLiteConnection Open()
        {
            bool make = !File.Exists(DatabaseFile);
            SQLiteConnection db = new SQLiteConnection(DatabaseFile);
            if (make)
                foreach (string statement in Resources.Load<TextAsset>("dino").text.Split(';'))
                    if (statement.Trim().Length > 0) db.Execute(statement);
            return db;
        }
        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            using (SQLiteConnection db = Open()) return db.Query<T>(sql, args);
        }
        public int Execute(string sql, params object[] args)
        {
            using (SQLiteConnection db = Open()) return db.Execute(sql, args);
        }
    }
}
