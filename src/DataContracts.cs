/*
 * Declares the shapes handed to the data contract serializer: construction status entries, an
 * empanelment record with its ReraDoc and GstDoc lists, and state, country and city lookup rows.
 * Each class is a plain holder of private fields, nearly all strings, exposed through read-write
 * properties, with no logic, validation or constructors. Only properties marked DataMember are
 * written or read, under the property name as spelled, so the private field names never appear in
 * the payload. Empanelment is the only nesting point: its two lists hold ReraDocs and GstDocs
 * items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Data.SqlClient;
using System.Data.SqlTypes;
namespace EltaNor
{
    /// <summary>
    /// Holds one construction status entry. Month and year are strings, so whatever text is
    /// supplied (for example "03" or "March") passes through unchanged, and nothing here checks
    /// that it forms a date.
    /// </summary>
    [DataContract]
    public class ContructionStatus
    {
        /// <summary>
        /// These backing fields carry no DataMember, so the serializer skips them and uses the
        /// property names. Renaming a property changes the wire name, but renaming a field does
        /// not.
        /// </summary>
        private string projectID;
        private string titleM;
        private string descriptionM;
        private string imageM;
        private string monthM;
        private string yearM;

        /// <summary>
        /// Wire names are case-sensitive. This member is projectid in lower case, so a payload that
        /// sends ProjectID finds no matching member and leaves it null.
        /// </summary>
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
        [DataMember]
        public string image
        {
            get { return imageM; }
            set { imageM = value; }
        }
        [DataMember]
        public string month
        {
            get { return monthM; }
            set { monthM = value; }
        }
        [DataMember]
        public string year
        {
            get { return yearM; }
            set { yearM = value; }
        }

    }
    /// <summary>
    /// DataContractAttribute is the same attribute as DataContract written out in full. The
    /// contract name is still the class name.
    /// </summary>
    [DataContractAttribute]
    public class Empanelment
    {
        private string _password;
        private string _company_Name;
        private string _entity_type;
        private string _name;
        private string _mobile;
        private string _email;
        /// <summary>
        /// Addresses are held twice: as a single text line (communication_address,
        /// registered_address) and as split parts (Communication_*, Registered_*). Nothing here
        /// keeps the two forms consistent, so each reader must choose which form to use. Billing
        /// has only the split parts.
        /// </summary>
        private string _communication_address;
        private string _registered_address;
        private string _Pan_No;
        private string _pancerti;
        private string _BrokerID;
        private string _BrokerContactID;
        /// <summary>
        /// Neither list has an initializer, so each is null until set. A payload that omits ReraDoc
        /// or GstDoc leaves it null, while an empty element yields an empty list, so code that
        /// iterates them must check for null first.
        /// </summary>
        private List<ReraDocs> _ReraDoc;
        private List<GstDocs> _GstDoc;
        private string _status;
        /// <summary>
        /// These fields are spelled like the properties with different casing (Billing_city vs
        /// Billing_City). The serializer uses the property spelling, so Billing_City is the name in
        /// the payload.
        /// </summary>
        private string Billing_city;
        private string Billing_zip;
        private string Billing_street;
        private string Billing_state;
        private string Billing_country;
        private string Registered_city;
        private string Registered_zip;
        private string Registered_street;
        private string Registered_state;
        private string Registered_country;
        private string Communication_city;
        private string Communication_zip;
        private string Communication_street;
        private string Communication_state;
        private string Communication_country;


        /// <summary>
        /// No member sets Order, so the serializer writes members sorted by name rather than in
        /// declaration order. For example, BrokerID comes before Password even though it is
        /// declared later. Any reader that depends on element order must follow that sorted order.
        /// </summary>
        [DataMember]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        [DataMember]
        public string Company_Name
        {
            get { return _company_Name; }
            set { _company_Name = value; }
        }
        [DataMember]
        public string entity_type
        {
            get { return _entity_type; }
            set { _entity_type = value; }
        }
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [DataMember]
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }
        [DataMember]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        [DataMember]
        public string communication_address
        {
            get { return _communication_address; }
            set { _communication_address = value; }
        }
        [DataMember]
        public string registered_address
        {
            get { return _registered_address; }
            set { _registered_address = value; }
        }
        [DataMember]
        public string Pan_No
        {
            get { return _Pan_No; }
            set { _Pan_No = value; }
        }
        [DataMember]
        public string pancerti
        {
            get { return _pancerti; }
            set { _pancerti = value; }
        }
        [DataMember]
        public string BrokerID
        {
            get { return _BrokerID; }
            set { _BrokerID = value; }
        }
        [DataMember]
        public string BrokerContactID
        {
            get { return _BrokerContactID; }
            set { _BrokerContactID = value; }
        }

        /// <summary>
        /// Each ReraDocs item carries its own state, so one record can list several states. Nothing
        /// here stops two items from naming the same state.
        /// </summary>
        [DataMember]
        public List<ReraDocs> ReraDoc
        {
            get { return _ReraDoc; }
            set { _ReraDoc = value; }
        }

        [DataMember]
        public List<GstDocs> GstDoc
        {
            get { return _GstDoc; }
            set { _GstDoc = value; }
        }

        /// <summary>
        /// Status is free text with no fixed set of values in this class, so any check of its value
        /// lives with the code that reads it.
        /// </summary>
        [DataMember]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        [DataMember]
        public string Billing_City
        {
            get { return Billing_city; }
            set { Billing_city = value; }
        }
        [DataMember]
        public string Billing_Zip
        {
            get { return Billing_zip;}
            set { Billing_zip = value; }
        }
        [DataMember]
        public string Billing_Street
        {
            get { return Billing_street; }
            set { Billing_street = value; }
        }
        [DataMember]
        public string Billing_State
        {
            get { return Billing_state; }
            set { Billing_state = value; }
        }
        [DataMember]
        public string Billing_Country
        {
            get { return Billing_country; }
            set { Billing_country = value; }
        }
        [DataMember]
        public string Registered_City
        {
            get { return Registered_city; }
            set { Registered_city = value; }
        }
        [DataMember]
        public string Registered_Zip
        {
            get { return Registered_zip; }
            set { Registered_zip = value; }
        }
        [DataMember]
        public string Registered_Street
        {
            get { return Registered_street; }
            set { Registered_street = value; }
        }
        [DataMember]
        public string Registered_State
        {
            get { return Registered_state; }
            set { Registered_state = value; }
        }
        [DataMember]
        public string Registered_Country
        {
            get { return Registered_country; }
            set { Registered_country = value; }
        }
        [DataMember]
        public string Communication_City
        {
            get { return Communication_city; }
            set { Communication_city = value; }
        }
        [DataMember]
        public string Communication_Zip
        {
            get { return Communication_zip; }
            set { Communication_zip = value; }
        }
        [DataMember]
        public string Communication_Street
        {
            get { return Communication_street; }
            set { Communication_street = value; }
        }
        [DataMember]
        public string Communication_State
        {
            get { return Communication_state; }
            set { Communication_state = value; }
        }
        [DataMember]
        public string Communication_Country
        {
            get { return Communication_country; }
            set { Communication_country = value; }
        }

    }

    /// <summary>
    /// Holds one entry of Empanelment.ReraDoc: a state, a rerano and a reracerti, all strings.
    /// </summary>
    [DataContractAttribute]
    public class ReraDocs
    {
        private string _state;
        private string _rerano;
        private string _reracerti;
       

        [DataMember]
        public string state
        {
            get { return _state; }
            set { _state = value; }
        }
        [DataMember]
        public string rerano
        {
            get { return _rerano; }
            set { _rerano = value; }
        }
        [DataMember]
        public string reracerti
        {
            get { return _reracerti; }
            set { _reracerti = value; }
        }
       
    }
    /// <summary>
    /// Has the same shape as ReraDocs but different member names (gstno, gstcerti). A ReraDocs
    /// payload sent where GstDocs is expected would fill only state.
    /// </summary>
    [DataContractAttribute]
    public class GstDocs
    {
        private string _state;
        private string _gstno;
        private string _gstcerti;
      
        [DataMember]
        public string state
        {
            get { return _state; }
            set { _state = value; }
        }
        [DataMember]
        public string gstno
        {
            get { return _gstno; }
            set { _gstno = value; }
        }
        [DataMember]
        public string gstcerti
        {
            get { return _gstcerti; }
            set { _gstcerti = value; }
        }
      
    }
    /// <summary>
    /// StateInfo and State both expose StateId and Status, but their name member differs (State
    /// here, StateName there), and their contract names differ as well. A payload for one therefore
    /// does not fill the other's name.
    /// </summary>
    [DataContract]
    public class StateInfo
    {
     #region Properties

        private string StateID;
        private string StateM;
        private string StatusM;
      
        [DataMember]
	    public string StateId
	    {
        get { return StateID;}
        set { StateID = value;}
	    }
         /// <summary>
         /// This State property is a plain string and is unrelated to the State class declared
         /// below. The shared name causes no conflict because its type is string.
         /// </summary>
         [DataMember]
	    public string State
	    {
        get { return StateM;}
        set { StateM = value;}
	    }
        [DataMember]
	    public string Status
	    {
        get { return StatusM;}
        set { StatusM = value;}
	    }
       
        #endregion
    }
    /// <summary>
    /// Status is a string here, as in State and City, so any status text in the data is passed
    /// through as it is. Nothing in these classes maps it to a flag.
    /// </summary>
    [DataContract]
    public class Country
    {
        #region Properties

        private string CountryID;
        private string CountryNameM;
        private string StatusM;

        [DataMember]
        public string CountryId
        {
            get { return CountryID; }
            set { CountryID = value; }
        }
        [DataMember]
        public string CountryName
        {
            get { return CountryNameM; }
            set { CountryNameM = value; }
        }
        [DataMember]
        public string Status
        {
            get { return StatusM; }
            set { StatusM = value; }
        }
        #endregion
    }
    [DataContract]
    public class State
    {
        #region Properties

        private string StateID;
        private string StateNameM;
        private string StatusM;

        [DataMember]
        public string StateId
        {
            get { return StateID; }
            set { StateID = value; }
        }
        [DataMember]
        public string StateName
        {
            get { return StateNameM; }
            set { StateNameM = value; }
        }
        [DataMember]
        public string Status
        {
            get { return StatusM; }
            set { StatusM = value; }
        }
        #endregion
    }
    /// <summary>
    /// City holds no state or country id. Any grouping of cities must come from whatever fills the
    /// list, not from this contract.
    /// </summary>
    [DataContract]
    public class City
    {
        #region Properties

        private string CityID;
        private string CityNameM;
        private string StatusM;
        [DataMember]
        public string CityId
        {
            get { return CityID; }
            set { CityID = value; }
        }
        [DataMember]
        public string CityName
        {
            get { return CityNameM; }
            set { CityNameM = value; }
        }
        [DataMember]
        public string Status
        {
            get { return StatusM; }
            set { StatusM = value; }
        }
        #endregion
    }
}
