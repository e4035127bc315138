namespace com.baidu.api.sem.pro.v1.keywordservice {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class KeywordServiceClient : System.ServiceModel.ClientBase<KeywordService>, KeywordService {
        
        public KeywordServiceClient() {
        }
        
        public KeywordServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public KeywordServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public KeywordServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public KeywordServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addKeywordResponse KeywordService.addKeyword(addKeywordRequest request) {
            return base.Channel.addKeyword(request);
        }
        
        public ResHeader addKeyword(AuthHeader AuthHeader, KeywordType[] keywords, out int[] addKeywordReturn) {
            addKeywordRequest inValue = new addKeywordRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.keywords = keywords;
            addKeywordResponse retVal = ((KeywordService)(this)).addKeyword(inValue);
            addKeywordReturn = retVal.addKeywordReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteKeywordResponse KeywordService.deleteKeyword(deleteKeywordRequest request) {
            return base.Channel.deleteKeyword(request);
        }
        
        public ResHeader deleteKeyword(AuthHeader AuthHeader, int[] deleteKeywordRequest1, out string deleteKeywordResponse1) {
            deleteKeywordRequest inValue = new deleteKeywordRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.deleteKeywordRequest1 = deleteKeywordRequest1;
            deleteKeywordResponse retVal = ((KeywordService)(this)).deleteKeyword(inValue);
            deleteKeywordResponse1 = retVal.deleteKeywordResponse1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateKeywordResponse KeywordService.updateKeyword(updateKeywordRequest request) {
            return base.Channel.updateKeyword(request);
        }
        
        public ResHeader updateKeyword(AuthHeader AuthHeader, KeywordType[] updateKeywordRequest1, out string updateKeywordResponse1) {
            updateKeywordRequest inValue = new updateKeywordRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.updateKeywordRequest1 = updateKeywordRequest1;
            updateKeywordResponse retVal = ((KeywordService)(this)).updateKeyword(inValue);
            updateKeywordResponse1 = retVal.updateKeywordResponse1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordByUnitIdResponse KeywordService.getKeywordByUnitId(getKeywordByUnitIdRequest request) {
            return base.Channel.getKeywordByUnitId(request);
        }
        
        public ResHeader getKeywordByUnitId(AuthHeader AuthHeader, int unitId, bool getTemp, out KeywordType[] getKeywordByUnitIdReturn) {
            getKeywordByUnitIdRequest inValue = new getKeywordByUnitIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.unitId = unitId;
            inValue.getTemp = getTemp;
            getKeywordByUnitIdResponse retVal = ((KeywordService)(this)).getKeywordByUnitId(inValue);
            getKeywordByUnitIdReturn = retVal.getKeywordByUnitIdReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordByKeywordIdResponse KeywordService.getKeywordByKeywordId(getKeywordByKeywordIdRequest request) {
            return base.Channel.getKeywordByKeywordId(request);
        }
        
        public ResHeader getKeywordByKeywordId(AuthHeader AuthHeader, int[] keywordIds, bool getTemp, out KeywordType[] getKeywordByKeywordIdReturn) {
            getKeywordByKeywordIdRequest inValue = new getKeywordByKeywordIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.keywordIds = keywordIds;
            inValue.getTemp = getTemp;
            getKeywordByKeywordIdResponse retVal = ((KeywordService)(this)).getKeywordByKeywordId(inValue);
            getKeywordByKeywordIdReturn = retVal.getKeywordByKeywordIdReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordIdByUnitIdResponse KeywordService.getKeywordIdByUnitId(getKeywordIdByUnitIdRequest request) {
            return base.Channel.getKeywordIdByUnitId(request);
        }
        
        public ResHeader getKeywordIdByUnitId(AuthHeader AuthHeader, int unitId, bool getTemp, out int[] getKeywordIdByUnitIdReturn) {
            getKeywordIdByUnitIdRequest inValue = new getKeywordIdByUnitIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.unitId = unitId;
            inValue.getTemp = getTemp;
            getKeywordIdByUnitIdResponse retVal = ((KeywordService)(this)).getKeywordIdByUnitId(inValue);
            getKeywordIdByUnitIdReturn = retVal.getKeywordIdByUnitIdReturn;
            return retVal.ResHeader;
        }
    }
}
