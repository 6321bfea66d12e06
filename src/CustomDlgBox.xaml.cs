using System;
using System.Windows;

namespace HIDnLync2013
{
    /// <summary>
    /// Interaction logic for CustomDlgBox.xaml: a modal message with a detail line under it and
    /// one OK button, which closes it as the cancel button.
    /// </summary>
    public partial class CustomDlgBox : Window
    {
        public CustomDlgBox(string message, string detail, string title)
        {
            InitializeComponent();
            txtMessage.Text = message;
            txtDetail.Text = detail;
            Title = title;
        }
    }
}
