namespace DraleTecCore.Models.BookingSection
{
    public class BookingStatusViewModel
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }
}
