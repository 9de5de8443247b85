namespace EnvioCPE.WsOSE{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://service.sunat.gob.pe", ConfigurationName="WsOSE.IbillService")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    public interface IbillService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:sendBill", ReplyAction="*")]
        EnvioCPE.WsOSE.sendBillResponse sendBill(EnvioCPE.WsOSE.sendBillRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendBill", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class sendBillRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string fileName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public byte[] contentFile;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendBillResponse", WrapperNamespace="http://service.sunat.gob.pe", IsWrapped=true)]
    public partial class sendBillResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public byte[] applicationResponse;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class IbillServiceClient : System.ServiceModel.ClientBase<EnvioCPE.WsOSE.IbillService>, EnvioCPE.WsOSE.IbillService {
        public IbillServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnvioCPE.WsOSE.sendBillResponse EnvioCPE.WsOSE.IbillService.sendBill(EnvioCPE.WsOSE.sendBillRequest request) {
            return base.Channel.sendBill(request);
        }

        public byte[] sendBill(string fileName, byte[] contentFile) {
            EnvioCPE.WsOSE.sendBillRequest inValue = new EnvioCPE.WsOSE.sendBillRequest();
            inValue.fileName = fileName;
            inValue.contentFile = contentFile;
            EnvioCPE.WsOSE.sendBillResponse retVal = ((EnvioCPE.WsOSE.IbillService)(this)).sendBill(inValue);
            return retVal.applicationResponse;
        }
    }
}
