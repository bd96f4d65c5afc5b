// Stand-in for the service reference's answer to the property look-up by property id, as the screens' callbacks name
// it (the indent planner's area declares the same class; one copy stays at merge).
using System;

namespace Common.SmartePDSService
{
    public class PropertiesGetByPropertyIdCompletedEventArgs : CompletedEventArgs<returndbmlProperties>
    {
        public PropertiesGetByPropertyIdCompletedEventArgs(returndbmlProperties result, Exception error) : base(result, error) { }
    }
}
