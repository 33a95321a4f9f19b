/*
 * The client side of the report service (SReport): its contract, the two data contracts and the
 * client. The endpoint, contract "SReport.ISReport", is in the App.config of the program that
 * hosts the control.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ParityReport.SReport
{
    [ServiceContract(ConfigurationName = "SReport.ISReport")]
    public interface ISReport
    {
        [OperationContract]
        R_Channels[] QueryParites(string DeptID);

        [OperationContract]
        DB_ParityInDexSetting[] QueryParitesIndex(string DeptID);

        [OperationContract]
        string SaveParitesIndex(DB_ParityInDexSetting[] list);
    }

    [DataContract]
    public class R_Channels
    {
        [DataMember]
        public string reportName { get; set; }
        [DataMember]
        public string reportTime { get; set; }
        [DataMember]
        public decimal? reportResult { get; set; }
    }

    [DataContract]
    public class DB_ParityInDexSetting
    {
        [DataMember]
        public int DeptID { get; set; }
        [DataMember]
        public int? CodeName { get; set; }
        [DataMember]
        public decimal? CodeValue { get; set; }
    }

    public class SReportClient : ClientBase<ISReport>, ISReport
    {
        public R_Channels[] QueryParites(string DeptID)
        {
            return Channel.QueryParites(DeptID);
        }

        public DB_ParityInDexSetting[] QueryParitesIndex(string DeptID)
        {
            return Channel.QueryParitesIndex(DeptID);
        }

        public string SaveParitesIndex(DB_ParityInDexSetting[] list)
        {
            return Channel.SaveParitesIndex(list);
        }
    }
}
