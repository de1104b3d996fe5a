// Calls the running service (start.sh) over HTTP as the app does, on rows each test puts into MariaDB itself.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using MySqlConnector;
using Xunit;

namespace EltaNor.Tests
{
    /// <summary>
    /// Each test makes its own keys (random project numbers and years, GUID-based emails and tags),
    /// so rows left by earlier runs seldom change its answers. Nothing is deleted afterwards.
    /// </summary>
    public class ServiceTests
    {
        const string Service = "http://127.0.0.1:8080/CPService.svc/";
        const string Database = "Server=127.0.0.1;Database=eltanor;User ID=eltanor;Password=eltanor";
        /// <summary>
        /// Four directories above the test binaries' folder. The tests expect this to be the folder
        /// that holds both src and stubs.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        /// <summary>
        /// Folder where the tests expect the service to leave each sent mail as an .eml file.
        /// </summary>
        static readonly string Outbox = Path.Combine(Root, "stubs", "outbox");
        static readonly HttpClient Http = new HttpClient();
        static readonly Random Rnd = new Random();

        static JsonElement Get(string query)
        {
            // Blocks on .Result. A non-success HTTP status makes GetStringAsync throw, wrapped in
            // an AggregateException, and that fails the test.
            return JsonDocument.Parse(Http.GetStringAsync(Service + query).Result).RootElement;
        }

        static string[] Field(JsonElement rows, string name)
        {
            // Every value is read with GetString, so the service must send each field as a JSON
            // string, ids and numbers included. A number, or a missing property, throws.
            return rows.EnumerateArray().Select(r => r.GetProperty(name).GetString()).ToArray();
        }

        // Runs one statement with @p0, @p1... bound to values: a SELECT's first value, else the new row's id.
        static long Sql(string sql, params object[] values)
        {
            using var conn = new MySqlConnection(Database);
            conn.Open();
            using var cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
            object result = cmd.ExecuteScalar();
            // An INSERT returns no result set, so ExecuteScalar gives null and the new
            // AUTO_INCREMENT id is returned instead. SELECT COUNT(*) gives its count converted to
            // long.
            return result == null ? cmd.LastInsertedId : Convert.ToInt64(result);
        }

        static string NewEmail()
        {
            // Ten hex digits from a new GUID make each address fresh, which lets MailsTo pick out
            // only this test's mail.
            return "partner" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@test.example";
        }

        static string[] MailsTo(string address)
        {
            // A missing folder means nothing was written yet, so the method answers an empty list
            // instead of throwing.
            if (!Directory.Exists(Outbox)) return new string[0];
            // This is a plain substring match anywhere in the file, headers or body.
            return Directory.GetFiles(Outbox, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray();
        }

        [Fact]
        public void ContactUsListsTheProjectsEntries()
        {
            // The upper bound of Next is exclusive, so projects run from 100000 to 999998.
            int project = Rnd.Next(100000, 999999);
            long first = Sql("INSERT INTO contact_us (projectid, title, description) VALUES (@p0, 'Sales', 'Call 020 555 0101')", project);
            Sql("INSERT INTO contact_us (projectid, title, description) VALUES (@p0, 'Site office', 'Plot 4, Hinjewadi')", project);

            var rows = Get("GetContactUsjson?projectid=" + project);
            // Comparing whole arrays also requires the rows to come back in insertion order.
            Assert.Equal(new[] { "Sales", "Site office" }, Field(rows, "title"));
            Assert.Equal(new[] { "Call 020 555 0101", "Plot 4, Hinjewadi" }, Field(rows, "description"));
            // The projectid field of the first row must equal that row's own id (first), not the
            // project number.
            Assert.Equal(first.ToString(), Field(rows, "projectid")[0]);
        }

        [Fact]
        public void ConstructionYearsAndUpdatesOfAMonth()
        {
            int project = Rnd.Next(100000, 999999);
            string year = Rnd.Next(3000, 9000).ToString();
            Sql("INSERT INTO construction_status (projectid, title, description, image, month, year) VALUES (@p0, 'Slab', 'Level 3 cast', 'slab.jpg', '5', @p1)", project, year);
            Sql("INSERT INTO construction_status (projectid, title, description, image, month, year) VALUES (@p0, 'Paint', 'Facade', 'paint.jpg', '6', @p1)", project, year);

            // The year list is not filtered by project, so only the presence of this year is
            // checked.
            Assert.Contains(year, Field(Get("GetContructionYearjson"), "year"));
            // Single requires the month filter to drop the month-6 row that shares the same
            // project and year.
            var update = Get($"GetContructionStatusjson?projectid={project}&year={year}&month=5").EnumerateArray().Single();
            Assert.Equal(project.ToString(), update.GetProperty("projectid").GetString());
            Assert.Equal("Slab", update.GetProperty("title").GetString());
            Assert.Equal("Level 3 cast", update.GetProperty("description").GetString());
            Assert.Equal("slab.jpg", update.GetProperty("image").GetString());
            Assert.Equal("5", update.GetProperty("month").GetString());
            Assert.Equal(year, update.GetProperty("year").GetString());
        }

        [Fact]
        public void AddressListsFollowCountryAndState()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            long country = Sql("INSERT INTO countries (Country) VALUES (@p0)", "Country " + tag);
            long state = Sql("INSERT INTO states (CountryId, Statename) VALUES (@p0, @p1)", country, "State A " + tag);
            Sql("INSERT INTO states (CountryId, Statename) VALUES (@p0, @p1)", country, "State B " + tag);
            long city = Sql("INSERT INTO cities (StateId, City) VALUES (@p0, @p1)", state, "City " + tag);

            var countries = Get("GetCountryjson");
            Assert.Contains(countries.EnumerateArray(), c => c.GetProperty("CountryId").GetString() == country.ToString()
                && c.GetProperty("CountryName").GetString() == "Country " + tag);
            // The Country key takes the country id. Both states must come back in insertion order
            // under StateName.
            Assert.Equal(new[] { "State A " + tag, "State B " + tag }, Field(Get("GetStateDatajson?Country=" + country), "StateName"));
            var cities = Get("GetCityjson?State=" + state);
            Assert.Equal(new[] { city.ToString() }, Field(cities, "CityId"));
            Assert.Equal(new[] { "City " + tag }, Field(cities, "CityName"));
            // The field names here are StateId and State, unlike StateName in the per-country
            // list.
            var all = Get("GetStatejson");
            Assert.Contains(all.EnumerateArray(), s => s.GetProperty("StateId").GetString() == state.ToString()
                && s.GetProperty("State").GetString() == "State A " + tag);
        }

