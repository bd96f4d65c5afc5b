// Stand-in for the service reference's answer to the property look-up by property id, as the screens' callbacks name it.
using System;

namespace Common.SmartePDSService
{
    public class PropertiesGetByPropertyIdCompletedEventArgs : CompletedEventArgs<returndbmlProperties>
    {
        public PropertiesGetByPropertyIdCompletedEventArgs(returndbmlProperties result, Exception error) : base(result, error) { }
    }
}
