using System.Windows;

namespace SearchFile
{
    public partial class App : Application
    {
    }
}
