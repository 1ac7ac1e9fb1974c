/*
 * Booking status entity: a named row on the shared base entity.
 */
namespace DraleTecModel.BookingSection;

public class BookingStatus : BaseEntity
{
    public string? Name { get; set; }
}
