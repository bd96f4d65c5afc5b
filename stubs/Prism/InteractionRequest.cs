// Stand-in for Prism 4's interaction requests (Microsoft.Practices.Prism.Interactivity.InteractionRequest).
// Every request is answered by a plain WPF message box, so a confirmation gets its answer.
using System;
using System.Windows;

namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    public class Notification
    {
        public string Title { get; set; }
        public object Content { get; set; }
    }

    public class Confirmation : Notification
    {
        public bool Confirmed { get; set; }
    }

    public interface IInteractionRequest
    {
    }

    public class InteractionRequest<T> : IInteractionRequest where T : Notification
    {
        public void Raise(T context, Action<T> callback)
        {
            var confirmation = context as Confirmation;
            if (confirmation != null)
                confirmation.Confirmed = MessageBox.Show(Convert.ToString(context.Content), context.Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            else
                MessageBox.Show(Convert.ToString(context.Content), context.Title);
            callback(context);
        }
    }
}