        [Fact]
        public void GetEmplFindsARegisteredEmail()
        {
            string email = NewEmail();
            // The row has no password. Only the email has to match for the answer to be Exist.
            Sql("INSERT INTO empanelment (name, email) VALUES ('Ravi Kulkarni', @p0)", email);

            var row = Get("GetEmpl?Email=" + email).EnumerateArray().Single();
            Assert.Equal(email, row.GetProperty("Email").GetString());
            Assert.Equal("Exist", row.GetProperty("status").GetString());
        }

        [Fact]
        public void GetPasswordAnswersTheChangedPassword()
        {
            string email = NewEmail();
            Sql("INSERT INTO empanelment (name, email, password) VALUES ('Meera Joshi', @p0, 'old-pass')", email);

            // ChangePassword answers a one-row array. GetPassword must then return the new value
            // in its Password field.
            Assert.Equal(new[] { "success" }, Field(Get($"ChangePassword?userid={email}&newpwd=new-pass-7"), "status"));
            var row = Get("GetPassword?userid=" + email).EnumerateArray().Single();
            Assert.Equal("new-pass-7", row.GetProperty("Password").GetString());
            Assert.Equal("success", row.GetProperty("status").GetString());
        }

        [Fact]
        public void UnknownKeysAnswerThePlaceholderOrFail()
        {
            string email = NewEmail();
            // State -1 has no cities. The answer is still one row, whose fields hold the
            // four-letter string "null" rather than JSON null, because GetString on JSON null
            // would give null.
            var city = Get("GetCityjson?State=-1").EnumerateArray().Single();
            Assert.Equal("null", city.GetProperty("CityId").GetString());
            Assert.Equal("null", city.GetProperty("CityName").GetString());
            // The case differs by operation: GetEmpl answers Fail, and the password operations
            // answer fail.
            Assert.Equal(new[] { "Fail" }, Field(Get("GetEmpl?Email=" + email), "status"));
            Assert.Equal(new[] { "fail" }, Field(Get($"ChangePassword?userid={email}&newpwd=x"), "status"));
            Assert.Equal(new[] { "fail" }, Field(Get("GetPassword?userid=" + email), "status"));
        }

