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
    public class ServiceTests
    {
        const string Service = "http://127.0.0.1:8080/CPService.svc/";
        const string Database = "Server=127.0.0.1;Database=eltanor;User ID=eltanor;Password=eltanor";
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        static readonly string Outbox = Path.Combine(Root, "stubs", "outbox");
        static readonly HttpClient Http = new HttpClient();
        static readonly Random Rnd = new Random();

        static JsonElement Get(string query)
        {
            return JsonDocument.Parse(Http.GetStringAsync(Service + query).Result).RootElement;
        }

        static string[] Field(JsonElement rows, string name)
        {
            return rows.EnumerateArray().Select(r => r.GetProperty(name).GetString()).ToArray();
        }

        static long Insert(string sql, params object[] values)
        {
            using var conn = new MySqlConnection(Database);
            conn.Open();
            using var cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
            cmd.ExecuteNonQuery();
            return cmd.LastInsertedId;
        }

        static long Count(string sql, params object[] values)
        {
            using var conn = new MySqlConnection(Database);
            conn.Open();
            using var cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return Convert.ToInt64(cmd.ExecuteScalar());
        }

        static string NewEmail()
        {
            return "partner" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@test.example";
        }

        static string[] MailsTo(string address)
        {
            if (!Directory.Exists(Outbox)) return new string[0];
            return Directory.GetFiles(Outbox, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray();
        }

        [Fact]
        public void ContactUsListsTheProjectsEntries()
        {
            int project = Rnd.Next(100000, 999999);
            long first = Insert("INSERT INTO contact_us (projectid, title, description) VALUES (@p0, 'Sales', 'Call 020 555 0101')", project);
            Insert("INSERT INTO contact_us (projectid, title, description) VALUES (@p0, 'Site office', 'Plot 4, Hinjewadi')", project);

            var rows = Get("GetContactUsjson?projectid=" + project);
            Assert.Equal(new[] { "Sales", "Site office" }, Field(rows, "title"));
            Assert.Equal(new[] { "Call 020 555 0101", "Plot 4, Hinjewadi" }, Field(rows, "description"));
            Assert.Equal(first.ToString(), Field(rows, "projectid")[0]);
        }

        [Fact]
        public void ConstructionYearsAndUpdatesOfAMonth()
        {
            int project = Rnd.Next(100000, 999999);
            string year = Rnd.Next(3000, 9000).ToString();
            Insert("INSERT INTO construction_status (projectid, title, description, image, month, year) VALUES (@p0, 'Slab', 'Level 3 cast', 'slab.jpg', '5', @p1)", project, year);
            Insert("INSERT INTO construction_status (projectid, title, description, image, month, year) VALUES (@p0, 'Paint', 'Facade', 'paint.jpg', '6', @p1)", project, year);

            Assert.Contains(year, Field(Get("GetContructionYearjson"), "year"));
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
            long country = Insert("INSERT INTO countries (Country) VALUES (@p0)", "Country " + tag);
            long state = Insert("INSERT INTO states (CountryId, Statename) VALUES (@p0, @p1)", country, "State A " + tag);
            Insert("INSERT INTO states (CountryId, Statename) VALUES (@p0, @p1)", country, "State B " + tag);
            long city = Insert("INSERT INTO cities (StateId, City) VALUES (@p0, @p1)", state, "City " + tag);

            var countries = Get("GetCountryjson");
            Assert.Contains(countries.EnumerateArray(), c => c.GetProperty("CountryId").GetString() == country.ToString()
                && c.GetProperty("CountryName").GetString() == "Country " + tag);
            Assert.Equal(new[] { "State A " + tag, "State B " + tag }, Field(Get("GetStateDatajson?Country=" + country), "StateName"));
            var cities = Get("GetCityjson?State=" + state);
            Assert.Equal(new[] { city.ToString() }, Field(cities, "CityId"));
            Assert.Equal(new[] { "City " + tag }, Field(cities, "CityName"));
            var all = Get("GetStatejson");
            Assert.Contains(all.EnumerateArray(), s => s.GetProperty("StateId").GetString() == state.ToString()
                && s.GetProperty("State").GetString() == "State A " + tag);
        }

        [Fact]
        public void GetEmplFindsARegisteredEmail()
        {
            string email = NewEmail();
            Insert("INSERT INTO empanelment (name, email) VALUES ('Ravi Kulkarni', @p0)", email);

            var row = Get("GetEmpl?Email=" + email).EnumerateArray().Single();
            Assert.Equal(email, row.GetProperty("Email").GetString());
            Assert.Equal("Exist", row.GetProperty("status").GetString());
        }

        [Fact]
        public void GetPasswordAnswersTheChangedPassword()
        {
            string email = NewEmail();
            Insert("INSERT INTO empanelment (name, email, password) VALUES ('Meera Joshi', @p0, 'old-pass')", email);

            Assert.Equal(new[] { "success" }, Field(Get($"ChangePassword?userid={email}&newpwd=new-pass-7"), "status"));
            var row = Get("GetPassword?userid=" + email).EnumerateArray().Single();
            Assert.Equal("new-pass-7", row.GetProperty("Password").GetString());
            Assert.Equal("success", row.GetProperty("status").GetString());
        }

        [Fact]
        public void UnknownKeysAnswerThePlaceholderOrFail()
        {
            string email = NewEmail();
            var city = Get("GetCityjson?State=-1").EnumerateArray().Single();
            Assert.Equal("null", city.GetProperty("CityId").GetString());
            Assert.Equal("null", city.GetProperty("CityName").GetString());
            Assert.Equal(new[] { "Fail" }, Field(Get("GetEmpl?Email=" + email), "status"));
            Assert.Equal(new[] { "fail" }, Field(Get($"ChangePassword?userid={email}&newpwd=x"), "status"));
            Assert.Equal(new[] { "fail" }, Field(Get("GetPassword?userid=" + email), "status"));
        }
    }
}
