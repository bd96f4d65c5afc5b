namespace Common
{
    /// <summary>The payment process screen's fixed ids (business processes 1093 and 1224); they match the seed rows.</summary>
    public static partial class CommonHardCodeFunctions
    {
        /// <summary>Property type of the payment types (advance, final, ...).</summary>
        public static int GetPamyMentTypePropertyTypeId() { return 41; }

        /// <summary>Property type of the payment modes (cheque, RTGS, ...).</summary>
        public static int GetPaymentModePropertyId() { return 42; }

        /// <summary>Workflow type of the step that enters the payment orders.</summary>
        public static int GetPaymentOrderWorkFlowTypeId() { return 55; }

        /// <summary>Workflow type of the step that enters the payment references (the payment itself).</summary>
        public static int GetPaymentWorkFlowTypeId() { return 56; }

        /// <summary>Elements of the TPDS payment process (1093): header, payment order, payment reference.</summary>
        public static int GetPayMentProcessHeaderElementId() { return 10931; }
        public static int GetPaymentOrderElementId() { return 10932; }
        public static int GetPaymentReferenceElementId() { return 10933; }

        /// <summary>Elements of the Annapurna / welfare institution payment process (1224): header, payment order, payment reference.</summary>
        public static int GetPayMentProcessAnnapurnaWelfareHeaderElementId() { return 12241; }
        public static int GetPayMentProcessAnnapurnaWelfarePaymentOrderElementId() { return 12242; }
        public static int GetPayMentProcessAnnapurnaWelfarePaymentRefElementId() { return 12243; }

        /// <summary>The element whose right lets a user attach documents to a payment: the business process's header element.</summary>
        public static int GetWelfareInstitutionAttachmentElementId(int bpId)
        {
            return bpId == (int)BusinessProcess.PaymentProcessAnnapurnaWelfare ? GetPayMentProcessAnnapurnaWelfareHeaderElementId() : GetPayMentProcessHeaderElementId();
        }
    }
}
