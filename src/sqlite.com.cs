/*
 * Static helpers for SQLite database files, each opening its own connection from a string built on
 * the file path. One creates a database file, three run a query and return column values, and one
 * runs a batch of statements in a single transaction. The read helpers swallow every exception and
 * return their empty default, while the batch helper reports failure through a message box and its
 * return string.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;   //引用的数据库处理类
using System.Data.SqlClient;
using System.Windows;

class YH
{
    #region 创建数据库
    /// <summary>
    /// 创建数据库
    /// </summary>
    /// <param name="db_file">数据库地址</param>
    public static void Create_DB(string db_file)
    {
        // Opening the connection creates the file when it does not exist; creating and then
        // dropping Demo writes to it and leaves no table behind. If Demo already exists, the
        // CREATE throws and the exception reaches the caller.
        using (var cn = new SQLiteConnection("Data Source=" + db_file + ";Version=3;"))
        {
            cn.Open();
            using (SQLiteCommand cmd = new SQLiteCommand(cn))
            {
                cmd.CommandText = "CREATE TABLE Demo(id integer NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE)";//ID自动增长 也是主键
                cmd.ExecuteNonQuery();
                cmd.CommandText = "DROP TABLE Demo";
                cmd.ExecuteNonQuery();
            }
        }
    }
    #endregion

    #region 读取数据库的各项处理方法

    /// <summary>
    /// 读取数据库的信息,要点关键字不存在也不提示错误
    /// </summary>
    /// <param name="db_file">数据库</param>
    /// <param name="db_Com">SQL命令</param>
    /// <returns></returns>
    public static string Command_DB(string db_file, string db_Com)
    {
        // Stays empty when the query returns no rows or fails; with several rows each Read
        // overwrites it, so the first column of the last row is returned, e.g. rows 5, 7, 9 give
        // "9".
        String dd = "";
        try
        {
            using var cn = new SQLiteConnection("Data Source=" + db_file + ";Version=3;");//先连接数据库    
            cn.Open();//开启
            using var sql = new SQLiteCommand(db_Com, cn);//完整命令
            using SQLiteDataReader reader = sql.ExecuteReader();
            if (reader.HasRows == true)
            { //表示库存在数据
                while (reader.Read())
                {
                    dd = reader[0].ToString();
                }
            }
            cn.Close();//关闭 
            cn.Dispose();
            sql.Dispose();
        }
        catch
        {

        }
        return dd;
    }
    #endregion
    #region 读取数据库的各项处理方法

    /// <summary>
    /// 读取数据库的信息,要点关键字不存在也不提示错误
    /// </summary>
    /// <param name="db_file">数据库</param>
    /// <param name="db_Com">SQL命令</param>
    /// <returns></returns>
    public static List<String> Command_all_DB(string db_file, string db_Com)
    {
        // Gets column 0 of every row in read order; if reading fails midway, the rows already
        // added are kept and the partial list is returned.
        List<String> _ss = new List<string>();
        try
        {
            using var cn = new SQLiteConnection("Data Source=" + db_file + ";Version=3;");//先连接数据库    
            cn.Open();//开启
            using var sql = new SQLiteCommand(db_Com, cn);//完整命令
            using SQLiteDataReader reader = sql.ExecuteReader();
            if (reader.HasRows == true)
            { //表示库存在数据
                while (reader.Read())
                {
                    _ss.Add(reader[0].ToString());
                }
            }
            cn.Close();//关闭 
            cn.Dispose();
            sql.Dispose();
        }
        catch
        {

        }
        return _ss;
    }
    #endregion
    #region 读取数据库的各项处理方法

    /// <summary>
    /// 读取数据库的信息,要点关键字不存在也不提示错误
    /// </summary>
    /// <param name="db_file">数据库</param>
    /// <param name="db_Com">SQL命令</param>
    /// <returns></returns>
    public static String Command_all_2_DB(string db_file, string db_Com)
    {
        String dd = "";
        try
        {
            using var cn = new SQLiteConnection("Data Source=" + db_file + ";Version=3;");//先连接数据库    
            cn.Open();//开启
            using var sql = new SQLiteCommand(db_Com, cn);//完整命令
            using SQLiteDataReader reader = sql.ExecuteReader();
            if (reader.HasRows == true)
            { //表示库存在数据
                while (reader.Read())
                {
                    // Index 2 is the third column; a result with fewer columns throws on the first
                    // row, which the catch turns into an empty return.
                    dd = reader[2].ToString();
                }
            }
            cn.Close();//关闭 
            cn.Dispose();
            sql.Dispose();
        }
        catch
        {

        }
        return dd;
    }
    #endregion
    #region SqliteTran事务加快更新
    /// <summary>
    /// 大量写入数据库函数，单事务执行，加快读取速度
    /// </summary>
    /// <param name="list"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string SqliteTranCommand(List<string> list, string path)

    //参数 命令集合  地址
    {
        try
        {
            using (var conn = new SQLiteConnection("Data Source=" + path + ";Version=3;"))
            {
                conn.Open();
                // Statements run in list order on this one transaction; if any fails, Commit is
                // never reached and disposing the transaction rolls back the earlier ones, so the
                // batch applies all or nothing.
                using (var transaction = conn.BeginTransaction())
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        using var mCmd = new SQLiteCommand(list[i], conn);
                        mCmd.Transaction = transaction;
                        mCmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                    conn.Close();
                }
            }
            // Success is the literal string "true"; on failure the exception message is returned
            // instead, so callers must compare against that string.
            return "true";
        }
        catch (Exception ex)
        {
            MessageBox.Show("事务异常   --可能是list数量太多");
            return ex.Message;
        }
    }
    #endregion

    public static void go()
    {
        List<string> _ss = new List<string>();
        // Builds ten inserts with id_1 values 1000000000 to 1000000009, concatenated into the SQL
        // text; the batch's result string is ignored.
        for (int count = 1000000000; count < 1000000010; count++)
        {
            string sql = @"insert into table_1 (id_1,sb_1,mima_1,uploader_1,none_1,none_2,none_3,none_4,none_5) values ('" + count.ToString() + "','2','3','4','5','6','7','8','9')";
            _ss.Add(sql);
        }
        string path = @"C:\Users\Administrator\Desktop\php.db";
        SqliteTranCommand(_ss, path);
    }
}
