namespace Common.ServiceAgent.CommonWCFAgent
{
    /// <summary>Agent over the service's Common operations (each operation in its synchronous and callback forms).</summary>
    public partial class CommonWCFAgent : AgentBase
    {
    }
}
