/*
 * Declares the web contract of the service, and every operation answers JSON. All but InsertEmpl
 * are HTTP GETs whose operation name is the last path segment and whose arguments come from
 * query-string keys named like the parameters, e.g.
 * GetContructionStatusjson?projectid=...&year=...&month=....
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace EltaNor
{
    [ServiceContract]
    public interface ICPService1
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        ContactUs[] GetContactUsjson(string projectid);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        ContructionStatus[] GetContructionStatusjson(string projectid, string year, string month);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        ContructionStatus[] GetContructionYearjson();

        /// <summary>
        /// This is the only POST. With the default bare body style and a single parameter, the
        /// whole JSON request body is read as one Empanelment. The returned string goes back as a
        /// JSON string literal, so the caller sees "success" with its quotes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string InsertEmpl(Empanelment empl);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        StateInfo[] GetStatejson();

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        Empanelment[] ForgotPassword(string Email);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        Empanelment[] GetEmpl(string Email);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        Country[] GetCountryjson();

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        State[] GetStateDatajson(string Country);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        City[] GetCityjson(string State);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        Empanelment[] GetPassword(string userid);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        Empanelment[] ChangePassword(string userid, string newpwd);
    }
}
