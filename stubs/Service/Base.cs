// Stand-in for the service reference's shared contracts: the status every answer carries, the base of the
// returndbml* answers, and the base of the *CompletedEventArgs the asynchronous calls hand back.
using System;
using System.ComponentModel;

namespace Common.SmartePDSService
{
    public partial class dbmlStatus
    {
        public int StatusId { get; set; }
        public string Status { get; set; }
    }

    /// <summary>Base of every returndbmlX: StatusId 1 is success, anything else carries its message.</summary>
    public abstract class ReturnBase
    {
        protected ReturnBase()
        {
            objdbmlStatus = new dbmlStatus { StatusId = 1, Status = "Success" };
        }

        public dbmlStatus objdbmlStatus { get; set; }
    }

    public partial class returndbmlStatus : ReturnBase
    {
    }

    public static class Answer
    {
        /// <summary>An answer whose status is a failure with the given message.</summary>
        public static T Fail<T>(string message, int statusId = 0) where T : ReturnBase, new()
        {
            var answer = new T();
            answer.objdbmlStatus = new dbmlStatus { StatusId = statusId, Status = message };
            return answer;
        }
    }

    public class CompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        private readonly T result;

        public CompletedEventArgs(T result, Exception error) : base(error, false, null)
        {
            this.result = result;
        }

        public T Result
        {
            get { RaiseExceptionIfNecessary(); return result; }
        }
    }
}
