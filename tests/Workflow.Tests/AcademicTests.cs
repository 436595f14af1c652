/*
 * Runs one theory over four academic lookup controllers on HTTP, each case giving the route and
 * the JSON name of the code the server assigns. Three local functions add a row and return its
 * code, read one row's name, and list all codes in ascending order. The steps add two rows, edit
 * the second, delete the first, and expect a 404 with its message when the first is read again.
 */
using System.Linq;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    public class AcademicTests : IClassFixture<WorkflowFactory>
    {
        private readonly WorkflowFactory _factory;

        public AcademicTests(WorkflowFactory factory)
        {
            _factory = factory;
        }

        [Theory]
        [InlineData("AcademicActivityType", "activityTypeCode")]
        [InlineData("AcademicAgencyNature", "agencyNatureCode")]
        [InlineData("AcademicAgencyType", "agencyTypeCode")]
        [InlineData("AcademicAuthorOrder", "authorOrderCode")]
        public async Task ListGetAddEditAndDeleteOverHttp(string controller, string codeName)
        {
            var client = _factory.CreateClient();
            string url = "/api/" + controller;
            // Posts both names and returns the new row's code from the response property named by
            // codeName; any status other than 200 fails with the response body as the message.
            async Task<int> Add(string name)
            {
                var response = await client.PostAsJsonAsync(url, new { Name = name, Arabic_Name = "ع " + name });
                Assert.True(response.StatusCode == HttpStatusCode.OK, await response.Content.ReadAsStringAsync());
                return (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty(codeName).GetInt32();
            }
            async Task<string> NameOf(int code) => (await client.GetFromJsonAsync<JsonElement>(url + "/" + code)).GetProperty("name").GetString();
            // Sorting lets the list be compared with the added codes in order, whatever order the
            // server returns them in.
            async Task<int[]> Codes() => (await client.GetFromJsonAsync<JsonElement>(url)).EnumerateArray().Select(p => p.GetProperty(codeName).GetInt32()).OrderBy(p => p).ToArray();

            int first = await Add("first");
            int second = await Add("second");
            // The list must hold exactly these two codes, so each controller's table has to be
            // empty when its case starts.
            Assert.Equal(new[] { first, second }, await Codes());
            Assert.Equal("second", await NameOf(second));
            Assert.Equal("first", await NameOf(first));

            var put = await client.PutAsJsonAsync(url + "/" + second, new { Name = "edited", Arabic_Name = "ع" });
            Assert.Equal(HttpStatusCode.OK, put.StatusCode);
            Assert.Equal("edited", await NameOf(second));
            // Reading the first row again shows the edit touched only the addressed code.
            Assert.Equal("first", await NameOf(first));

            Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync(url + "/" + first)).StatusCode);
            Assert.Equal(new[] { second }, await Codes());

            var missing = await client.GetAsync(url + "/" + first);
            Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
            Assert.Equal("The requested record does not exist.", (await missing.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("message").GetString());
        }
    }
}
