using System.Windows;

namespace Bridenia.FW.AsynTask.WpfTest
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
