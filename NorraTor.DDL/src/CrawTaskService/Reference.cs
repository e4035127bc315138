namespace NorraTor.DDL.CrawTaskService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCrawlResultByIdsCompletedEventHandler(object sender, GetCrawlResultByIdsCompletedEventArgs e);
}
