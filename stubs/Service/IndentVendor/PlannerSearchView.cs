// Stand-in for the OData feed's indent planner search view, which the indent without planner names in a cast of its
// planner query (its members and its feed set are the indent planner area's).
namespace Common.WCFDataServiceRefrence
{
    public partial class edmxIndentPlannerView
    {
    }
}
