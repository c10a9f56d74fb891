/*
 * Serves a role page and two JSON endpoints for a bootstrap-table grid, and every action requires
 * an authenticated user. MetaData describes the columns of IdentityRole. Load maps the role
 * manager's roles into a list with an AutoMapper mapper built from an empty configuration. It then
 * passes them to Search, which sorts, filters and pages them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Identity;
using Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Controllers
{
    [Authorize]
    public class RoleController : Controller
    {
        private readonly AutoMapper.IMapper mapper;
        private readonly RoleManager<IdentityRole> RoleManager;

        public RoleController(
              RoleManager<IdentityRole> roleManager
            )
        {
            RoleManager = roleManager;
            var config = new AutoMapper.MapperConfiguration(cfg =>
            {
            });
            mapper = config.CreateMapper();
        }

        public IActionResult Index()
        {
            return View();
        }



        [HttpGet]
        public IActionResult MetaData()
        {
            var metaData = BootstrapTable.Wenzhixi.BootStrapTableCreator.CreateMetaData(typeof(IdentityRole), true, true);
            return this.Content(metaData, "application/json");
        }

        [HttpGet]
        public IActionResult Load(string sort, string order, int offset, int limit, string search)
        {
            var queried = mapper.Map<IList<IdentityRole>>(RoleManager.Roles).AsQueryable();
            // total counts every role before Search runs, so it ignores the search text and
            // paging, while rows holds only what Search returns.
            var result = new BootstrapTable.Wenzhixi.BootStrapTableData()
            {
                total = queried.Count(),
                rows = queried.Search(sort, order, offset, limit, search)
            };

            return Json(result);
        }

    }
}
