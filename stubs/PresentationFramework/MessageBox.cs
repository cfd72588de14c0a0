// Stands in for WPF's System.Windows.MessageBox under Mono (no WPF there): shows the message on the console.
using System;

namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
    }

    public enum MessageBoxImage
    {
        None = 0,
        Information = 64,
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Console.WriteLine(caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
