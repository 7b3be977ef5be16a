/*
 * Declares Unicode P/Invoke bindings to the Windows profile-string API for writing and reading INI
 * keys, plus a sample routine that writes one key to a file, reads it back into a 255-character
 * buffer and prints it.
 */
using System.Runtime.InteropServices;  //设置INI文件需要引用的第三方软件（kernel32.dll）
using System;
namespace INI
{
    public class INI11
    {
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode, SetLastError = true)]  //DllImport引用
        //第一步会创建c:\Demo.ini
        //Demo是片段名                        abc是键名        123是键值
        public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode, SetLastError = true)] //DllImport引用
        //第二步会读取c:\Demo.ini
        //第二步与第一步的参数要一样
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);

        static void Main1(string[] args)
        {
            WritePrivateProfileString("Demo", "abc", "123", @"c:\demo.ini");//第一
            System.Text.StringBuilder sb = new System.Text.StringBuilder(255);
            // The value is copied into sb and cut to sb.Capacity characters; if the section or key
            // is absent, the empty default is copied instead.
            GetPrivateProfileString("Demo", "abc", "", sb, sb.Capacity, @"c:\demo.ini");//第二
            Console.WriteLine(sb);
            Console.ReadLine();
        }
    }
}
