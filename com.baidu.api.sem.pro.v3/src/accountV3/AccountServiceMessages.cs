namespace com.baidu.api.sem.pro.v3.accountV3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class updateAccountInfoRequest {
        
        public AccountInfoType accountInfoType;
    }
}
