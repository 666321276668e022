using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ThermoMaster.Database.Operator
{
    /// <summary>
    /// SQLite access shared by the record and report stores: one connection, its open
    /// transaction, and statements whose values are bound to @p0, @p1...
    /// </summary>
    class SqliteOperator
    {
        private SqliteConnection mConnection;
        private SqliteTransaction mTransaction;

        /// <summary>
        /// Opens (or creates) the database file and runs the embedded schema script.
        /// </summary>
        public bool open(string path, string schemaResource)
        {
            // The program builds Windows paths; the native library takes the string as it is.
            if (Path.DirectorySeparatorChar != '\\')
            {
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            }
            try
            {
                mConnection = new SqliteConnection("Data Source=" + path);
                mConnection.Open();
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(schemaResource))
                using (StreamReader reader = new StreamReader(stream))
                {
                    execute(reader.ReadToEnd());
                }
            }
            catch (Exception)
            {
                close();
                return false;
            }
            return true;
        }

        // A second call finds no connection and does nothing.
        public void close()
        {
            if (mConnection != null)
            {
                mConnection.Dispose();
                mConnection = null;
            }
        }

        public DbTransaction beginTransaction()
        {
            mTransaction = mConnection.BeginTransaction();
            return mTransaction;
        }

        public void commit(DbTransaction transaction)
        {
            transaction.Commit();
            mTransaction = null;
        }

        public void rollback(DbTransaction transaction)
        {
            transaction.Rollback();
            mTransaction = null;
        }

        private SqliteCommand createCommand(string sql, object[] args)
        {
            SqliteCommand cmd = mConnection.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = mTransaction;
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return cmd;
        }

        // Returns the number of rows changed.
        public int execute(string sql, params object[] args)
        {
            using (SqliteCommand cmd = createCommand(sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        // First column of the first row; null when there is no row.
        public object queryScalar(string sql, params object[] args)
        {
            using (SqliteCommand cmd = createCommand(sql, args))
            {
                return cmd.ExecuteScalar();
            }
        }

        // One item per row, made by read.
        public List<T> query<T>(string sql, Func<DbDataReader, T> read, params object[] args)
        {
            List<T> list = new List<T>();
            using (SqliteCommand cmd = createCommand(sql, args))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    list.Add(read(reader));
                }
            }
            return list;
        }

        // The first row, or the type's default when there is none.
        public T queryOne<T>(string sql, Func<DbDataReader, T> read, params object[] args)
        {
            List<T> list = query(sql, read, args);
            return list.Count > 0 ? list[0] : default(T);
        }

        // Columns the service may leave NULL read as 0.
        public static int toInt(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }
    }
}
