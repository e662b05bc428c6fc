// Stand-in for the OLE DB provider for Oracle (System.Data.OleDb with MSDAORA), which Mono does
// not implement and which has no Oracle server here. Only the members SQLGeneration calls are
// present; each call is handed on to PostgreSQL through Npgsql, on this machine. User ID and
// Password of the connection string are the login, Data Source the database.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.OleDb {
    public sealed class OleDbConnection {
        private const string SavePointName = "oledb_statement";
        private NpgsqlConnection npgsql;

        public string ConnectionString { get; set; }

        public void Open() {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder();
            given.ConnectionString = ConnectionString;
            NpgsqlConnectionStringBuilder target = new NpgsqlConnectionStringBuilder();
            target.Host = "localhost";
            target.Username = Value(given, "User ID");
            target.Password = Value(given, "Password");
            target.Database = Value(given, "Data Source");
            npgsql = new NpgsqlConnection(target.ConnectionString);
            try {
                npgsql.Open();
            } catch (NpgsqlException e) {
                npgsql = null;
                throw new OleDbException(e);
            }
        }

        public void Close() {
            if (npgsql != null) {
                npgsql.Close();
                npgsql = null;
            }
        }

        public OleDbTransaction BeginTransaction() {
            return new OleDbTransaction(Session().BeginTransaction());
        }

        /// <summary>
        /// Runs one statement under a savepoint of the open transaction, so that a failing
        /// statement is undone alone and the transaction goes on, as on the Oracle server.
        /// </summary>
        internal T Run<T>(OleDbCommand command, Func<NpgsqlCommand, T> work) {
            NpgsqlTransaction transaction = command.Transaction == null ? null : command.Transaction.Npgsql;
            NpgsqlCommand statement = new NpgsqlCommand(command.CommandText, Session(), transaction);
            try {
                if (transaction != null) {
                    transaction.Save(SavePointName);
                }
                T result = work(statement);
                if (transaction != null) {
                    transaction.Release(SavePointName);
                }
                return result;
            } catch (NpgsqlException e) {
                if (transaction != null && npgsql.FullState == ConnectionState.Open) {
                    transaction.Rollback(SavePointName);
                }
                throw new OleDbException(e);
            } finally {
                statement.Dispose();
            }
        }

        private NpgsqlConnection Session() {
            if (npgsql == null) {
                throw new InvalidOperationException("接続が開かれていません");
            }
            return npgsql;
        }

        private static string Value(DbConnectionStringBuilder builder, string key) {
            object value;
            return builder.TryGetValue(key, out value) ? value.ToString() : "";
        }
    }

    public sealed class OleDbTransaction {
        internal NpgsqlTransaction Npgsql;

        internal OleDbTransaction(NpgsqlTransaction npgsql) {
            Npgsql = npgsql;
        }

        public void Commit() {
            Npgsql.Commit();
        }

        public void Rollback() {
            Npgsql.Rollback();
        }

        /// <summary>
        /// Commits and goes on in a new transaction under this same object, as the Oracle server
        /// commits by itself after DDL.
        /// </summary>
        internal void CommitAndGoOn() {
            NpgsqlConnection connection = Npgsql.Connection;
            Npgsql.Commit();
            Npgsql = connection.BeginTransaction();
        }
    }

    public sealed class OleDbCommand {
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public string CommandText { get; set; }

        private static readonly Regex Ddl = new Regex(@"^\s*(CREATE|ALTER|DROP|RENAME|TRUNCATE|GRANT|REVOKE|COMMENT)\b", RegexOptions.IgnoreCase);

        public int ExecuteNonQuery() {
            int result = Connection.Run(this, statement => statement.ExecuteNonQuery());
            if (Transaction != null && Ddl.IsMatch(CommandText)) {
                Transaction.CommitAndGoOn();
            }
            return result;
        }
    }

    public sealed class OleDbDataAdapter {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable) {
            return SelectCommand.Connection.Run(SelectCommand, statement => new NpgsqlDataAdapter(statement).Fill(dataSet, srcTable));
        }
    }

    public sealed class OleDbException : DbException {
        internal OleDbException(Exception inner) : base(inner.Message, inner) {
        }
    }
}
