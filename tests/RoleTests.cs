/*
 * Runs the app in memory against a new temporary SQLite file, seeds three roles and signs one user
 * in by cookie. It then checks the Role page, its JSON endpoints and the Search query helper. All
 * tests share one fixture, so they see the same roles and the same signed-in client.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Controllers;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Security.Tests
{
    public class RoleTests : IClassFixture<RoleTests.App>
    {
        public class App : WebApplicationFactory<Program>
        {
            public readonly HttpClient Client;

            public App()
            {
                // Reading Services starts the host, so the temporary database is already set and
                // created before the roles are added.
                using var scope = Services.CreateScope();
                var roleManager = scope.ServiceProvider.GetRequiredService<RoleManager<IdentityRole>>();
                foreach (var name in new[] { "Editor", "Admin", "Viewer" })
                {
                    roleManager.CreateAsync(new IdentityRole(name)).Wait();
                }
                // This client keeps the cookie that the login below sets, and the authorized tests
                // depend on it; the register and login responses are not checked.
                Client = CreateClient();
                var user = new { email = "admin@example.com", password = "Secret1!" };
                Client.PostAsJsonAsync("/register", user).Wait();
                Client.PostAsJsonAsync("/login?useCookies=true", user).Wait();
            }

            /// <summary>
            /// Each fixture gets its own new empty file, so no roles or users from earlier runs
            /// remain.
            /// </summary>
            protected override void ConfigureWebHost(IWebHostBuilder builder) =>
                builder.UseSetting("ConnectionStrings:Security", "Data Source=" + Path.GetTempFileName());
        }

        private readonly App app;

        public RoleTests(App app) => this.app = app;

        private async Task<JsonElement> Get(string url) =>
            JsonDocument.Parse(await app.Client.GetStringAsync(url)).RootElement;

        [Fact]
        public async Task MetaDataFieldsAreTheKeysOfLoadsRows()
        {
            var fields = (await Get("/Role/MetaData")).EnumerateArray().Select(c => c.GetProperty("field").GetString());
            var row = (await Get("/Role/Load?limit=1")).GetProperty("rows")[0];
            Assert.Equal(new[] { "id", "name", "normalizedName", "concurrencyStamp" }, fields);
            // The field names and the row keys are compared in order, so they must agree exactly.
            Assert.Equal(fields, row.EnumerateObject().Select(p => p.Name));
        }

        [Fact]
        public async Task LoadPagesSortedRolesAndCountsThemAll()
        {
            // Sorted by name descending, the roles are Viewer, Editor, Admin; offset 0 with limit
            // 2 keeps the first two, while total still counts all three.
            var result = await Get("/Role/Load?sort=name&order=desc&offset=0&limit=2");
            Assert.Equal(3, result.GetProperty("total").GetInt32());
            Assert.Equal(new[] { "Viewer", "Editor" }, result.GetProperty("rows").EnumerateArray().Select(r => r.GetProperty("name").GetString()));
        }

        [Fact]
        public async Task IndexHasTheTableAndItsUrls()
        {
            var page = await app.Client.GetStringAsync("/Role/Index");
            Assert.Contains("<table id=\"roles\">", page);
            Assert.Contains("/Role/MetaData", page);
            Assert.Contains("/Role/Load", page);
        }

        [Fact]
        public async Task RolesNeedASignedInUser()
        {
            foreach (var url in new[] { "/Role/Index", "/Role/MetaData", "/Role/Load" })
            {
                // A new client has no cookie, so every endpoint must answer 401.
                Assert.Equal(HttpStatusCode.Unauthorized, (await app.CreateClient().GetAsync(url)).StatusCode);
            }
        }

        [Fact]
        public void SearchSortsPagesAndFilters()
        {
            var roles = new[] { "Editor", "Admin", "Viewer" }.Select(n => new IdentityRole(n)).AsQueryable();
            string[] Names(IQueryable<IdentityRole> q) => q.Select(r => r.Name).ToArray();

            // The sort key is given in upper case and still sorts by name.
            Assert.Equal(new[] { "Admin", "Editor", "Viewer" }, Names(roles.Search("NAME", "asc", 0, 10, null)));
            // Descending gives Viewer, Editor, Admin; skipping one and taking one leaves Editor.
            Assert.Equal(new[] { "Editor" }, Names(roles.Search("name", "desc", 1, 1, null)));
            // The search text matches inside the name regardless of case, and only Editor contains
            // it.
            Assert.Equal(new[] { "Editor" }, Names(roles.Search(null, null, 0, 10, "dIT")));
            Assert.Equal(3, roles.Search(null, null, 0, 10, "").Count());
        }
    }
}
