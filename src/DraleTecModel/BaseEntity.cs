/*
 * Integer key and manager id that the other entities inherit.
 */
namespace DraleTecModel;

public class BaseEntity
{
    public int Id { get; set; }
    public string? MangerId { get; set; }
}
