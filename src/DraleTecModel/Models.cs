namespace DraleTecModel
{
    /// <summary>
    /// An int-keyed row, stamped with the manager who created or last changed it.
    /// </summary>
    public class BaseEntity
    {
        public int Id { get; set; }
        public string? MangerId { get; set; }
    }
}

namespace DraleTecModel.BookingSection
{
    public class BookingStatus : BaseEntity
    {
        public string? Name { get; set; }
    }
}

namespace DraleTecModel.ClinicSection
{
    public class ClinicRoom : BaseEntity
    {
        public int ClinicId { get; set; }
        public int BranchId { get; set; }
        public int Code { get; set; }
        public string? Name { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? DeletedDate { get; set; }
    }

    public class ClinicStock : BaseEntity
    {
        public int ClinicId { get; set; }
        public int Code { get; set; }
        public string? Name { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? DeletedDate { get; set; }
    }
}
