/*
 * Hosts a web app that keeps Identity users and roles in a SQLite database named by the Security
 * connection string, and serves Identity's register and login endpoints beside conventionally
 * routed MVC controllers.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddDbContext<IdentityDbContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("Security")));
builder.Services.AddIdentityApiEndpoints<IdentityUser>().AddRoles<IdentityRole>().AddEntityFrameworkStores<IdentityDbContext>();
builder.Services.AddControllersWithViews();

var app = builder.Build();
// Creates the schema before any request, so the Identity endpoints find their tables; an existing
// database is left as it is.
using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<IdentityDbContext>().Database.EnsureCreated();
}
app.UseStaticFiles();
app.MapIdentityApi<IdentityUser>();
app.MapDefaultControllerRoute();
app.Run();
