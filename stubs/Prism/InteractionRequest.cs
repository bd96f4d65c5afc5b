// Stand-in for Prism 4's interaction requests (Microsoft.Practices.Prism.Interactivity.InteractionRequest).
// A request that no view handles is answered by a plain WPF message box, so a confirmation still gets its answer.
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

    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(Notification context, Action callback)
        {
            Context = context;
            Callback = callback;
        }

        public Notification Context { get; private set; }
        public Action Callback { get; private set; }
    }

    public interface IInteractionRequest
    {
        event EventHandler<InteractionRequestedEventArgs> Raised;
    }

    public class InteractionRequest<T> : IInteractionRequest where T : Notification
    {
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        public void Raise(T context, Action<T> callback)
        {
            var handler = Raised;
            if (handler != null)
            {
                handler(this, new InteractionRequestedEventArgs(context, () => callback(context)));
                return;
            }
            var confirmation = context as Confirmation;
            if (confirmation != null)
                confirmation.Confirmed = MessageBox.Show(Convert.ToString(context.Content), context.Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            else
                MessageBox.Show(Convert.ToString(context.Content), context.Title);
            callback(context);
        }
    }
}
