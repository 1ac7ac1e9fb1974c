
/*
 * Paging request and response: a 1-based page, a size and search text in, and a total with one
 * page of rows out.
 */
namespace HealthyPlusCore.Models;

public class SearchModel
{
    public int PageNumber { get; set; } = 1;
    public int PageSize { get; set; } = 10;
    public string? SearchText { get; set; }
}

public class SearchResponseViewModel
{
    public int TotalCount { get; set; }
    public object Data { get; set; } = new();

    /// <summary>
    /// Counts the whole query, then skips earlier pages: page 3 of size 10 skips 20 rows and takes
    /// 10.
    /// </summary>
    public static async Task<SearchResponseViewModel> Page<T>(IQueryable<T> query, SearchModel model) => new()
    {
        TotalCount = await query.CountAsync(),
        Data = await query.Skip((model.PageNumber - 1) * model.PageSize).Take(model.PageSize).ToListAsync()
    };
}
