/*
 * SOAP client for a word segmentation service and the shapes it uses. Credentials travel as an
 * AuthHeader body parameter on each call rather than as a SOAP header, so every caller builds and
 * passes one. The two tokenizing calls return Segmention pairs of keyword and word type, for a
 * single keyword or for an array of keywords. The third call returns raw bytes that the caller
 * must decode.
 */
namespace NorraTor.DDL.Wordsegmentationservice {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AuthHeader {
        /// <summary>
        /// XmlSerializer turns these lower-case property names into element names, so their
        /// spelling and case must match what the service expects.
        /// </summary>
        public string password { get; set; }
        public string userName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Segmention {
        public string keyword { get; set; }
        public string wordtype { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "WordsegmentationWebserviceSoap", Namespace = "http://tempuri.org/")]
    public class WordsegmentationWebservice : SoapHttpClientProtocol {

        public WordsegmentationWebservice() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_Wordsegmentationservice_WordsegmentationWebservice;
        }

        [SoapDocumentMethod("http://tempuri.org/GetSolrZipKeywordsByModeOrderLimit", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetSolrZipKeywordsByModeOrderLimit(AuthHeader authHeader, string words, int mode, int limit, int order) {
            // The array follows the signature order mode, limit, order, not the order in which the
            // method name lists them.
            object[] results = this.Invoke("GetSolrZipKeywordsByModeOrderLimit", new object[] { authHeader, words, mode, limit, order });
            return (byte[])results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetTokenizedWordByMode", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Segmention[] GetTokenizedWordByMode(AuthHeader authHeader, string keyword, int mode, bool singelword, string[] wordtype) {
            object[] results = this.Invoke("GetTokenizedWordByMode", new object[] { authHeader, keyword, mode, singelword, wordtype });
            return (Segmention[])results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetTokenizedWordsByMode", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Segmention[][] GetTokenizedWordsByMode(AuthHeader authHeader, string[] keyword, int mode, bool singelword, string[] wordtype) {
            // The reply is a jagged array, one inner Segmention array per outer element.
            object[] results = this.Invoke("GetTokenizedWordsByMode", new object[] { authHeader, keyword, mode, singelword, wordtype });
            return (Segmention[][])results[0];
        }
    }
}
