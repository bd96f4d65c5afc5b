using System.Windows;
using System.Windows.Controls;

namespace Common.CustomControls
{
    /// <summary>
    /// The FPS inspection part a document screen places in its view. The GOI allocation screen takes it over from its
    /// Loaded event (cmducAttachment) and calls nothing on it, so it holds no members beyond its caption.
    /// </summary>
    public class ucFPSInspection : UserControl
    {
        public ucFPSInspection()
        {
            Content = new TextBlock { Text = "उचित मूल्य दुकान निरीक्षण / FPS Inspection", Margin = new Thickness(4) };
        }
    }
}
