/*
 * Exposes a WCF service that reads project, construction, location and partner data through SQL
 * Server stored procedures and maps each result row into a transfer object. It also records
 * partner empanelment requests and sends notification and password mails over SMTP, using HTML
 * templates from the Mailer folder. Every method opens the one shared connection, runs one
 * procedure and closes the connection in a finally block. Most read methods return a single record
 * filled with the text "null" when nothing matches or anything throws, so callers always receive
 * at least one element. InsertEmpl is the exception: it stores a parent row, then child document
 * rows, then mails the uploaded files.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using System.Collections.Generic;
using System.Net.Mail;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Web.Hosting;

namespace EltaNor
{
    /// <summary>
    /// PerCall gives each service call a fresh instance, so the connection field below belongs to
    /// one request and is never shared between concurrent calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class CPService : ICPService1
    {
        /// <summary>
        /// Created unopened from the "eltaNorConnectionString" entry when the instance is built;
        /// each method opens it as needed and closes it in finally, and InsertRera and InsertGst
        /// expect InsertEmpl to have opened it already.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["eltaNorConnectionString"].ToString());
        #region Project

        /// <summary>
        /// Returns the contact entries for one project from SP_GetContactUs. The row's "id" column
        /// is copied into projectid, not a column named projectid. An empty result and any
        /// exception both produce one record whose three fields hold the text "null". The caller
        /// must test for that text, because it never receives an empty array or an error.
        /// </summary>
        public ContactUs[] GetContactUsjson(string projectid)
        {
            List<ContactUs> list = new List<ContactUs>();
            try
            {
                // Opens only when not already open, so a connection left open never causes an
                // "already open" error; the finally block closes it either way.
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_GetContactUs", conn);
                cmd.Parameters.AddWithValue("@projectid", projectid);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                // Only the first table of the DataSet is read; any further result sets the
                // procedure returns are ignored.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        ContactUs objapi = new ContactUs();
                        objapi.projectid = Convert.ToString(ds.Tables[0].Rows[i]["id"]);
                        objapi.title = Convert.ToString(ds.Tables[0].Rows[i]["title"]);
                        objapi.description = Convert.ToString(ds.Tables[0].Rows[i]["description"]);
                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    // Sentinel record for "no rows": the literal text "null" in each field, not a
                    // C# null, so serializers emit a string.
                    ContactUs objapi = new ContactUs();
                    objapi.projectid = "null";
                    objapi.title = "null";
                    objapi.description = "null";
                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                ContactUs objapi = new ContactUs();
                objapi.projectid = "null";
                objapi.title = "null";
                objapi.description = "null";
                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Filters construction updates by project, year and month, all passed to
        /// SP_GetConstructionStatus as strings. Each row fills all six fields of the record. It has
        /// the same single-"null"-record fallback for no rows or a failure as GetContactUsjson.
        /// </summary>
        public ContructionStatus[] GetContructionStatusjson(string projectid,string year,string month)
        {
            List<ContructionStatus> list = new List<ContructionStatus>();
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_GetConstructionStatus", conn);
                cmd.Parameters.AddWithValue("@projectid", projectid);
                cmd.Parameters.AddWithValue("@year", year);
                cmd.Parameters.AddWithValue("@month", month);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        ContructionStatus objapi = new ContructionStatus();
                        objapi.projectid = Convert.ToString(ds.Tables[0].Rows[i]["projectid"]);
                        objapi.title = Convert.ToString(ds.Tables[0].Rows[i]["title"]);
                        objapi.description = Convert.ToString(ds.Tables[0].Rows[i]["description"]);
                        objapi.image = Convert.ToString(ds.Tables[0].Rows[i]["image"]);
                        objapi.month= Convert.ToString(ds.Tables[0].Rows[i]["month"]);
                        objapi.year = Convert.ToString(ds.Tables[0].Rows[i]["year"]);
                        
                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    ContructionStatus objapi = new ContructionStatus();
                    objapi.projectid = "null";
                    objapi.title = "null";
                    objapi.description = "null";
                    objapi.image = "null";
                    objapi.month = "null";
                    objapi.year = "null";
                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                // The catch discards the exception, so a database failure looks to the caller
                // exactly like an empty result.
                ContructionStatus objapi = new ContructionStatus();
                objapi.projectid = "null";
                objapi.title = "null";
                objapi.description = "null";
                objapi.image = "null";
                objapi.month = "null";
                objapi.year = "null";
                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }
        }

        
        /// <summary>
        /// Lists the years that have construction updates, taking no parameters. Only the year
        /// field of each ContructionStatus is set and the other fields stay at their defaults. A
        /// caller can use these values as the year argument of GetContructionStatusjson.
        /// </summary>
        public ContructionStatus[] GetContructionYearjson()
        {
            List<ContructionStatus> list = new List<ContructionStatus>();
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_GetConstructionYear", conn);
               
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        ContructionStatus objapi = new ContructionStatus();
                        objapi.year = Convert.ToString(ds.Tables[0].Rows[i]["year"]);
                       
                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    ContructionStatus objapi = new ContructionStatus();
                    objapi.year = "null";
                   
                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                ContructionStatus objapi = new ContructionStatus();
                objapi.year = "null";
              
                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion

        #region Empanelment
        /// <summary>
        /// Stores an empanelment request and returns "success" once the procedure has returned an
        /// EmplID row, the child documents are inserted and the mail is sent. ReraDoc and GstDoc
        /// must not be null; an empty list leaves an empty table, so no child rows or attachments
        /// are made for it. If the procedure returns no row, the method returns the empty EmplID.
        /// Exceptions are not caught here: they reach the caller after the finally block closes the
        /// connection.
        /// </summary>
        public string InsertEmpl(Empanelment empl)
        {
          
            DataTable DTRera = new DataTable();
            // ToDataTable turns the document list into a table whose columns are named after the
            // item's public properties, so the child inserts below can read row["state"],
            // row["rerano"] and row["reracerti"] by name.
            if(empl.ReraDoc.Count>0) DTRera = ToDataTable(empl.ReraDoc);

            DataTable DTGst = new DataTable();
            if (empl.GstDoc.Count > 0) DTGst = ToDataTable(empl.GstDoc);
            string EmplID = "";
            SqlCommand cmd = new SqlCommand("SP_InsertEmplDetails", conn);
            cmd.Parameters.AddWithValue("@company", empl.Company_Name);
            cmd.Parameters.AddWithValue("@entitytype", empl.entity_type);
            cmd.Parameters.AddWithValue("@name", empl.Name);
            cmd.Parameters.AddWithValue("@mobile", empl.Mobile);
            cmd.Parameters.AddWithValue("@email", empl.Email);
            cmd.Parameters.AddWithValue("@commaddress", empl.communication_address);
            cmd.Parameters.AddWithValue("@regaddress", empl.registered_address);
            cmd.Parameters.AddWithValue("@panno", empl.Pan_No);
            cmd.Parameters.AddWithValue("@pancerti", empl.pancerti);


            cmd.Parameters.AddWithValue("@Billing_City", empl.Billing_City);
            cmd.Parameters.AddWithValue("@Billing_Zip", empl.Billing_Zip);
            cmd.Parameters.AddWithValue("@Billing_Street", empl.Billing_Street);
            cmd.Parameters.AddWithValue("@Billing_State", empl.Billing_State);
            cmd.Parameters.AddWithValue("@Billing_Country", empl.Billing_Country);
            cmd.Parameters.AddWithValue("@Registered_City", empl.Registered_City);
            cmd.Parameters.AddWithValue("@Registered_Zip", empl.Registered_Zip);
            cmd.Parameters.AddWithValue("@Registered_Street", empl.Registered_Street);
            cmd.Parameters.AddWithValue("@Registered_State", empl.Registered_State);
            cmd.Parameters.AddWithValue("@Registered_Country", empl.Registered_Country);
            cmd.Parameters.AddWithValue("@Communication_City", empl.Communication_City);
            cmd.Parameters.AddWithValue("@Communication_Zip", empl.Communication_Zip);
            cmd.Parameters.AddWithValue("@Communication_Street", empl.Communication_Street);
            cmd.Parameters.AddWithValue("@Communication_State", empl.Communication_State);
            cmd.Parameters.AddWithValue("@Communication_Country", empl.Communication_Country);
            
            
            cmd.CommandType = CommandType.StoredProcedure;

            // The insert runs only if the connection is closed, which it is on a fresh per-call
            // instance; if it were open, nothing is executed and the empty EmplID is returned.
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
                try
                {
                SqlDataReader rdr = cmd.ExecuteReader();
                // Only the first row matters: the loop body returns "success", so it never reaches
                // a second Read.
                while (rdr.Read())
                {
                    EmplID = rdr["EmplID"].ToString();
                    // The reader must be closed before InsertRera and InsertGst run commands on
                    // the same connection, since a connection with an open data reader cannot run
                    // another command.
                    rdr.Close();
                    if (DTRera.Rows.Count > 0)
                    {
                        foreach (DataRow row in DTRera.Rows)
                        {
                            InsertRera(row,EmplID);
                        }
                    }
                    if (DTGst.Rows.Count > 0)
                    {
                        foreach (DataRow row in DTGst.Rows)
                        {
                            InsertGst(row,EmplID);
                        }
                    }


                    // Mailing happens after all rows are written. A send failure therefore throws
                    // after the parent and document rows are already stored.
                    MailMessage message = new MailMessage();
                    var smtp = new SmtpClient("smtp.office365.com");
                    message.From = new System.Net.Mail.MailAddress("partnerconnect@partners.example");
                    message.To.Add("reviewer.one@partners.example");
                    message.To.Add("reviewer.two@partners.example");
                    message.To.Add("support.one@vendor.example");
                    message.To.Add("support.two@vendor.example");
                    message.To.Add("support.three@mail.example");
                    message.To.Add("support.four@mail.example");
                    message.Subject = "CP Documents";
                    message.IsBodyHtml = true;
                    // Uploaded files are expected under images\EmplDocs in the application's
                    // physical folder; only the file name of each stored path is used.
                    string img = HostingEnvironment.ApplicationPhysicalPath + "images\\EmplDocs\\";

                    // Replacing backslashes with slashes lets Path.GetFileName strip directories
                    // written with either separator, e.g. "images\EmplDocs\pan.pdf" becomes
                    // "pan.pdf" and is appended to the folder path; a missing file makes the
                    // Attachment constructor throw.
                    message.Attachments.Add(new Attachment(img + Path.GetFileName(empl.pancerti.Replace('\\', '/'))));
                    if (DTRera.Rows.Count > 0)
                    {
                        foreach (DataRow row in DTRera.Rows)
                        {
                            message.Attachments.Add(new Attachment(img + Path.GetFileName(row["reracerti"].ToString().Replace('\\', '/'))));
                        }
                    }
                    if (DTGst.Rows.Count > 0)
                    {
                        foreach (DataRow row in DTGst.Rows)
                        {
                            message.Attachments.Add(new Attachment(img + Path.GetFileName(row["gstcerti"].ToString().Replace('\\', '/'))));
                        }
                    }
                    StreamReader reader = new StreamReader(HostingEnvironment.MapPath("~/Mailer/admin_mail.html"));
                    // Placeholders in the admin template are swapped by plain text replacement, so
                    // every occurrence of a token such as "user_name" is replaced, including
                    // inside longer words; a null value makes string.Replace remove the token.
                    message.Body = reader.ReadToEnd()
                    .Replace("user_name", empl.Name)
                    .Replace("user_mobile", empl.Mobile)
                    .Replace("user_email", empl.Email)
                    .Replace("user_company", empl.Company_Name)
                    .Replace("user_entitytype", empl.entity_type)
                    .Replace("user_commaddress", empl.communication_address)
                    .Replace("user_regaddress", empl.registered_address)
                    .Replace("user_pan", empl.Pan_No);
                    // Port 25 with EnableSsl set means the client upgrades the plain connection
                    // with STARTTLS before sending; the password comes from the SmtpPassword app
                    // setting.
                    smtp.Port = 25;
                    smtp.Credentials = new NetworkCredential("partnerconnect@partners.example", ConfigurationManager.AppSettings["SmtpPassword"]);
                    smtp.EnableSsl = true;
                    smtp.Send(message);
                    reader.Close();

                    return "success";
                   
                }
                }
                finally
                {
                    conn.Close();
                }
            }
            // Reached when the connection was not closed on entry or the procedure returned no
            // row; either way the returned EmplID is the empty string.
            conn.Close();
            return EmplID;
                
            }
            /// <summary>
            /// Inserts one RERA document row for the given EmplID. It depends on the caller's
            /// connection already being open with no active reader. Returns true only when exactly
            /// one row is affected, so a procedure that affects several rows, or one that
            /// suppresses row counts, yields false.
            /// </summary>
            public bool InsertRera(DataRow row, string EmplID)
            {
                SqlCommand cmd = new SqlCommand("SP_InsertEmplReraDocs", conn);
            cmd.Parameters.AddWithValue("@EmplID", EmplID);
            // Row values are passed as object; the types come from the columns ToDataTable built
            // from the document item's properties.
            cmd.Parameters.AddWithValue("@state", row["state"]);
            cmd.Parameters.AddWithValue("@rerano", row["rerano"]);
            cmd.Parameters.AddWithValue("@reracerti", row["reracerti"]);
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            
            int check = cmd.ExecuteNonQuery();

                if (check == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            
        }
        /// <summary>
        /// Inserts one GST document row for the given EmplID through the caller's open connection.
        /// It follows the same rule as InsertRera: true only when the affected count is exactly
        /// one.
        /// </summary>
        public bool InsertGst(DataRow row, string EmplID)
        {
            SqlCommand cmd = new SqlCommand("SP_InsertEmplGstDocs", conn);
            cmd.Parameters.AddWithValue("@EmplID", EmplID);
            cmd.Parameters.AddWithValue("@state", row["state"]);
            cmd.Parameters.AddWithValue("@gstno", row["gstno"]);
            cmd.Parameters.AddWithValue("@gstcerti", row["gstcerti"]);
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            
            
           int check = cmd.ExecuteNonQuery();

                if (check == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
           
        }
        /// <summary>
        /// Builds a DataTable named after T, with one column per public instance property in
        /// reflection order. It then adds one row per item, filling the values in that same order,
        /// so the column and value positions always match.
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);

            PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo prop in Props)
            {
                Type colType = prop.PropertyType;
                // DataTable columns cannot be typed as Nullable<T>, so an int? property becomes an
                // int column, and a null value is stored in that column.
                if ((colType.IsGenericType) && (colType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                {
                    colType = colType.GetGenericArguments()[0];
                }

                dataTable.Columns.Add(prop.Name, colType);
            }

            foreach (T item in items)
            {
                var values = new object[Props.Length];
                for (var i = 0; i < Props.Length; i++)
                {
                    values[i] = Props[i].GetValue(item, null);
                }

                dataTable.Rows.Add(values);
            }
            return dataTable;
        }
        #endregion

        #region Login
        /// <summary>
        /// Loads the state list from SP_StateList, mapping the "Statename" column into State. It
        /// returns one record of "null" text when there are no rows or on any failure.
        /// </summary>
        public StateInfo[] GetStatejson()
        {
            List<StateInfo> list = new List<StateInfo>();
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_StateList", conn);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        StateInfo objapi = new StateInfo();
                        objapi.StateId = Convert.ToString(ds.Tables[0].Rows[i]["StateId"]);
                        objapi.State = Convert.ToString(ds.Tables[0].Rows[i]["Statename"]);

                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    StateInfo objapi = new StateInfo();
                    objapi.StateId = "null";
                    objapi.State = "null";

                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                StateInfo objapi = new StateInfo();
                objapi.StateId = "null";
                objapi.State = "null";

                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Looks up partners by email and mails each match its stored password through SendMail. It
        /// sends one mail per matching row and returns Name with status "success". The Password
        /// field of the response is set to the text "null" rather than the stored value. No match
        /// gives status "fail". An exception, including a mail failure rethrown by SendMail, puts
        /// the exception text into both Password and status.
        /// </summary>
        public Empanelment[] ForgotPassword(string Email)
        {
            List<Empanelment> list = new List<Empanelment>();
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_GetEmplDetails", conn);
                cmd.Parameters.AddWithValue("@Email", Email);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Empanelment objapi = new Empanelment();
                        objapi.Password = "null";
                        objapi.Name = Convert.ToString(ds.Tables[0].Rows[i]["Name"]);
                        objapi.status = "success";
                        
                        SendMail(Convert.ToString(ds.Tables[0].Rows[i]["Name"]),Email,Convert.ToString(ds.Tables[0].Rows[i]["Password"]));
                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    Empanelment objapi = new Empanelment();
                    objapi.Password = "null";
                    objapi.status = "fail";
                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                Empanelment objapi = new Empanelment();
                objapi.Password = ex.ToString();
                objapi.status = ex.ToString();
                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Sends the forgotten-password mail built from forget_mail.html, with the tokens
        /// "user_name" and "user_pwd" replaced. Any failure is rethrown unchanged, so
        /// ForgotPassword's catch decides what the caller sees.
        /// </summary>
        private void SendMail(string name, string email,string pwd)
        {
            try
            {
                MailMessage message = new MailMessage();
                var smtp = new SmtpClient("smtp.office365.com");
                message.From = new System.Net.Mail.MailAddress("partnerconnect@partners.example");
                message.To.Add(email);
                message.Subject = "Password Mailer";
                message.IsBodyHtml = true;
                StreamReader reader = new StreamReader(HostingEnvironment.MapPath("~/Mailer/forget_mail.html"));
                message.Body = reader.ReadToEnd().Replace("user_name", name).Replace("user_pwd", pwd);
                smtp.Port = 25;
                smtp.Credentials = new NetworkCredential("partnerconnect@partners.example", ConfigurationManager.AppSettings["SmtpPassword"]);
                smtp.EnableSsl = true;
                smtp.Send(message);
                // The template reader is closed only after a successful send; if Send throws, this
                // line is skipped.
                reader.Close();

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks whether an email is registered, using the same procedure as ForgotPassword. It
        /// returns one record per match with status "Exist", or one record with an empty Email and
        /// status "Fail". On an exception the status carries the exception text instead.
        /// </summary>
        public Empanelment[] GetEmpl(string Email)
        {

            List<Empanelment> list = new List<Empanelment>();
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_GetEmplDetails", conn);
                cmd.Parameters.AddWithValue("@Email", Email);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Empanelment objapi = new Empanelment();
                        objapi.Email = Convert.ToString(ds.Tables[0].Rows[i]["Email"]);
                        objapi.status = "Exist";
                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    Empanelment objapi = new Empanelment();
                    objapi.Email = "";
                    objapi.status = "Fail";
                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                Empanelment objapi = new Empanelment();
                objapi.Email = "";
                objapi.status = ex.ToString();
                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }

        }
        /// <summary>
        /// Returns the country list from SP_CountryList, mapping the "Country" column into
        /// CountryName. It returns one record of "null" text on no rows or any failure.
        /// </summary>
        public Country[] GetCountryjson()
        {
            List<Country> list = new List<Country>();
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_CountryList", conn);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Country objapi = new Country();
                        objapi.CountryId = Convert.ToString(ds.Tables[0].Rows[i]["CountryId"]);
                        objapi.CountryName = Convert.ToString(ds.Tables[0].Rows[i]["Country"]);
                        
                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    Country objapi = new Country();
                    objapi.CountryId = "null";
                    objapi.CountryName = "null";

                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                Country objapi = new Country();
                objapi.CountryId = "null";
                objapi.CountryName = "null";

                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Returns the states for the given country from SP_StateInfoList, mapping the "State"
        /// column into StateName. It has the same single-"null"-record fallback as the other
        /// lookups.
        /// </summary>
        public State[] GetStateDatajson(string Country)
        {
            List<State> list = new List<State>();
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_StateInfoList", conn);
                cmd.Parameters.AddWithValue("@Country", Country);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        State objapi = new State();
                        objapi.StateId = Convert.ToString(ds.Tables[0].Rows[i]["StateId"]);
                        objapi.StateName = Convert.ToString(ds.Tables[0].Rows[i]["State"]);

                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    State objapi = new State();
                    objapi.StateId = "null";
                    objapi.StateName = "null";

                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                State objapi = new State();
                objapi.StateId = "null";
                objapi.StateName = "null";

                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Returns the cities for the given state from SP_CityList, mapping "CityId" and "City". It
        /// has the same single-"null"-record fallback when nothing matches or the call fails.
        /// </summary>
        public City[] GetCityjson(string State)
        {
            List<City> list = new List<City>();
            try
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                SqlCommand cmd = new SqlCommand("SP_CityList", conn);
                cmd.Parameters.AddWithValue("@State", State);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        City objapi = new City();
                        objapi.CityId = Convert.ToString(ds.Tables[0].Rows[i]["CityId"]);
                        objapi.CityName = Convert.ToString(ds.Tables[0].Rows[i]["City"]);

                        list.Add(objapi);
                    }
                    return list.ToArray();
                }
                else
                {
                    City objapi = new City();
                    objapi.CityId = "null";
                    objapi.CityName = "null";

                    list.Add(objapi);
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                City objapi = new City();
                objapi.CityId = "null";
                objapi.CityName = "null";

                list.Add(objapi);
                return list.ToArray();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Fetches the stored password for a user id, returning one record per row with status
        /// "success". No rows gives the text "null" with status "fail". An exception puts the
        /// exception text into both fields.
        /// </summary>
        public Empanelment[] GetPassword(string userid)
        {
            {
                List<Empanelment> list = new List<Empanelment>();
                try
                {
                    if (conn.State != ConnectionState.Open) conn.Open();
                    SqlCommand cmd = new SqlCommand("SP_getpassword", conn);
                    cmd.Parameters.AddWithValue("@userid", userid);
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.StoredProcedure;
                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            Empanelment objapi = new Empanelment();
                            objapi.Password = Convert.ToString(ds.Tables[0].Rows[i]["password"]);
                            objapi.status = "success";
                            list.Add(objapi);
                        }
                        return list.ToArray();
                    }
                    else
                    {
                        Empanelment objapi = new Empanelment();
                       objapi.Password = "null";
                        objapi.status = "fail";
                        list.Add(objapi);
                        return list.ToArray();
                    }
                }
                catch (Exception ex)
                {
                    Empanelment objapi = new Empanelment();
                    objapi.Password = ex.ToString();
                    objapi.status = ex.ToString();
                    list.Add(objapi);
                    return list.ToArray();
                }
                finally
                {
                    conn.Close();
                }
            }

        }
        public Empanelment[] ChangePassword(string userid,string newpwd)
        {
            {
                List<Empanelment> list = new List<Empanelment>();
                try
                {

                    SqlCommand cmd = new SqlCommand("SP_UpdatePassword", conn);

                cmd.Parameters.AddWithValue("@userid", userid);
                cmd.Parameters.AddWithValue("@password", newpwd);
                cmd.CommandType = CommandType.StoredProcedure;
               
            
                // The update runs only when the connection is closed, as it is on a fresh per-call
                // instance; otherwise the method returns an empty array without executing
                // anything.
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        Empanelment objapi = new Empanelment();
                        objapi.status = rdr["@outStatus"].ToString();
                        list.Add(objapi);
                    }
                }
                    return list.ToArray();
                }
                catch (Exception ex)
                {
                    Empanelment objapi = new Empanelment();
                    objapi.Password = ex.ToString();
                    objapi.status = ex.ToString();
                    list.Add(objapi);
                    return list.ToArray();
                }
                finally
                {
                    // Closing the connection also closes the reader opened above, since that
                    // reader is never closed explicitly.
                    conn.Close();
                }
            }


        }
        #endregion
    }
}
