/*
 * Code-behind for the main WPF window: the constructor loads the XAML-defined layout, and the
 * button click handler is empty.
 */
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace SearchFile
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
