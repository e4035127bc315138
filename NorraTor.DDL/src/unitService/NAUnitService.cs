namespace NorraTor.DDL.unitService {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void AddUnitCompletedEventHandler(object sender, AddUnitCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteUnitCompletedEventHandler(object sender, DeleteUnitCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetUnitByPlanIdCompletedEventHandler(object sender, GetUnitByPlanIdCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateUnitCompletedEventHandler(object sender, UpdateUnitCompletedEventArgs e);

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.5420")]
    public enum FAIL_TYPE {
        UNKNOWN = 0,
        DB = 1,
        PRECHECK = 2,
        ACCOUNTNOEXIST = 3,
        VALIDATE = 4,
        PLANEXIST = 5,
        PLANNOEXIST = 6,
        UNITEXIST = 7,
        UNITNOEXIST = 8,
        KEYWORDEXIST = 9,
        KEYWORDNOEXIST = 10,
        IDEAEXIST = 11,
        IDEANOEXIST = 12,
        DELETEUNITDB = 13,
        GETDELETEDPLANDB = 14,
        GETDELETEDUNITDB = 15,
        DELETEKEYWORDDB = 16,
        DELETEIDEADB = 17,
        UPDATEKEYWORDDB = 18,
        UPDATEIDEADB = 19,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.5420")]
    public enum OPER_TYPE {
        UNKNOWN = 0,
        ADD = 1,
        UPDATE = 2,
        ACTIVE = 3,
        DEACTIVE = 4,
        DELETE = 5,
        CHECK = 6,
        VALIDATE = 7,
        GET = 8,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.5420")]
    public enum RetCode {
        SUCCESS = 0,
        FAIL = 1,
        PartialSuccess = 2,
        AlreadyExist = 3,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.5420")]
    public enum STATUS {
        UNKNOWN = 0,
        SUCCESS = 1,
        FAIL = 2,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.5420")]
    public enum VALIDATE_TYPE {
        UNKNOWN = 0,
        INVALIDCID = 1,
        INVALIDACCID = 2,
        INVALIDDES1 = 3,
        INVALIDPLANSEID = 4,
        INVALIDSRC1 = 5,
        INVALIDDES2 = 6,
        INVALIDUNITSEID = 7,
        INVALIDSRC2 = 8,
        INVALIDDES3 = 9,
        INVALIDKEYWORDSEID = 10,
        INVALIDIDEASEID = 11,
    }
}
