// Stand-in for the members of a workflow step that the indent without planner reads: whether the step is the
// workflow's initial (create) step, and whether it is a step new documents open on by themselves.
namespace Common.SmartePDSService
{
    public partial class dbmlWorkFlow
    {
        /// <summary>The step is of the create workflow type (property 301), the step a document starts on.</summary>
        public bool IsInitType
        {
            get { return PropertyId == 301; }
        }

        /// <summary>Set on a step that new documents are put on without a user's action; no seeded step is.</summary>
        public bool AppliesToNewDocument { get; set; }
    }
}
