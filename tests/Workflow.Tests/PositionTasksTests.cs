/*
 * Drives the /api/PositionTasks endpoints over HTTP through the shared factory's client. Each test
 * starts with seeded departments and positions but no tasks, adds its own tasks, and reads
 * responses as camelCase JSON. Lists are sorted by task code, and errors are checked by status and
 * message text.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    public class PositionTasksTests : IClassFixture<WorkflowFactory>
    {
        private const string Url = "/api/PositionTasks";
        private readonly WorkflowFactory _factory;
        private readonly HttpClient _client;

        public PositionTasksTests(WorkflowFactory factory)
        {
            _factory = factory;
            _client = factory.CreateClient();
            using var scope = factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<WorkflowContext>();
            // xUnit builds a new instance for each test but shares the factory and its database,
            // so the seed rows are added only when D1 is not there yet.
            if (context.Departments.Find("D1") == null)
            {
                context.Departments.AddRange(new Department { DepartmentCode = "D1", Name = "Finance", ArabicName = "المالية" },
                    new Department { DepartmentCode = "D2", Name = "Stores", ArabicName = "المخازن" });
                context.Positions.AddRange(new Position { PositionCode = "P1", Name = "Accountant", ArabicName = "محاسب" },
                    new Position { PositionCode = "P2", Name = "Driver", ArabicName = "سائق" });
                context.SaveChanges();
            }
            // Tasks from earlier tests are removed; the seeded departments and positions stay.
            WorkflowFactory.Scalar("DELETE FROM positiontaskss");
        }

        /// <summary>
        /// The JSON client writes camelCase names, so the casing here does not matter. The id stays
        /// 0 for adds and carries the stored key for edits.
        /// </summary>
        private static object Row(string code, string department, string position, string name, int id = 0) =>
            new { PositionTasksCode = id, TaskCode = code, DepartmentCode = department, positionCode = position, TaskName = name, TaskArabicName = "مهمة " + name };

        private async Task<HttpResponseMessage> Add(string code, string department = "D1", string position = "P1", string name = "task")
        {
            return await _client.PostAsJsonAsync(Url, Row(code, department, position, name));
        }

        /// <summary>
        /// Sorting by taskCode keeps indexes stable: after T-1 and T-2 are added, element 1 is
        /// always T-2.
        /// </summary>
        private async Task<JsonElement[]> List() =>
            (await _client.GetFromJsonAsync<JsonElement>(Url + "/GetPositionTasksList")).EnumerateArray().OrderBy(p => p.GetProperty("taskCode").GetString()).ToArray();

        /// <summary>
        /// Keys are assigned by the server, so they are found by task code; Single fails if the
        /// code is absent or appears twice.
        /// </summary>
        private async Task<int> IdOf(string code) =>
            (await List()).Single(p => p.GetProperty("taskCode").GetString() == code).GetProperty("positionTasksCode").GetInt32();

        private static string[] Codes(JsonElement items) => items.EnumerateArray().Select(p => p.GetProperty("taskCode").GetString()).OrderBy(p => p).ToArray();

        /// <summary>
        /// Error bodies must be JSON with a message property, and both the status and the exact
        /// text must match.
        /// </summary>
        private static async Task AssertError(HttpResponseMessage response, HttpStatusCode status, string message)
        {
            Assert.Equal(status, response.StatusCode);
            Assert.Equal(message, (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("message").GetString());
        }

        [Fact]
        public async Task SearchFiltersByFieldsQuickSearchesAndPages()
        {
            // T-1 is D1/P1 (Finance, Accountant), T-2 is D1/P2 (Driver), and T-3 is D2/P1
            // (Stores).
            await Add("T-1", "D1", "P1", "Close ledger");
            await Add("T-2", "D1", "P2", "Deliver mail");
            await Add("T-3", "D2", "P1", "Count stock");
            async Task<string> Search(object search)
            {
                var response = await _client.PostAsJsonAsync(Url + "/SearchPositionTasks", search);
                var page = await response.Content.ReadFromJsonAsync<JsonElement>();
                // A result reads as the sorted codes plus the total count, for example "T-1,T-2 of
                // 2".
                return string.Join(",", Codes(page.GetProperty("items"))) + " of " + page.GetProperty("count").GetInt32();
            }

            Assert.Equal("T-1,T-2 of 2", await Search(new { SrchDepartment = "D1" }));
            Assert.Equal("T-3 of 1", await Search(new { SrchName = "stock" }));
            // Quick search matches the position's name: Driver is P2, so only T-2 comes back.
            Assert.Equal("T-2 of 1", await Search(new { IsQuickSearch = true, SrchQuickSearch = "Driver" }));
            // It also matches the department's Arabic name, here the one for D2, which picks T-3.
            Assert.Equal("T-3 of 1", await Search(new { IsQuickSearch = true, SrchQuickSearch = "المخازن" }));
            // Quick search and field filters combine: Accountant matches T-1 and T-3 through P1,
            // and department D2 leaves only T-3.
            Assert.Equal("T-3 of 1", await Search(new { IsQuickSearch = true, SrchQuickSearch = "Accountant", SrchDepartment = "D2" }));
            // With IsQuickSearch false the quick search text is ignored, so all three tasks come
            // back.
            Assert.Equal("T-1,T-2,T-3 of 3", await Search(new { IsQuickSearch = false, SrchQuickSearch = "Driver" }));
            // Page 2 of size 2, sorted by code, holds only T-3, while count stays the total of 3.
            Assert.Equal("T-3 of 3", await Search(new { PagingRequest = new { PageNumber = 2, PageSize = 2, SortBy = "TaskCode" } }));
        }

        [Fact]
        public async Task ListReturnsEveryTask()
        {
            await Add("T-1", name: "first");
            await Add("T-2", name: "second");
            Assert.Equal(new[] { "first", "second" }, (await List()).Select(p => p.GetProperty("taskName").GetString()));
        }

        [Fact]
        public async Task GetByIdPicksTheTaskOrSaysItDoesNotExist()
        {
            await Add("T-1", name: "first");
            await Add("T-2", "D2", "P2", "second");
            int id = await IdOf("T-2");
            var task = await _client.GetFromJsonAsync<JsonElement>(Url + "/" + id);
            Assert.Equal(("second", "D2", "P2"), (task.GetProperty("taskName").GetString(), task.GetProperty("departmentCode").GetString(), task.GetProperty("positionCode").GetString()));
            await AssertError(await _client.GetAsync(Url + "/" + (id + 100)), HttpStatusCode.NotFound, "The requested record does not exist.");
        }

        [Fact]
        public async Task AddStoresTheTaskUnlessItsCodeIsTakenInAnyCase()
        {
            var response = await Add("T-1", "D2", "P2", "first");
            Assert.True(await response.Content.ReadFromJsonAsync<bool>());
            Assert.Equal("first", (await List()).Single().GetProperty("taskName").GetString());
            // Lower-case t-1 collides with T-1, so the code check ignores case, and the list still
            // holds one task.
            await AssertError(await Add("t-1", name: "again"), HttpStatusCode.BadRequest, "This task code is already used by another task.");
            Assert.Single(await List());
        }

        [Fact]
        public async Task EditChangesTheTaskAndKeepsCodesUnique()
        {
            await Add("T-1", name: "first");
            await Add("T-2", name: "second");
            int id = await IdOf("T-2");
            // The task keeps its own code T-2, so an edit is not refused for matching itself.
            var response = await _client.PutAsJsonAsync(Url + "/" + id, Row("T-2", "D2", "P2", "edited", id));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal(new[] { "first", "edited" }, (await List()).Select(p => p.GetProperty("taskName").GetString()));
            Assert.Equal("D2", (await List())[1].GetProperty("departmentCode").GetString());
            // Changing T-2's code to T-1 clashes with the other task and is refused, so the stored
            // code stays T-2.
            await AssertError(await _client.PutAsJsonAsync(Url + "/" + id, Row("T-1", "D1", "P1", "taken", id)), HttpStatusCode.BadRequest, "This task code is already used by another task.");
            Assert.Equal("T-2", (await List())[1].GetProperty("taskCode").GetString());
        }

        [Fact]
        public async Task DeleteRemovesTheTaskOrSaysItDoesNotExist()
        {
            await Add("T-1");
            await Add("T-2");
            int id = await IdOf("T-1");
            Assert.Equal(HttpStatusCode.OK, (await _client.DeleteAsync(Url + "/" + id)).StatusCode);
            Assert.Equal("T-2", (await List()).Single().GetProperty("taskCode").GetString());
            await AssertError(await _client.DeleteAsync(Url + "/" + id), HttpStatusCode.NotFound, "The requested record does not exist.");
        }

        [Fact]
        public async Task GetAllByPositionReturnsThatPositionsTasks()
        {
            await Add("T-1", "D1", "P1");
            await Add("T-2", "D1", "P2");
            await Add("T-3", "D2", "P2");
            // Only the position matters: T-2 and T-3 are in different departments but both use P2.
            // An unknown position gives an empty list, not an error.
            Assert.Equal(new[] { "T-2", "T-3" }, Codes(await _client.GetFromJsonAsync<JsonElement>(Url + "/GetAllByPosition/P2")));
            Assert.Empty(Codes(await _client.GetFromJsonAsync<JsonElement>(Url + "/GetAllByPosition/P9")));
        }

        [Fact]
        public async Task UploadSavesTheWholeList()
        {
            var response = await _client.PostAsJsonAsync(Url + "/SaveListDataFromUploadFile", new[] { Row("T-1", "D1", "P1", "first"), Row("T-2", "D2", "P2", "second") });
            Assert.True(await response.Content.ReadFromJsonAsync<bool>());
            Assert.Equal(new[] { "first", "second" }, (await List()).Select(p => p.GetProperty("taskName").GetString()));
        }

        /// <summary>
        /// Each case pairs a valid row with a bad one: an empty or unknown department, a null or
        /// unknown position, an empty code, or a code matching the stored T-1 in another case.
        /// </summary>
        [Theory]
        [InlineData("T-9", "", "P1", "The department is not valid.")]
        [InlineData("T-9", "D1", null, "The position is not valid.")]
        [InlineData("", "D1", "P1", "The task code is required.")]
        [InlineData("t-1", "D2", "P2", "This task code is already used by another task.")]
        [InlineData("T-9", "D1", "P9", "The position is not valid.")]
        [InlineData("T-9", "D9", "P1", "The department is not valid.")]
        public async Task UploadRejectsTheWholeListForOneBadRow(string code, string department, string position, string message)
        {
            await Add("T-1", "D1", "P2");
            var rows = new[] { Row("T-5", "D1", "P1", "good"), Row(code, department, position, "bad") };
            await AssertError(await _client.PostAsJsonAsync(Url + "/SaveListDataFromUploadFile", rows), HttpStatusCode.BadRequest, message);
            // Only T-1 remains, because the good row T-5 was not saved either, so one bad row
            // rejects the whole upload.
            Assert.Single(await List());
        }
    }
}
