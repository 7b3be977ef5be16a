// Stand-in for WPF's PresentationFramework, which Mono lacks: YH.SqliteTranCommand names
// MessageBox.Show, and Mono needs this assembly to compile that method at all. Copied next to
// the tests only; the program keeps the real reference. The text goes to standard error.
namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1
    }

    public sealed class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.Error.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
