/*
 * Exercises YH's SQLite helpers on databases created in new temporary folders. NewDb makes the
 * file with Create_DB and runs setup statements as one batch through SqliteTranCommand before the
 * query helpers read the data back. The last test loads a schema from php.sql, runs go() and
 * checks the rows it inserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class YHTests
{
    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    static string NewDb(params string[] statements)
    {
        string db = Path.Combine(NewFolder(), "test.db");
        YH.Create_DB(db);
        // The batch must report "true", so later assertions never run against a half-built
        // database.
        Assert.Equal("true", YH.SqliteTranCommand(new List<string>(statements), db));
        return db;
    }

    [Fact]
    public void Create_DB_writes_a_sqlite_file()
    {
        string db = Path.Combine(NewFolder(), "new.db");
        YH.Create_DB(db);
        byte[] header = new byte[16];
        using (var file = File.OpenRead(db))
            file.Read(header, 0, 16);
        // Every SQLite database file begins with this fixed 16-byte header, which ends in a zero
        // byte.
        Assert.Equal("SQLite format 3\0", System.Text.Encoding.ASCII.GetString(header));
    }

    [Fact]
    public void Batch_commits_and_queries_read_it_back()
    {
        string db = NewDb("create table t (a, b, c)", "insert into t values ('a1', 'b1', 'c1')",
            "insert into t values ('a2', 'b2', 'c2')");
        Assert.Equal("a2", YH.Command_DB(db, "select a, b, c from t"));
        Assert.Equal(new[] { "a1", "a2" }, YH.Command_all_DB(db, "select a, b, c from t"));
        Assert.Equal("c2", YH.Command_all_2_DB(db, "select a, b, c from t"));
    }

    [Fact]
    public void Failed_batch_returns_the_error_and_keeps_nothing()
    {
        string db = NewDb("create table t (a)");
        // The second statement names a table that does not exist, so the result is expected to
        // carry the error text instead of "true".
        string result = YH.SqliteTranCommand(new List<string> { "insert into t values (1)", "insert into missing values (2)" }, db);
        Assert.Contains("missing", result);
        // A count of zero shows that the first insert was rolled back along with the failed one.
        Assert.Equal("0", YH.Command_DB(db, "select count(*) from t"));
    }

    [Fact]
    public void Failed_queries_give_empty_results()
    {
        string db = NewDb("create table t (a, b)", "insert into t values (1, 2)");
        Assert.Equal("", YH.Command_DB(db, "select a from missing"));
        Assert.Empty(YH.Command_all_DB(db, "select a from missing"));
        Assert.Equal("", YH.Command_all_2_DB(db, "select a from missing"));
        Assert.Equal("", YH.Command_all_2_DB(db, "select a, b from t"));
    }

    [Fact]
    public void go_inserts_ten_rows_into_table_1()
    {
        string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "php.sql"));
        string before = Directory.GetCurrentDirectory();
        // Moving to a fresh folder makes the database that go() writes land there, and the finally
        // block restores the old directory for the other tests.
        Directory.SetCurrentDirectory(NewFolder());
        try
        {
            // On Linux go()'s fixed Windows path is a plain file name in the working directory.
            string db = @"C:\Users\Administrator\Desktop\php.db";
            YH.Create_DB(db);
            Assert.Equal("true", YH.SqliteTranCommand(new List<string> { schema }, db));
            YH.go();
            var expected = new List<string>();
            // The expected ids run from 1000000000 to 1000000009, ten values in ascending order to
            // match the query's order by.
            for (int id = 1000000000; id < 1000000010; id++)
                expected.Add(id.ToString());
            Assert.Equal(expected, YH.Command_all_DB(db, "select id_1 from table_1 order by id_1"));
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
        }
    }
}
