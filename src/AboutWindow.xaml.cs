/*
 * Builds the About window from its XAML and centers it on screen.
 */
using System.Windows;

namespace StopGame
{
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
