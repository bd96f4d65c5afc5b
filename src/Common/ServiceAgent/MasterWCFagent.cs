namespace Common.ServiceAgent.MasterWCFAgent
{
    /// <summary>Agent over the service's Master operations (each operation in its synchronous and callback forms).</summary>
    public partial class MasterWCFagent : AgentBase
    {
    }
}
