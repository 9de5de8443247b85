namespace EnvioCPE.WsPer_Ret{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://service.sunat.gob.pe", ConfigurationName="WsPer_Ret.billService")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    public interface billService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:getStatus", ReplyAction="*")]
        EnvioCPE.WsPer_Ret.getStatusResponse getStatus(EnvioCPE.WsPer_Ret.getStatusRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:getStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.getStatusResponse> getStatusAsync(EnvioCPE.WsPer_Ret.getStatusRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:sendBill", ReplyAction="*")]
        EnvioCPE.WsPer_Ret.sendBillResponse sendBill(EnvioCPE.WsPer_Ret.sendBillRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:sendBill", ReplyAction="*")]
        System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendBillResponse> sendBillAsync(EnvioCPE.WsPer_Ret.sendBillRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:sendPack", ReplyAction="*")]
        EnvioCPE.WsPer_Ret.sendPackResponse sendPack(EnvioCPE.WsPer_Ret.sendPackRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:sendPack", ReplyAction="*")]
        System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendPackResponse> sendPackAsync(EnvioCPE.WsPer_Ret.sendPackRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:sendSummary", ReplyAction="*")]
        EnvioCPE.WsPer_Ret.sendSummaryResponse sendSummary(EnvioCPE.WsPer_Ret.sendSummaryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:sendSummary", ReplyAction="*")]
        System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendSummaryResponse> sendSummaryAsync(EnvioCPE.WsPer_Ret.sendSummaryRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.sunat.gob.pe")]
    public partial class statusResponse {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary", Order=0)]
        public byte[] content { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string statusCode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getStatus", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class getStatusRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ticket;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getStatusResponse", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class getStatusResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public EnvioCPE.WsPer_Ret.statusResponse status;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendBill", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class sendBillRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string fileName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public byte[] contentFile;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string partyType;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendBillResponse", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class sendBillResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public byte[] applicationResponse;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendPack", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class sendPackRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string fileName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public byte[] contentFile;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string partyType;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendPackResponse", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class sendPackResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ticket;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendSummary", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class sendSummaryRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string fileName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public byte[] contentFile;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public string partyType;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendSummaryResponse", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class sendSummaryResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ticket;
    }
}
