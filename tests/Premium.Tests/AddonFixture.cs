using System;
using System.IO;
using Mono.Data.Sqlite;
using Ninject;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Premium.Tests
{
    /// <summary>
    /// Starts the add-on in-process, as the SAP client would, on a new company database: a first
    /// start creates the add-on's tables, the given SQL (or setup) sets up the company and the
    /// configuration, then the add-on starts again on it. Commands go through Application.RunCommand.
    /// </summary>
    public sealed class Addon : IDisposable
    {
        public const string RegistersPrefix = "http://127.0.0.1:18080/";
        static Registers.RegistersServer registers;
        static string registersFile;

        public string DbPath { get; }
        public IKernel Kernel { get; private set; }
        public SAPbouiCOM.Application App { get; private set; }

        Addon(string dbPath)
        {
            DbPath = dbPath;
        }

        public static Addon Start(params string[] setupSql) => Start(addon =>
        {
            foreach (var sql in setupSql)
                addon.Execute(sql);
        });

        public static Addon Start(Action<Addon> setup)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            SAPbouiCOM.SboGuiApi.ConsoleInput = null;
            var addon = new Addon(Path.Combine(Path.GetTempPath(), "premium-" + Guid.NewGuid().ToString("N") + ".db"));
            Program.Start(addon.DbPath);
            setup(addon);
            addon.Kernel = Program.Start(addon.DbPath);
            addon.App = addon.Kernel.Get<Connections.SAPConnection>().application;
            return addon;
        }

        /// <summary>
        /// Starts the registers stand-in on the address the add-on's settings name, from the test bin's
        /// registry.json or the given file; a server running on another file is restarted.
        /// </summary>
        public static void StartRegisters(string registryPath = null)
        {
            registryPath = registryPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry.json");
            if (registers != null && registersFile == registryPath)
                return;
            registers?.Stop();
            registers = new Registers.RegistersServer();
            registers.Start(RegistersPrefix, registersFile = registryPath);
        }

        public string Run(params string[] commands)
        {
            var output = "";
            foreach (var command in commands)
                output += App.RunCommand(command);
            return output;
        }

        public void Execute(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
                command.ExecuteNonQuery();
        }

        public object Scalar(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
                return command.ExecuteScalar();
        }

        SqliteConnection Open()
        {
            var connection = new SqliteConnection("Data Source=" + DbPath);
            connection.Open();
            return connection;
        }

        static SqliteCommand Command(SqliteConnection connection, string sql, object[] args)
        {
            var command = new SqliteCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("@p" + i, args[i]);
            return command;
        }

        public void Dispose()
        {
            try { File.Delete(DbPath); } catch { }
        }
    }
}
