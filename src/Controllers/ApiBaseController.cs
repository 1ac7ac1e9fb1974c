/*
 * Base controllers for the API. Every action needs an authenticated user and is routed as
 * api/{controller}/{action}. The generic controller exposes the base business service's read,
 * insert, edit and delete actions for a derived controller's service.
 */
using System.Security.Claims;
using ClinicMangerService;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers;

[ApiController]
[Authorize]
[Route("api/[controller]/[action]")]
public class ApiBaseController : ControllerBase
{
    /// <summary>
    /// The NameIdentifier claim, which AuthenticateService puts in the tokens it issues.
    /// </summary>
    protected string MangerId => User.FindFirstValue(ClaimTypes.NameIdentifier)!;
}

public class ApiBaseBusinessController<TEntity, TViewModel, TService> : ApiBaseController
    where TService : IBaseBusinessService<TEntity, TViewModel>
{
    /// <summary>
    /// Derived controllers must assign this before any action runs, because it starts null.
    /// </summary>
    protected TService ser = default!;

    [HttpGet]
    public async Task<IActionResult> GetAll() => Ok(await ser.GetAll());

    [HttpGet]
    [Route("{id}")]
    public async Task<IActionResult> GetById(int id)
    {
        // A missing id gives 400 rather than 404.
        var result = await ser.GetById(id);
        return result != null ? Ok(result) : BadRequest();
    }

    [HttpPost]
    public virtual async Task<IActionResult> Insert(TViewModel model)
    {
        var result = await ser.Insert(model, MangerId);
        return result != null ? Ok(result) : BadRequest();
    }

    [HttpPut]
    public virtual async Task<IActionResult> Edit(TViewModel model)
    {
        var result = await ser.Edit(model, MangerId);
        return result != null ? Ok(result) : BadRequest();
    }

    [HttpDelete]
    [Route("{id}")]
    public async Task<IActionResult> Delete(int id)
    {
        var result = await ser.Delete(id);
        return result ? Ok(result) : BadRequest();
    }
}