        [Fact]
        public void InsertEmplStoresThePartnerAndMailsTheReviewers()
        {
            string email = NewEmail(), tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string docs = Path.Combine(Root, "src", "images", "EmplDocs");
            string[] files = { "pan-" + tag + ".pdf", "rera-" + tag + ".pdf", "gst-" + tag + ".pdf" };
            // src/images/EmplDocs must already exist, or WriteAllText throws. The service is sent
            // only these file names and is expected to attach the files it finds there.
            foreach (string file in files) File.WriteAllText(Path.Combine(docs, file), "scan of " + file);
            // Property names are serialized as written, so they must match the JSON member names
            // the service reads. ReraDoc and GstDoc each carry one entry.
            string body = JsonSerializer.Serialize(new
            {
                Company_Name = "Acme Realty", entity_type = "LLP", Name = "Asha Rao", Mobile = "9800000001", Email = email,
                communication_address = "1 MG Road, Pune", registered_address = "2 FC Road, Pune", Pan_No = "ABCDE1234F",
                pancerti = files[0], Billing_City = "Pune", Registered_City = "Pune", Communication_City = "Pune",
                ReraDoc = new[] { new { state = "MH", rerano = "P52100012345", reracerti = files[1] } },
                GstDoc = new[] { new { state = "MH", gstno = "27ABCDE1234F1Z5", gstcerti = files[2] } }
            });

            var answer = Http.PostAsync(Service + "InsertEmpl", new StringContent(body, Encoding.UTF8, "application/json")).Result;
            Assert.Equal("\"success\"", answer.Content.ReadAsStringAsync().Result);
            // Finds the stored row by the fresh email and the certificate name. Its EmplID then
            // ties the document rows checked below to this partner.
            long id = Sql("SELECT EmplID FROM empanelment WHERE email = @p0 AND pancerti = @p1 AND Billing_City = 'Pune'", email, files[0]);
            Assert.Equal(1, Sql("SELECT COUNT(*) FROM empl_rera_docs WHERE EmplID = @p0 AND rerano = 'P52100012345' AND reracerti = @p1", id, files[1]));
            Assert.Equal(1, Sql("SELECT COUNT(*) FROM empl_gst_docs WHERE EmplID = @p0 AND gstno = '27ABCDE1234F1Z5' AND gstcerti = @p1", id, files[2]));

            // Single means exactly one mail in the outbox names this fresh email.
            string mail = MailsTo(email).Single();
            Assert.Contains("Subject: CP Documents", mail);
            foreach (string reviewer in new[] { "reviewer.one@partners.example", "reviewer.two@partners.example", "support.one@vendor.example",
                "support.two@vendor.example", "support.three@mail.example", "support.four@mail.example" })
                Assert.Contains(reviewer, mail.Substring(0, mail.IndexOf("Subject:")));
            foreach (string value in new[] { "Asha Rao", "9800000001", "Acme Realty", "LLP", "1 MG Road, Pune", "2 FC Road, Pune", "ABCDE1234F" })
                Assert.Contains(value, mail);
            foreach (string file in files)
            {
                Assert.Contains("filename=" + file, mail);
                // Each file holds about 24 bytes, for example "scan of pan-" plus eight hex digits
                // and ".pdf". That encodes to 32 base64 characters, short enough to stay on one
                // line in the mail.
                Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("scan of " + file)), mail);
            }

            // The connection goes back to the pool: a second empanelment opens no new session.
            string sessions = "SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE USER = 'eltanor'";
            // The test's own connection is counted too. MySqlConnector pools it and keeps it open,
            // so it adds the same one to both counts.
            long open = Sql(sessions);
            // The same body is posted again and stores a second row. Only the HTTP status is
            // checked here.
            Http.PostAsync(Service + "InsertEmpl", new StringContent(body, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            Assert.Equal(open, Sql(sessions));
        }

        [Fact]
        public void ForgotPasswordMailsThePartnerOrFails()
        {
            string email = NewEmail(), unknown = NewEmail();
            Sql("INSERT INTO empanelment (name, email, password) VALUES ('Kiran Patil', @p0, 'kp-pass-42')", email);

            var row = Get("ForgotPassword?Email=" + email).EnumerateArray().Single();
            Assert.Equal("success", row.GetProperty("status").GetString());
            // The password is not echoed in the answer. It must reach the partner by mail instead,
            // checked below.
            Assert.Equal("null", row.GetProperty("Password").GetString());
            string mail = MailsTo(email).Single();
            Assert.Contains("To: " + email, mail);
            Assert.Contains("Kiran Patil", mail);
            Assert.Contains("kp-pass-42", mail);

            Assert.Equal(new[] { "fail" }, Field(Get("ForgotPassword?Email=" + unknown), "status"));
            // An unknown email gives fail and must not produce any mail.
            Assert.Empty(MailsTo(unknown));
        }
    }
}
