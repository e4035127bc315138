namespace com.baidu.api.sem.pro.v1.reportservice {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ReportServiceClient : System.ServiceModel.ClientBase<ReportService>, ReportService {
        
        public ReportServiceClient() {
        }
        
        public ReportServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ReportServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClassicReportIdResponse ReportService.getClassicReportId(getClassicReportIdRequest request) {
            return base.Channel.getClassicReportId(request);
        }
        
        public ResHeader getClassicReportId(AuthHeader AuthHeader, ReportConditionType reportCondition, out int getClassicReportIdReturn) {
            getClassicReportIdRequest inValue = new getClassicReportIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.reportCondition = reportCondition;
            getClassicReportIdResponse retVal = ((ReportService)(this)).getClassicReportId(inValue);
            getClassicReportIdReturn = retVal.getClassicReportIdReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getReportStateResponse ReportService.getReportState(getReportStateRequest request) {
            return base.Channel.getReportState(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getReportFileUrlResponse ReportService.getReportFileUrl(getReportFileUrlRequest request) {
            return base.Channel.getReportFileUrl(request);
        }
        
        public ResHeader getReportFileUrl(AuthHeader AuthHeader, int reportId, out string getReportFileUrlReturn) {
            getReportFileUrlRequest inValue = new getReportFileUrlRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.reportId = reportId;
            getReportFileUrlResponse retVal = ((ReportService)(this)).getReportFileUrl(inValue);
            getReportFileUrlReturn = retVal.getReportFileUrlReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProfessionalReportIdResponse ReportService.getProfessionalReportId(getProfessionalReportIdRequest request) {
            return base.Channel.getProfessionalReportId(request);
        }
    }
}
