using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Data.SqlClient;
using System.Data.SqlTypes;
namespace EltaNor
{
    /// <summary>
    /// Contact details of one project, as GetContactUsjson answers them. It has the same shape as
    /// ContructionStatus minus image, month and year, but it is a separate contract, so each can change
    /// without affecting the other.
    /// </summary>
    [DataContract]
    public class ContactUs
    {
        private string projectID;
        private string titleM;
        private string descriptionM;

        [DataMember]
        public string projectid
        {
            get { return projectID; }
            set { projectID = value; }
        }

        [DataMember]
        public string title
        {
            get { return titleM; }
            set { titleM = value; }
        }
        [DataMember]
        public string description
        {
            get { return descriptionM; }
            set { descriptionM = value; }
        }
    }

}
