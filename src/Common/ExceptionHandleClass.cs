using System.Windows;

namespace Common
{
    public static class ExceptionHandleClass
    {
        /// <summary>Reports an exception caught in a view model with where it happened.</summary>
        public static void MessageBoxExceptionHandle(string assemblyName, string className, string methodName, string message)
        {
            MessageBox.Show(message, assemblyName + " : " + className + "." + methodName, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
