namespace EnvioCPE.WsPer_Ret{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class billServiceClient : System.ServiceModel.ClientBase<EnvioCPE.WsPer_Ret.billService>, EnvioCPE.WsPer_Ret.billService {
        public billServiceClient() {
        }

        public billServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnvioCPE.WsPer_Ret.getStatusResponse EnvioCPE.WsPer_Ret.billService.getStatus(EnvioCPE.WsPer_Ret.getStatusRequest request) {
            return base.Channel.getStatus(request);
        }

        public EnvioCPE.WsPer_Ret.statusResponse getStatus(string ticket) {
            EnvioCPE.WsPer_Ret.getStatusRequest inValue = new EnvioCPE.WsPer_Ret.getStatusRequest();
            inValue.ticket = ticket;
            EnvioCPE.WsPer_Ret.getStatusResponse retVal = ((EnvioCPE.WsPer_Ret.billService)(this)).getStatus(inValue);
            return retVal.status;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.getStatusResponse> EnvioCPE.WsPer_Ret.billService.getStatusAsync(EnvioCPE.WsPer_Ret.getStatusRequest request) {
            return base.Channel.getStatusAsync(request);
        }

        public System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.getStatusResponse> getStatusAsync(string ticket) {
            EnvioCPE.WsPer_Ret.getStatusRequest inValue = new EnvioCPE.WsPer_Ret.getStatusRequest();
            inValue.ticket = ticket;
            return ((EnvioCPE.WsPer_Ret.billService)(this)).getStatusAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnvioCPE.WsPer_Ret.sendBillResponse EnvioCPE.WsPer_Ret.billService.sendBill(EnvioCPE.WsPer_Ret.sendBillRequest request) {
            return base.Channel.sendBill(request);
        }

        public byte[] sendBill(string fileName, byte[] contentFile, string partyType) {
            EnvioCPE.WsPer_Ret.sendBillRequest inValue = new EnvioCPE.WsPer_Ret.sendBillRequest();
            inValue.fileName = fileName;
            inValue.contentFile = contentFile;
            inValue.partyType = partyType;
            EnvioCPE.WsPer_Ret.sendBillResponse retVal = ((EnvioCPE.WsPer_Ret.billService)(this)).sendBill(inValue);
            return retVal.applicationResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendBillResponse> EnvioCPE.WsPer_Ret.billService.sendBillAsync(EnvioCPE.WsPer_Ret.sendBillRequest request) {
            return base.Channel.sendBillAsync(request);
        }

        public System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendBillResponse> sendBillAsync(string fileName, byte[] contentFile, string partyType) {
            EnvioCPE.WsPer_Ret.sendBillRequest inValue = new EnvioCPE.WsPer_Ret.sendBillRequest();
            inValue.fileName = fileName;
            inValue.contentFile = contentFile;
            inValue.partyType = partyType;
            return ((EnvioCPE.WsPer_Ret.billService)(this)).sendBillAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnvioCPE.WsPer_Ret.sendPackResponse EnvioCPE.WsPer_Ret.billService.sendPack(EnvioCPE.WsPer_Ret.sendPackRequest request) {
            return base.Channel.sendPack(request);
        }

        public string sendPack(string fileName, byte[] contentFile, string partyType) {
            EnvioCPE.WsPer_Ret.sendPackRequest inValue = new EnvioCPE.WsPer_Ret.sendPackRequest();
            inValue.fileName = fileName;
            inValue.contentFile = contentFile;
            inValue.partyType = partyType;
            EnvioCPE.WsPer_Ret.sendPackResponse retVal = ((EnvioCPE.WsPer_Ret.billService)(this)).sendPack(inValue);
            return retVal.ticket;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendPackResponse> EnvioCPE.WsPer_Ret.billService.sendPackAsync(EnvioCPE.WsPer_Ret.sendPackRequest request) {
            return base.Channel.sendPackAsync(request);
        }

        public System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendPackResponse> sendPackAsync(string fileName, byte[] contentFile, string partyType) {
            EnvioCPE.WsPer_Ret.sendPackRequest inValue = new EnvioCPE.WsPer_Ret.sendPackRequest();
            inValue.fileName = fileName;
            inValue.contentFile = contentFile;
            inValue.partyType = partyType;
            return ((EnvioCPE.WsPer_Ret.billService)(this)).sendPackAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnvioCPE.WsPer_Ret.sendSummaryResponse EnvioCPE.WsPer_Ret.billService.sendSummary(EnvioCPE.WsPer_Ret.sendSummaryRequest request) {
            return base.Channel.sendSummary(request);
        }

        public string sendSummary(string fileName, byte[] contentFile, string partyType) {
            EnvioCPE.WsPer_Ret.sendSummaryRequest inValue = new EnvioCPE.WsPer_Ret.sendSummaryRequest();
            inValue.fileName = fileName;
            inValue.contentFile = contentFile;
            inValue.partyType = partyType;
            EnvioCPE.WsPer_Ret.sendSummaryResponse retVal = ((EnvioCPE.WsPer_Ret.billService)(this)).sendSummary(inValue);
            return retVal.ticket;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendSummaryResponse> EnvioCPE.WsPer_Ret.billService.sendSummaryAsync(EnvioCPE.WsPer_Ret.sendSummaryRequest request) {
            return base.Channel.sendSummaryAsync(request);
        }

        public System.Threading.Tasks.Task<EnvioCPE.WsPer_Ret.sendSummaryResponse> sendSummaryAsync(string fileName, byte[] contentFile, string partyType) {
            EnvioCPE.WsPer_Ret.sendSummaryRequest inValue = new EnvioCPE.WsPer_Ret.sendSummaryRequest();
            inValue.fileName = fileName;
            inValue.contentFile = contentFile;
            inValue.partyType = partyType;
            return ((EnvioCPE.WsPer_Ret.billService)(this)).sendSummaryAsync(inValue);
        }
    }
}
