/*
 * Checks INI11's profile-string calls against a temporary file: values are written with
 * WritePrivateProfileString and read back through a helper that fills a 255-character buffer. Keys
 * in different sections stay apart, and rewriting a key replaces only its own value.
 */
using System;
using System.IO;
using System.Text;
using INI;
using Xunit;

public class INI11Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own unique file name.
    /// </summary>
    readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");

    string Read(string section, string key, string fallback)
    {
        var sb = new StringBuilder(255);
        INI11.GetPrivateProfileString(section, key, fallback, sb, sb.Capacity, file);
        return sb.ToString();
    }

    [Fact]
    public void Written_keys_read_back_and_replace()
    {
        Assert.True(INI11.WritePrivateProfileString("Demo", "abc", "123", file));
        Assert.True(INI11.WritePrivateProfileString("Other", "abc", "456", file));
        Assert.True(INI11.WritePrivateProfileString("Demo", "def", "789", file));
        Assert.Equal("123", Read("Demo", "abc", ""));
        Assert.Equal("456", Read("Other", "abc", ""));
        Assert.Equal("789", Read("Demo", "def", ""));
        INI11.WritePrivateProfileString("Demo", "abc", "new", file);
        Assert.Equal("new", Read("Demo", "abc", ""));
        Assert.Equal("789", Read("Demo", "def", ""));
    }

    [Fact]
    public void Absent_key_gives_the_default_and_its_length()
    {
        INI11.WritePrivateProfileString("Demo", "abc", "123", file);
        var sb = new StringBuilder(255);
        // "default" has seven characters, so the call is expected to return the length of the text
        // it copied into the buffer.
        Assert.Equal(7, INI11.GetPrivateProfileString("Demo", "missing", "default", sb, sb.Capacity, file));
        Assert.Equal("default", sb.ToString());
    }
}
