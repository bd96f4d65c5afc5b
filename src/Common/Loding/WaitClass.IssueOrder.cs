using System.Windows;

namespace Loding
{
    public static partial class WaitClass
    {
        /// <summary>The notice while it is shown, else null (the issue order screen closes it only when shown).</summary>
        public static Window objWaitForm
        {
            get { return waitWindow; }
        }
    }
}
